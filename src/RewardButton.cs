using UnityEngine;
using System.Collections;
using SmartLocalization;

/// <summary>
/// Вознаграждение за просмотр видео
/// </summary>
public class RewardButton : BonusButton
{
    /// Animation settings
    [System.Serializable]
    private struct AnimSettings
    {
        public float time;                     /// Animation lasting time
        public iTween.EaseType easeType;       /// Type of animation effect
    }

    /// Hit settings
    [System.Serializable]
    private struct HitSettings
    {
        public float delayToHit;               /// Delay to playing the shamrock animation
        public float delayAfterHit;            /// Delay before the mushroom starts to fly away from screen
    }

    /// Video icon
    [SerializeField]
    private Transform _videoIcon;
    /// Mushroom icon
    [SerializeField]
    private GameObject _mushroom;

    /// Number of mushrooms for one video (text)
    [SerializeField]
    private TextMesh _valueTextMesh;
    /// Number of mushrooms format string
    [SerializeField]
    private string _valueFormat;

    /// Hit mode. If true - consumption reward 
    public static bool HitMode { get; private set; }

    [SerializeField]
    private AnimSettings _animSettings;
    [SerializeField]
    private HitSettings _hitSettings;

    [SerializeField]
    private Flicker _flicker;

    /// Initial position of video icon
    private Vector3 _videoInitialPosition;

    #region MonoBehaviourMethods

    private void Awake()
    {
        _videoInitialPosition = _videoIcon.localPosition;
	}

   /// Запуск анимации видится каждый раз при активации
    private void OnEnable()
    {
		if (!_cachedCollider.enabled && !MonoSingleton<MushroomBonus>.Instance.IsVisible)
        {
            StopAllCoroutines();

            _videoIcon.localPosition = _videoInitialPosition;
            SetValueText(Reward.RewardValue);
            _mushroom.SetActive(true);

            iTween.Stop(_videoIcon.gameObject);

            MoveTo();
            EnableRenderers(true);
            _cachedCollider.enabled = true;
        }
    }

    #endregion

    #region ButtonMethods

    /// При "удержании" кнопки
    private void OnDown()
    {
        _cachedCollider.enabled = false;
        HitMode = true;
        StartCoroutine(Hit());
    }

    /// При "отпускании" кнопки
    private void OnUp()
    {   
    }

    #endregion

    /// Передвижение иконки видео
    private void MoveTo()
    {
        iTween.MoveTo(_videoIcon.gameObject, iTween.Hash("x", -_videoIcon.localPosition.x,
                                                         "time", _animSettings.time,
                                                         "isLocal", true,
                                                         "easetype", _animSettings.easeType,
                                                         "looptype", iTween.LoopType.pingPong));
    }
    
    /// Эффекты при "уничтожении" вознаграждения
    private IEnumerator Hit()
    {
        EnableRenderers(false);

        yield return new WaitForSeconds(BlinkButton.BLINK_TIME);
        EnableRenderers(true);

        iTween.Stop(_videoIcon.gameObject);
        _flicker.Stop();
        _videoIcon.localPosition = new Vector2(0, _videoIcon.localPosition.y);
        _mushroom.SetActive(false);

        yield return new WaitForSeconds(_hitSettings.delayToHit);

        //Показать вознаграждение
        Reward.ShowReward();
    }

    /// Выдать награду  
    private IEnumerator AnimateAfterHit(System.Action action, int value)
    {
        yield return new WaitForSeconds(_hitSettings.delayAfterHit);
        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Reward);

        EnableRenderers(false);
        MonoSingleton<Stars>.Instance.Tween();

        MonoSingleton<GUIController>.Instance.IncreaseValue(GUIController.EGUI.Mushroom, value);
        MonoSingleton<MushroomBonus>.Instance.Animate(action, value);

        HitMode = false;
    }

    /// Установить текст с количеством грибов за просмотр видео
    private void SetValueText(int value)
    {
        _valueTextMesh.text = string.Format(_valueFormat, value);
    }
    
    /// Решение об анимации вознаграждения (есть/нету)
    public void OnConsumeReward(System.Action action, int value)
    {
        //Если грибов больше нуля
        if (value > 0)
        {
            StartCoroutine(AnimateAfterHit(action, value));
        }
        else
        {
            EnableRenderers(false);

            //Проигрывание закончено
            if (action != null) action();
            HitMode = false;
        }
    }
}
