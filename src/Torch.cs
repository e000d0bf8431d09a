/*
 * Android Java handles are held in static fields of TorchActivity. TurnLightOn checks only for the
 * Android platform.
 */
using UnityEngine;

public static class Torch
{
    public static void TurnLightOn()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
        }
    }
}

public static class TorchActivity
{
    public static AndroidJavaClass activityClass = new AndroidJavaClass("com.example.unitytorch.UnityTorchActivity");
    public static AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    /// <summary>
    /// Uses unityActivityClass, which C# initializes first because its initializer comes earlier in
    /// the class.
    /// </summary>
    public static AndroidJavaObject activityObj = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
}
