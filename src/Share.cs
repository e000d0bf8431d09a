/*
 * Shares a screenshot and a localized score message through the Android share intent.
 */
using UnityEngine;
using SmartLocalization;

public static class Share
{
    
    private const string MAIL_SUBJECT = "HopHopHop game!";
    private const string LOCALIZATION_KEY = "SHARING";
    
    private static string _format = "OMG! I scored {0} points in #HopHopHop ! Can you beat my score? ";
    
    /// <summary>
    /// The localized text replaces the built-in format, and the store link is appended after it;
    /// the format's {0} receives the score.
    /// </summary>
    static Share()
    {
		_format = LanguageManager.Instance.GetTextValue(LOCALIZATION_KEY);
		_format += URLS.APP_STORE;
    }
    
    public static void ShareText()
    {
		// ReadPixels copies from the active render target, so the picture is whatever has been
		// rendered when this runs.
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
	    texture.ReadPixels( new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		// Apply uploads the copied pixels before the texture is handed to the share intent.
		texture.Apply();
		AndroidSocialGate.StartShareIntent(MAIL_SUBJECT, string.Format(_format, MonoSingleton<GUIController>.Instance.Score) , texture, "");
		Object.Destroy(texture);

    }
}
