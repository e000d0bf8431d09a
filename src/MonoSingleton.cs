using UnityEngine;

/// <summary>
/// Base of the scene's single objects. Instance is the scene's one T; Init runs once per instance,
/// before its first use through Instance or at its Awake, whichever comes first. Instance stays
/// known after the object deactivates itself.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    private bool _initialized;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance != null)
                {
                    _instance.InitOnce();
                }
            }
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = (T)this;
        }
        InitOnce();
    }

    private void InitOnce()
    {
        if (!_initialized)
        {
            _initialized = true;
            Init();
        }
    }

    public virtual void Init()
    {
    }
}
