/*
 * Shows the rate prompt after a number of game overs that is stored in PlayerPrefs. Each game over
 * increments a counter; once it reaches the current interval, an Android rate popup opens. The
 * button pressed resets the counter and picks the next interval from _intervals.
 */
using UnityEngine;

using SmartLocalization;

public static class Rate
{
    private const string TITLE_LOCALIZATION_KEY = "";
	private const string MESSAGE_LOCALIZATION_KEY = "RATE";
	private const string OK_BUTTON_LOCALIZATION_KEY = "";
	private const string REMIND_LOCALIZATION_KEY = "RATE_REMIND";
	private const string DONT_LIKE_LOCALIZATION_KEY = "RATE_DONT_LIKE";

    private const int OK_BUTTON_NUMBER = 0;
    private const int FIRST_INTERVAL = 20;

	private static string _title = "Rate HopHopHop!";
	private static string _message = "Please, support us and review our game on the AppStore! Thank you!";
	private static string _okButton = "Ok!";
	private static string _remindButton = "Not now. Remind me later";
	private static string _dontLikeButton = "No. I don't like the game";
	/// <summary>
	/// Next interval by button index: 0 (rated) gives 200 games, 1 (remind) gives 40, 2 (declined)
	/// gives 150.
	/// </summary>
	private static int[] _intervals = new int[] { 200, 40, 150 };

    /// <summary>
    /// Replaces the built-in message and the remind and decline texts with localized text; _title
    /// and _okButton keep their built-in text.
    /// </summary>
    static Rate()
    {
		LanguageManager languageManager = LanguageManager.Instance;

		_message = languageManager.GetTextValue(MESSAGE_LOCALIZATION_KEY);
		_remindButton = languageManager.GetTextValue(REMIND_LOCALIZATION_KEY);
		_dontLikeButton = languageManager.GetTextValue(DONT_LIKE_LOCALIZATION_KEY);
    }

    /// <summary>
    /// Falls back to FIRST_INTERVAL, so on a fresh install the first prompt comes after 20 game
    /// overs.
    /// </summary>
    private static int CurrentInterval
    {
        get { return Saving.GetValue(Saving.RATE_INTERVAL, FIRST_INTERVAL); }
        set { Saving.SetValue(Saving.RATE_INTERVAL, value); }
    }

    private static int Games
    {
        get { return Saving.GetValue(Saving.RATE_GAMES); }
        set { Saving.SetValue(Saving.RATE_GAMES, value); }
    }

    private static void Open()
    {
		// The replacement only finds a match in the text in use at that moment; after localization
		// it depends on the translated message.
		_message = _message.Replace("AppStore","GooglePlay");
		AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create(_title, _message, URLS.APP_STORE);
  
    	// Each popup gets its own subscription, which routes the Android result to the matching
    	// button index.
    	popup.ActionComplete += onRatePopUpClose;
	}

	private static void onRatePopUpClose(AndroidDialogResult result) {
		switch (result) {
		case AndroidDialogResult.RATED:
			OnAlertButton(OK_BUTTON_NUMBER);
			break;
		case AndroidDialogResult.REMIND:
			OnAlertButton(1);
			break;
		case AndroidDialogResult.DECLINED:
			OnAlertButton(2);
			break;
		}
		
    }


    /// <summary>
    /// Games keeps growing while the prompt is held back, so the popup opens on the first game over
    /// that passes both checks.
    /// </summary>
    public static void OnGameOver()
    {
        Games++;

        // While AdsController.InterstitialCase is true, the prompt is skipped and the counter is
        // kept.
        if (Games >= CurrentInterval && !AdsController.InterstitialCase)
        {
            Open();
        }
    }

    /// <summary>
    /// Example: the remind button (1) sets the interval to 40 and clears the counter, so the prompt
    /// returns after 40 more game overs.
    /// </summary>
    public static void OnAlertButton(int number)
    {
        // Indexes of 3 or higher are ignored entirely and change no saved value.
        if (number < _intervals.Length)
        {
            CurrentInterval = _intervals[number];
            Games = 0;

            // Only the rated button opens the store page.
            if (number == OK_BUTTON_NUMBER)
            {
				Application.OpenURL(URLS.APP_STORE);
            }
        }
    }
}
