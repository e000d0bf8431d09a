using UnityEngine;

/// <summary>
/// Изменение спрайтов у мерцающего объекта
/// </summary>
public class SpriteFlicker : Flicker
{
    /// Sprites of different steps of "flicker"
    [SerializeField]
    private Sprite[] _sprites;

    public float LoopTime
    {
        get
        {
            return _delayBetweenFlicks * _sprites.Length;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(Flick(_delayBetweenFlicks, _sprites.Length));
    }

    /// Set sprite at index
    protected override void OnFlick(int index)
    {
        _cachedRenderer.sprite = _sprites[index];
    }

    /// Effect of "flicker" 
    public override void Stop()
    {
        base.Stop();
        _cachedRenderer.sprite = _sprites[_defaultNumber];
    }

    /// Установить спрайт
    public void SetSprite(int number, Sprite setSprite)
    {
        _sprites[number] = setSprite;
    }
}
