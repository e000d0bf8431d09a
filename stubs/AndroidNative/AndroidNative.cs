// Stand-in for the Android native plugin's sign-in, leaderboard, share sheet and rate dialog (plain:
// no Google account, no share sheet, no dialog on this machine). Each logs what a phone would get.
using System;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public int code;
    public bool IsSuccess => code == 0;
}

public class GooglePlayConnection
{
    public static GooglePlayConnection Instance { get; } = new GooglePlayConnection();
    public static GPConnectionState State => GPConnectionState.STATE_DISCONNECTED;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    /// <summary>No account on this machine: answers "sign-in required" (code 4).</summary>
    public void Connect()
    {
        Debug.Log("Sign-in: no account");
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { code = 4 });
    }
}

public class GooglePlayManager
{
    public static GooglePlayManager Instance { get; } = new GooglePlayManager();
    public void SubmitScoreById(string leaderboardId, long score) { Debug.Log("Leaderboard " + leaderboardId + ": score " + score + " sent"); }
    public void ShowLeaderBoardById(string leaderboardId) { Debug.Log("Leaderboard " + leaderboardId + ": opened"); }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string subject, string text, Texture2D texture, string packageName)
    {
        Debug.Log("Share sheet: " + subject + " | " + text);
    }
}

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

/// <summary>Nobody answers on this machine: like a phone left alone, it closes with REMIND on the next frame.</summary>
public class AndroidRateUsPopUp
{
    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        Debug.Log("Rate dialog: " + title + " | " + message);
        var popup = new AndroidRateUsPopUp();
        Engine.Schedule(0, () => popup.ActionComplete?.Invoke(AndroidDialogResult.REMIND));
        return popup;
    }
}
