/*
 * Cycles the sprite renderer's color through the serialized colors while enabled; Stop restores
 * the color at the default index.
 */
using UnityEngine;

/// <summary>
/// Изменение цвета объекта
/// </summary>
public class ColorFlicker : Flicker
{
    /// Цвета
    [SerializeField]
    private Color[] _colors;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Base OnEnable calls Stop, which resets to the default color before cycling starts.
        StartCoroutine(Flick(_delayBetweenFlicks, _colors.Length));
    }

    protected override void OnFlick(int index)
    {
        _cachedRenderer.color = _colors[index];
    }

    public override void Stop()
    {
        base.Stop();
        _cachedRenderer.color = _colors[_defaultNumber];
    }
}
