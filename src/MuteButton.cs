using UnityEngine;

/// <summary>
/// Кнопка выключения звука/музыки
/// </summary>
public class MuteButton : BlinkButton
{
    public enum EType
    {
        SFX = 0x0,
        Music = 0x1,
    }

    /// Тип кнопки (SFX/Music)
    [SerializeField]
    private EType _type;
    /// Спрайт с перечеркнутым символом
    [SerializeField]
    private Sprite _muteSprite;

    /// Спрайт по умолчанию
    private Sprite _defaultSprite;

    #region MonoBehaviourMethods

    /// Получить стандартный спрайт и обновить его
    private void Start()
    {
        _defaultSprite = _cachedRenderer.sprite;
        UpdateSprite();
    }

    #endregion

    /// <summary>
    /// Обновить спрайт (выключен/музыка)
    /// </summary>
    public void UpdateSprite()
    {
        Sprite setSprite = null;

        switch(_type)
        {
            case EType.SFX:
            setSprite = MonoSingleton<SoundController>.Instance.MuteSFX ? _muteSprite : _defaultSprite;
            break;
            case EType.Music:
            setSprite = MonoSingleton<SoundController>.Instance.MuteMusic ? _muteSprite : _defaultSprite;
            break;
        }

        //Если спрайты не равны
        if(_cachedRenderer.sprite != setSprite)
        {
            _cachedRenderer.sprite = setSprite;
        }
    }
}
