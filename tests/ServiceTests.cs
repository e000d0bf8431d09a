/*
 * Tests of the services the game talks to: the store, ads, the rating prompt, sharing, the
 * leaderboard, link buttons, language texts and cross promotion. These services report through
 * Console lines captured in Game.Log, so most checks look for substrings or the end of that log,
 * and the EndsWith checks also fix the order of the latest events. Some cases call static handlers
 * directly, such as the store purchase event or the rating button handler, instead of tapping the
 * screen.
 */
using System.Collections.Generic;
using System.Globalization;
using Soomla.Store;
using UnityEngine;
using Xunit;
using State = GameController.EState;

public class ServiceTests
{
    [Fact]
    public void No_ads_is_offered_the_store_answers_unpaid_and_a_purchase_hides_the_offer_and_the_banner() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Tap("Play");
        game.Wait(1);
        game.Tap("NoAds");
        game.Tap("Restore");
        game.Wait(0.2f);
        Assert.Contains("Store: purchase of no_ads not completed", game.Log.ToString());
        Assert.Contains("Store: nothing to restore", game.Log.ToString());
        Assert.False(IAPController.NoAdsPurchased);
        Assert.NotNull(Host.Find("NoAds"));
        // Resuming shows the banner, so the purchase that follows has a banner to remove, and the
        // removal has to be the last line logged.
        Host.Execute("resume");
        StoreEvents.OnMarketPurchase(StoreAssets.NO_ADS, "", new Dictionary<string, string>());
        Assert.Null(Host.Find("NoAds"));
        Assert.Null(Host.Find("Restore"));
        Assert.EndsWith("Ads: banner shown\nAds: banner removed\n", game.Log.ToString());
    });

    [Fact]
    public void Banners_come_twenty_seconds_after_start_on_resume_and_at_the_second_play() => Fresh.Run(() =>
    {
        var game = new Game();
        // No banner appears during the first 19 seconds; it appears once 20 have passed. A resume
        // and a second Play each remove the banner and show it again, in that order.
        game.Wait(19);
        Assert.DoesNotContain("banner shown", game.Log.ToString());
        game.Wait(1);
        Assert.EndsWith("Ads: banner shown\n", game.Log.ToString());
        Host.Execute("resume");
        Assert.EndsWith("Ads: banner removed\nAds: banner shown\n", game.Log.ToString());
        game.PlayAndFall();
        game.Wait(1);
        game.Tap("Play");
        Assert.EndsWith("Ads: banner removed\nAds: banner shown\n", game.Log.ToString());
    });

    [Fact]
    public void The_fifth_game_over_shows_an_interstitial_with_the_music_down() => Fresh.Run(() =>
    {
        // Starting from 3, the fourth game over shows nothing and the fifth shows the
        // interstitial, resets the counter to 0 and silences the music until the ad closes.
        var game = new Game(saved: "AdsInterstitialsGames=3");
        game.PlayAndFall();
        game.Wait(1);
        Assert.DoesNotContain("interstitial", game.Log.ToString());
        game.PlayAndFall();
        Assert.EndsWith("Ads: interstitial shown\n", game.Log.ToString());
        Assert.Equal((0f, 0), (Game.Music.volume, PlayerPrefs.GetInt("AdsInterstitialsGames")));
        game.Wait(2);
        Assert.EndsWith("Ads: interstitial closed\n", game.Log.ToString());
        Assert.Equal(0.6f, Game.Music.volume);
    });

    [Fact]
    public void A_reward_needs_four_games_and_a_fetched_video() => Fresh.Run(() =>
    {
        new Game(saved: "AdsRewardGames=3");
        // Three games are not enough; the start raises the count to four, and showing the video
        // uses up the offer again.
        Assert.False(AdsController.RewardCase());
        AdsController.OnStartGameplay();
        Assert.True(AdsController.RewardCase());
        Heyzap.HZIncentivizedAd.Show();
        Assert.False(AdsController.RewardCase());
    });

    [Fact]
    public void The_twentieth_game_over_asks_for_a_rating_and_the_answer_sets_the_next_interval() => Fresh.Run(() =>
    {
        // The twentieth game over writes the dialog to the log, sets the interval to 40 and resets
        // the game counter.
        var game = new Game(saved: "RateGames=19");
        game.PlayAndFall();
        Assert.Contains(" | Do you enjoy the game? Please rate it on the GooglePlay. Thank you!\n", game.Log.ToString());
        Assert.Equal((40, 0), (PlayerPrefs.GetInt("RateInterval"), PlayerPrefs.GetInt("RateGames")));
    });

    [Theory]
    [InlineData(0, 200, true)]
    [InlineData(2, 150, false)]
    [InlineData(3, 20, false)]
    public void Rating_opens_the_store_and_each_answer_has_its_interval(int button, int interval, bool opened) => Fresh.Run(() =>
    {
        var game = new Game(saved: "RateGames=7");
        Rate.OnAlertButton(button);
        // The default of 20 passed here means that answer 3 cannot tell a saved 20 from a key that
        // was never written. Only answer 0 opens the store.
        Assert.Equal(interval, PlayerPrefs.GetInt("RateInterval", 20));
        Assert.Equal(opened, game.Log.ToString().Contains("OpenURL: " + URLS.APP_STORE));
    });

    [Fact]
    public void The_rating_waits_while_an_interstitial_is_due() => Fresh.Run(() =>
    {
        var game = new Game(saved: "RateGames=19 AdsInterstitialsGames=5");
        // While an interstitial is due the dialog is held back, but the game counter still rises
        // to 20.
        Rate.OnGameOver();
        Assert.DoesNotContain("Rate dialog", game.Log.ToString());
        Assert.Equal(20, PlayerPrefs.GetInt("RateGames"));
    });

    [Fact]
    public void Share_hands_the_subject_and_the_score_text_with_the_store_link_to_the_share_sheet() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Tap("Share");
        game.Wait(0.2f);
        // The subject is read from the private constant by reflection, so the expected text
        // follows whatever the code holds.
        string subject = (string)typeof(Share).GetField("MAIL_SUBJECT", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        Assert.EndsWith($"Share sheet: {subject} | I scored 0 points hopping through the rings! Can you beat my score? {URLS.APP_STORE}\n", game.Log.ToString());
    });

    [Fact]
    public void Sign_in_at_start_a_beaten_record_is_sent_and_the_leaderboard_opens() => Fresh.Run(() =>
    {
        var game = new Game();
        Assert.Contains("Sign-in: no account", game.Log.ToString());
        game.Start();
        Assert.True(game.Fly(() => Game.Score > 0, 10));
        Assert.True(game.Until(() => GameController.State == State.Menu, 10));
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: score 2 sent", game.Log.ToString());
        game.Wait(1);
        game.Tap("Leaderboard");
        game.Wait(0.2f);
        Assert.EndsWith("Leaderboard YOUR_LEADERBOARD_ID: opened\n", game.Log.ToString());
    });

    [Theory]
    [InlineData("Like", "https://facebook.com/")]
    [InlineData("Twitter", "https://twitter.com/")]
    [InlineData("Rating", "https://play.google.com/store/apps/details?id=")]
    public void Link_buttons_open_their_pages(string button, string url) => Fresh.Run(() =>
    {
        var game = new Game();
        // The Rating button is only on the tutorial screen, so Play has to be tapped first.
        if (button == "Rating")
        {
            game.Tap("Play");
            game.Wait(1);
        }
        game.Tap(button);
        game.Wait(0.2f);
        Assert.Contains("OpenURL: " + url, game.Log.ToString());
    });

    [Fact]
    public void Texts_come_from_the_language_file_and_an_unsupported_system_language_keeps_it() => Fresh.Run(() =>
    {
        // The culture is set before Game loads its texts, which still come out in the file's
        // language, and it is set back afterwards because later tests run in the same process.
        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        var game = new Game(saved: "Record=3 TotalGames=1");
        Assert.Contains("MenuRecord: Best: 3\n", Host.Show());
        game.Tap("Info");
        game.Wait(0.5f);
        Assert.Contains("InfoText: Tap to jump, fly through the rings and collect mushrooms for new characters.\n", Host.Show());
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
    });

    [Fact]
    public void The_cross_promotion_is_requested_once_loads_and_is_shown() => Fresh.Run(() =>
    {
        var game = new Game();
        Assert.Contains("OnPromotionLoaded\nPromotion shown\n", game.Log.ToString());
        Assert.Equal(1, TelbetorPromoAndroid.showCount);
        TelbetorPromoAndroid.RequestTelbetorPromo();
        // Splitting the log on the text gives two pieces, so the line appears exactly once: the
        // second request does not show the promotion again.
        Assert.Equal(2, game.Log.ToString().Split("Promotion shown").Length);
    });
}
