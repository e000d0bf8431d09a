/*
 * A blinking button that switches between two layouts. One is its initial local position and
 * scale, captured in Awake; the other is a serialized special position and scale.
 */
using UnityEngine;

/// <summary>
/// Кнопка проигрывания
/// </summary>
public class PlayButton : BlinkButton
{
    /// Модификация кнопки
    public enum EMode
    {
        Default = 0x0,
        Special = 0x1,
    }

    /// Специальная позиция
    [SerializeField]
    private Vector3 _specialPosition;
    /// Специальный масштаб
    [SerializeField]
    private Vector3 _specialScale;

    /// Начальная позиция
    private Vector3 _initialPosition;
    /// Начальный масштаб
    private Vector3 _initialScale;

    #region MonoBehaviourMethods

    /// Получить начальные значения
    private void Awake()
    {
        // Captured in Awake so that SetMode(Default) can restore them after Special; called before
        // Awake, Default would set both to zero.
        _initialPosition = _cachedTransform.localPosition;
        _initialScale = _cachedTransform.localScale;
    }

    #endregion

    /// Установить модификацию кнопки
    public void SetMode(EMode mode)
    {
        switch(mode)
        {
            case EMode.Default:
            _cachedTransform.localPosition = _initialPosition;
            _cachedTransform.localScale = _initialScale;
            break;
            // Special values are local, so like the initial ones they are relative to the parent.
            case EMode.Special:
            _cachedTransform.localPosition = _specialPosition;
            _cachedTransform.localScale = _specialScale;
            break;
        }
    }
}
