/*
 * Connects to Google Play Games and sends scores to one leaderboard, and can open that
 * leaderboard's UI.
 */
using UnityEngine;

public static class SocialController  
{
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    private static bool mAuthenticating = false;


    /// <summary>
    /// Does nothing if the connection is already up; otherwise it subscribes for the result and
    /// starts connecting.
    /// </summary>
    public static void Authenticate()
    {

       

        Debug.Log("GooglePlayConnection.State = " + GooglePlayConnection.State);
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            Debug.Log("GooglePlayConnection.State = " + GooglePlayConnection.State);
            return;
        }
        else
        {
            Debug.Log("GooglePlayConnection to connect");
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
            GooglePlayConnection.Instance.Connect();
        }



    }

    public static void GPAuthenticate()
    {
    }
    /// <summary>
    /// Reads Unity's Social API local user rather than GooglePlayConnection.State.
    /// </summary>
    public static bool Authenticated
    {

        get
        {
            return Social.Active.localUser.authenticated;
        }
    }

    private static void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
        if(result.IsSuccess) {
            Debug.Log("ActionConnectionResultReceived Connected!");
        } else {
            Debug.Log("ActionConnectionResultReceived Cnnection failed with code: " + result.code.ToString());
        }

        // The handler removes itself after the first result.
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
    }

    private static void ProcessAuthentication(bool success)
    {
        Debug.Log("ProcessAuthentication");
    }

    /// <summary>
    /// Shows the leader board UI.
    /// </summary>
    public static void ShowLeaderboardUI()
    {
        GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_ID);
    }

    /// <summary>
    /// Sends the score to the same leaderboard that ShowLeaderboardUI displays.
    /// </summary>
    public static void ReportScore(long score)
    {
        GooglePlayManager.Instance.SubmitScoreById(LEADERBOARD_ID, score);
    }
}
