// Stand-in for the Unity engine's Android Java bridge (not Java): the two Java classes that the
// cross-promotion names are small C# stand-ins; any other Java class throws, as off a phone.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal object instance;

        internal AndroidJavaObject(object instance) { this.instance = instance; }

        public AndroidJavaObject(string className, params object[] args)
        {
            instance = className == "com.telbetor.promotion.Promotion" ? new JavaPromotion() : throw NotFound(className);
        }

        protected static Exception NotFound(string className) => new AndroidJavaException("java.lang.ClassNotFoundException: " + className);

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            MethodInfo method = instance.GetType().GetMethod(methodName) ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            return (T)method.Invoke(instance, args);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className == "com.unity3d.player.UnityPlayer" ? new UnityPlayer() : throw NotFound(className)) { }

        public T GetStatic<T>(string fieldName) => (T)instance.GetType().GetField(fieldName).GetValue(instance);
    }

    /// <summary>
    /// The proxy that Java calls back: Invoke finds the proxy's method by name, of any access.
    /// </summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            method.Invoke(this, args);
            return null;
        }
    }

    class UnityPlayer
    {
        public AndroidJavaObject currentActivity = new AndroidJavaObject(new Activity());
    }

    class Activity
    {
        public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }
    }

    /// <summary>Loads any campaign at once and always has a promotion to show.</summary>
    class JavaPromotion
    {
        AndroidJavaProxy _listener;
        bool _loaded;

        public void setListener(AndroidJavaProxy listener) { _listener = listener; }

        public void loadCampaign(string url)
        {
            _loaded = true;
            _listener?.Invoke("onPromotionLoaded", new object[] { new AndroidJavaObject(this) });
        }

        public bool isLoaded() => _loaded;
        public bool hasPromotion() => _loaded;
        public void show() { Debug.Log("Promotion shown"); }
    }
}
