using UnityEngine;

/// <summary>
/// Флаг-анимация при превышении рекорда
/// </summary>
public class Flag : MonoBehaviour
{
    /// Settings of tweening
    [System.Serializable]
    private struct AnimSettings
    {
        public float offset;                   /// Left offset from initial position    
        public float time;                     /// Tweening lasting 
        public iTween.EaseType easeType;       /// Tweening effect type 
    }

    /// Main transform
    [SerializeField]
    private Transform _cachedTransform;
    /// Tweening settings
    [SerializeField]
    private AnimSettings _animSettings;

    /// Флаг показан
    private static bool _isShowed;
    /// Начальная позиция по оси X
    private static float _initialPositionX;

    #region MonoBehaviourMethods

    private void Awake()
    {
        _initialPositionX = _cachedTransform.localPosition.x;
    }

    #endregion

    /// Показ флага
    public void Show()
    {
        //Если флаг ещё не отображается - запустить анимацию
        if (!gameObject.activeSelf)
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.NewRecord);
            gameObject.SetActive(true);
            Tween(_cachedTransform.localPosition.x - _animSettings.offset);
        }
    }

    /// Запуск анимации флага
    private void Tween(float posX)
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", posX,
                                              "time", _animSettings.time,
                                              "isLocal", true,
                                              "oncomplete", "OnTweenComplete",
                                              "oncompletetarget", gameObject,
                                              "easetype", _animSettings.easeType));
    }

    /// По завершению анимации
    private void OnTweenComplete()
    {
        if (_isShowed)
        {
            gameObject.SetActive(false);
        }

        _isShowed = !_isShowed;
    }

    /// Сброс анимации
    public void Reset()
    {
        if (gameObject.activeSelf)
        {
            iTween.Stop(gameObject);
            _isShowed = true;
            Tween(_initialPositionX);
        }
    }
}
