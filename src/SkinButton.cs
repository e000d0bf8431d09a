using UnityEngine;

/// <summary>
/// Подарочный скин персонажа
/// </summary>
public class SkinButton : MonoBehaviour
{
    /// Animation settings
    [System.Serializable]
    private struct AnimSettings
    {
        public float buttonTime;                  /// Scaling animation lasting
        public iTween.EaseType buttonEaseType;    /// Scaling animation type

        public float circleScale;                 /// Scale of hilight circle      
        public float circleTime;                  /// Scaling hilight circle lasting
        public iTween.EaseType circleEaseType;    /// Type of hilight circle scaling animation
    }

    /// Main transform
    [SerializeField]
    private Transform _cachedTransform;
    /// Hilight circle
    [SerializeField]
    private Transform _circle;

    /// Button sprite
    [SerializeField]
    private SpriteRenderer _cachedRenderer;
    /// Animation settings
    [SerializeField]
    private AnimSettings _animSettings;

    /// Inital scale
    private Vector3 _initialScale;

    #region MonoBehaviourMethods

    private void Start()
    {
        TweenCircle();
    }

    #endregion

    #region ButtonMethods

    /// При "удержании" кнопки
    private void OnDown()
    {
        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.NewCharacter);
        MonoSingleton<GUIController>.Instance.OnConsumeSkin();
    }

    /// При "отпускании" кнопки
    private void OnUp()
    {   
    }

    #endregion

    /// Обработка активации (появился подарочный скин вместо случайного)
    public void OnEnable()
    {
        Sprite handedSkin = MonoSingleton<GUIController>.Instance.Players.CurrentSprite;

        //Если спрайты не равны
        if (_cachedRenderer.sprite != handedSkin)
        {
            _cachedRenderer.sprite = handedSkin;
        }
    }

    /// Анимация увеличения кнопки при активации
    public void ScaleButton()
    {
        if (_initialScale == Vector3.zero)
        {
            _initialScale = _cachedTransform.localScale;
        }

        //Остановить эффект увеличения
        iTween.Stop(gameObject);

        _cachedTransform.localScale = Vector3.zero;

        //Показать эффект увеличения
        iTween.ScaleTo(gameObject, iTween.Hash("scale", _initialScale,
                                               "time", _animSettings.buttonTime,
                                               "isLocal", true,
                                               "easetype", _animSettings.buttonEaseType));
    }

    /// Анимация пульсации круга подсветки
    private void TweenCircle()
    {
        //Показать эффект пульсации круга подсветки
        iTween.ScaleTo(_circle.gameObject, iTween.Hash("scale", Vector3.one * _animSettings.circleScale,
                                                       "time", _animSettings.circleTime,
                                                       "isLocal", true,
                                                       "easetype", _animSettings.circleEaseType,
                                                       "looptype", iTween.LoopType.pingPong));
    }
}
