/*
 * Every persistent integer goes through these wrappers over PlayerPrefs, with the keys gathered as
 * constants. Booleans are stored as 1 or 0 by the callers.
 */
using UnityEngine;

public static class Saving
{
    /// <summary>
    /// Renaming any of these strings makes existing installs read the default again instead of
    /// their saved value.
    /// </summary>
    public const string TOTAL_GAMES = "TotalGames";
    public const string RECORD = "Record";
    public const string MUSHROOMS = "Mushrooms";
    public const string TOTAL_PLAYERS = "TotalPlayers";
    public const string OPEN_PLAYERS = "OpenPlayers";
    public const string CURRENT_PLAYER = "CurrentPlayer";
    public const string GIFT_GAMES = "GiftGames";
    public const string GIFT_GAMEOVERS = "GiftGameovers";
    public const string GIFT_VALUE = "GiftValue";
    public const string GIVEN_GIFTS = "GivenGifts";
    public const string SKIN_UNLOCK_CASE = "SkinUnlockCase";
    public const string COLOR_NUMBER = "ColorNumber";
    public const string ADS_INTERSTITIALS_GAMES = "AdsInterstitialsGames";
    public const string ADS_REWARD_GAMES = "AdsRewardGames";
    public const string GIVEN_REWARDS = "GivenRewards";
    public const string RATE_GAMES = "RateGames";
    public const string RATE_INTERVAL = "RateInterval";
    public const string MUTE_SFX = "MuteSFX";
    public const string MUTE_MUSIC = "MuteMusic";
    public const string TOOLTIP_NEW_PLAYERS = "NewPlayers";
    public const string TOOLTIP_SCROLLING = "Scrolling";

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key.
    /// </summary>
    public static int GetValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static int GetValue(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
