using UnityEngine;

/// <summary>
/// Кнопка смены скина персонажа
/// </summary>
public class PlayerButton : MonoBehaviour
{
    /// Главный transform
    [SerializeField]
    private Transform _cachedTransform;
    /// Спрайт кнопки 
    [SerializeField]
    private SpriteRenderer _cachedRenderer;

    /// Открыл ли пользователь скин
    public bool Unlocked { get; set; }
    /// Номер скина
    public int Number { get; set; }

    /// Главный transform
    public Transform CachedTransform
    {
        get
        {
            return _cachedTransform;
        }
    }

    /// Спрайт кнопки 
    public SpriteRenderer CachedRenderer
    {
        get
        {
            return _cachedRenderer;
        }
    }

    /// <summary>
    /// При отпускании кнопки
    /// </summary>
    protected virtual void OnUp()
    {
        //Если пользователь открыл скин
        if (Unlocked)
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.BasicButton);
            MonoSingleton<GUIController>.Instance.Players.Close();

            MonoSingleton<Player>.Instance.SetSprite(_cachedRenderer.sprite, Number, false);
        }
        //Если пользователь не открыл скин
        else
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.LockedCharacter);
        }
    }

    /// Открыт ли скин
    public virtual void ProcessUnlock()
    {
    }
}
