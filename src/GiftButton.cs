using UnityEngine;
using System.Collections;

/// <summary>
/// Подарок
/// </summary>
public class GiftButton : BonusButton
{
    /// Settings of gift hit effect
    [System.Serializable]
    private struct HitSettings
    {
        public Vector3 giftInitialScale;                    /// Initial scale of gift icon 
        public Vector3 giftTargetScale;                     /// Target scale of gift icon 
        public float giftDelayToScale;                      /// Delay to scaling effect    
        public float giftScaleTime;                         /// Effect lasting of gift icon scaling
        public float giftScaleTotalTime;                    /// Effect lasting of gift icon scaling (with coroutine)
        public iTween.EaseType giftScaleEaseType;           /// Type of gift icon scaling effect
    }

    /// Parameters of gift rotating
    [System.Serializable]
    private struct RotateSettings
    {
        public float angleY;                                /// Angle at which the gift stops (at which it blocks movement forward)
        public float time;                                  /// Rotating effect lasting
        public iTween.EaseType easeType;                    /// Type of rotating effect
    }

    /// Gift icon
    [SerializeField]
    private Transform _giftIcon;
    
    /// Gift hit settings
    [SerializeField]
    private HitSettings _hitSettings;

    /// Gift rotating settings
    [SerializeField]
    private RotateSettings _rotateSettings;

    /// Initial scale of gift icon
    private Vector3 _giftScale;

    #region MonoBehaviourMethods

    private void Awake()
    {
        _giftScale = _giftIcon.localScale;
    }

    /// Показать подарок при активации (новый подарок после получения предыдущего)
    private void OnEnable()
    {
		if (!_cachedCollider.enabled && !MonoSingleton<MushroomBonus>.Instance.IsVisible)
        {
            StopAllCoroutines();
            iTween.Stop(_giftIcon.gameObject);

            EnableRenderers(true);
            _giftIcon.localScale = _giftScale;

            RotateTo();
            _cachedCollider.enabled = true;
        }
    }

    #endregion

    #region ButtonMethods

    /// При "удержании" кнопки
    private void OnDown()
    {
        _cachedCollider.enabled = false;
        StartCoroutine(Hit());
    }

    /// При "отпускании" кнопки
    private void OnUp()
    {
    }

    #endregion

    /// Плавный поворот
    private void RotateTo()
    {
        _giftIcon.localRotation = Quaternion.Euler(Vector3.forward * _rotateSettings.angleY);

        iTween.RotateTo(_giftIcon.gameObject, iTween.Hash("z", -_rotateSettings.angleY,
                                                          "time", _rotateSettings.time,
                                                          "isLocal", true,
                                                          "easetype", _rotateSettings.easeType,
                                                          "looptype", iTween.LoopType.pingPong));
    }

    /// Эффекты при "уничтожении" подарка 
    private IEnumerator Hit()
    {
        EnableRenderers(false);

        yield return new WaitForSeconds(BlinkButton.BLINK_TIME);
        EnableRenderers(true);

        iTween.Stop(_giftIcon.gameObject);

        //Показать эффект при "удержании"
        _giftIcon.localRotation = Quaternion.identity;
        _giftIcon.localScale = _hitSettings.giftInitialScale;

        yield return new WaitForSeconds(_hitSettings.giftDelayToScale);
        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Gift);

        //Показать эффект увеличения в размере при "удержании"
        iTween.ScaleTo(_giftIcon.gameObject, iTween.Hash("scale", _hitSettings.giftTargetScale,
                                                         "time", _hitSettings.giftScaleTime,
                                                         "isLocal", true,
                                                         "easetype", _hitSettings.giftScaleEaseType,
                                                         "looptype", iTween.LoopType.pingPong));

        yield return new WaitForSeconds(_hitSettings.giftScaleTotalTime);

        //Остановить эффект
        iTween.Stop(_giftIcon.gameObject);

        EnableRenderers(false);
        MonoSingleton<Stars>.Instance.Tween();

        //Выдать подарок
        Gift.ConsumeGift(true);
    }
}
