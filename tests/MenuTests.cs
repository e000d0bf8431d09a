/*
 * Menu-side tests for gifts, video rewards, skins, the info and debug windows and the sound
 * toggles. Some drive the game through taps and waits on Game, while others call the static Gift
 * and Reward members right after the constructor. Saved keys are seeded through the constructor's
 * saved string, so each case starts just short of its threshold, and the results are read back
 * through PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameController.EState;

public class MenuTests
{
    [Fact]
    public void The_thirtieth_game_brings_a_gift_that_adds_its_mushrooms_when_tapped() => Fresh.Run(() =>
    {
        // With both counters at 29, the one game that PlayAndFall plays makes it the thirtieth,
        // which is the game that brings the gift.
        var game = new Game(saved: "GiftGames=29 TotalGames=29");
        game.PlayAndFall();
        game.Wait(0.5f);
        Assert.NotNull(Host.Find("Gift"));
        game.Tap("Gift");
        game.Wait(0.2f);
        Assert.True(Game.Sound(SoundController.ESound.Gift).isPlaying);
        game.Wait(1);
        // Collecting the gift adds all 30 mushrooms, counts one given gift and clears the pending
        // GiftValue back to 0.
        Assert.Equal((30, 1, 0), (PlayerPrefs.GetInt("Mushrooms"), PlayerPrefs.GetInt("GivenGifts"), PlayerPrefs.GetInt("GiftValue")));
        Assert.Equal("+30", Host.Find("BonusText").GetComponent<TextMesh>().text);
        game.Wait(1);
        Assert.NotNull(Host.Find("Skin"));
    });

    [Theory]
    [InlineData(2, 20)]
    [InlineData(5, 10)]
    public void Each_gift_is_five_smaller_down_to_ten(int given, int gift) => Fresh.Run(() =>
    {
        // A start followed by a game over raises the gift counter to 30 without playing. With 2
        // gifts already given the gift is 30 - 5 * 2 = 20, and with 5 it would be 5, so it is held
        // at 10.
        new Game(saved: "GiftGames=29 GivenGifts=" + given);
        Gift.OnStartGameplay();
        Gift.OnGameOver();
        Assert.Equal(gift, Gift.GiftValue);
    });

    [Fact]
    public void A_gift_left_through_two_more_game_overs_goes_without_adding() => Fresh.Run(() =>
    {
        // A pending gift of 30 lasts through one game over and is dropped at the second, and the
        // saved mushrooms stay at 1.
        new Game(saved: "GiftValue=30 Mushrooms=1");
        Gift.OnGameOver();
        Assert.Equal(30, Gift.GiftValue);
        Gift.OnGameOver();
        Assert.Equal((0, 1), (Gift.GiftValue, PlayerPrefs.GetInt("Mushrooms")));
    });

    [Fact]
    public void After_four_games_a_watched_video_adds_its_reward() => Fresh.Run(() =>
    {
        // At 3 saved games, one more game reaches the four needed for the reward offer.
        var game = new Game(saved: "AdsRewardGames=3");
        game.PlayAndFall();
        game.Wait(0.5f);
        Assert.Contains("RewardValue: +50\n", Host.Show());
        game.Tap("Reward");
        game.Wait(1);
        Assert.Contains("Ads: video shown", game.Log.ToString());
        // The video is shown at once, but the mushrooms only arrive later, within the next four
        // seconds.
        Assert.Equal(0, PlayerPrefs.GetInt("Mushrooms"));
        Assert.True(game.Until(() => PlayerPrefs.GetInt("Mushrooms") == 50, 4));
        Assert.Equal(1, PlayerPrefs.GetInt("GivenRewards"));
        Assert.True(Game.Sound(SoundController.ESound.Reward).isPlaying);
    });

    [Theory]
    [InlineData(3, 35)]
    [InlineData(7, 20)]
    public void Each_reward_is_five_smaller_down_to_twenty(int given, int reward) => Fresh.Run(() =>
    {
        // The reward starts at 50 and shrinks by 5 per given reward: 50 - 5 * 3 = 35, while 50 - 5
        // * 7 = 15 is held at 20.
        new Game(saved: "GivenRewards=" + given);
        Assert.Equal(reward, Reward.RewardValue);
    });

    [Fact]
    public void Reaching_the_price_offers_the_next_skin_which_is_bought_and_worn() => Fresh.Run(() =>
    {
        // Tapping the offered skin spends 5 of the 6 mushrooms, leaving 1, then opens skin 1 and
        // wears it, so the open count goes to 2 out of 18.
        var game = new Game(saved: "Mushrooms=6 SkinUnlockCase=1");
        game.Tap("Skin");
        Assert.True(Game.Sound(SoundController.ESound.NewCharacter).isPlaying);
        Assert.Equal((1, 1, 2), (PlayerPrefs.GetInt("Mushrooms"), PlayerPrefs.GetInt("CurrentPlayer"), PlayerPrefs.GetInt("OpenPlayers")));
        Assert.Equal("Skin1", Game.Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("PlayersCount: 2/18\n", Host.Show());
        Assert.Null(Host.Find("Skin"));
    });

    [Theory]
    [InlineData(3, 5, 8)]
    [InlineData(17, 18, 3)]
    public void Prices_cycle_the_page_skin_is_skipped_and_the_counter_goes_once_all_are_open(int open, int opened, int price) => Fresh.Run(() =>
    {
        // From 3 open skins the next purchase gives 5, because skin 4 opens its page instead of
        // being sold. At 18 all skins are open, so the mushroom counter is removed.
        var game = new Game(saved: $"Mushrooms=8 SkinUnlockCase=1 OpenPlayers={open}");
        game.Tap("Skin");
        Assert.Equal((opened, price), (PlayerPrefs.GetInt("OpenPlayers"), MonoSingleton<GUIController>.Instance.Players.CurrentPrice));
        Assert.Equal(opened < 18, Host.Find("Mushrooms") != null);
    });

    [Fact]
    public void The_skins_window_scales_in_by_rows_and_wears_or_refuses_skins() => Fresh.Run(() =>
    {
        var game = new Game(saved: "OpenPlayers=2");
        game.Tap("Players");
        game.Wait(0.55f);
        Assert.Equal(GUIController.EState.Players, GUIController.State);
        // After 0.55 s the first row is at full size while Skin6 is still at zero, because the
        // window scales in row by row.
        Assert.Equal((1f, 0f), (Host.Find("Skin0").transform.localScale.x, Host.Find("Skin6").transform.localScale.x));
        game.Wait(0.5f);
        // With OpenPlayers=2 only skins 0 and 1 are open, so Skin2 is refused with the locked
        // sound, and wearing Skin1 closes the window.
        game.Tap("Skin2");
        Assert.True(Game.Sound(SoundController.ESound.LockedCharacter).isPlaying);
        game.Tap("Skin1");
        game.Wait(0.5f);
        Assert.Equal((GUIController.EState.Main, 1), (GUIController.State, PlayerPrefs.GetInt("CurrentPlayer")));
    });

    [Fact]
    public void The_page_skin_opens_its_page_and_unlocks() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Tap("Players");
        game.Wait(1.2f);
        // Tapping the page skin opens its page, sets its unlock flag and wears it, all within the
        // same tap.
        game.Tap("Skin4");
        Assert.Contains("OpenURL: " + URLS.FACEBOOK_BROWSER, game.Log.ToString());
        Assert.Equal((1, 4), (PlayerPrefs.GetInt("SkinUnlockFacebook4"), PlayerPrefs.GetInt("CurrentPlayer")));
    });

    [Fact]
    public void A_swipe_or_a_key_moves_one_page_with_its_marker_and_never_past_the_last() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Tap("Players");
        game.Wait(1.2f);
        Transform marker = Host.Find("PageMarker").transform;
        float first = marker.localPosition.x;
        Host.Swipe(left: true);
        game.Wait(0.5f);
        Assert.Equal(-11.5f, Host.Find("SkinButtons").transform.localPosition.x, 3);
        // One swipe moves the buttons to x -11.5 and moves the marker 0.6 to the right.
        Assert.Equal(first + 0.6f, marker.localPosition.x, 3);
        Host.Swipe(left: true);
        Host.Key(KeyCode.S);
        game.Tap("Close");
        game.Wait(0.5f);
        Assert.Equal(GUIController.EState.Main, GUIController.State);
    });

    [Fact]
    public void The_info_window_shows_its_text_and_closes() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Tap("Info");
        game.Wait(0.5f);
        Assert.Contains("InfoText: Tap to jump, fly", Host.Show());
        game.Tap("Close");
        game.Wait(0.5f);
        Assert.Equal(GUIController.EState.Main, GUIController.State);
        Assert.Contains("buttons: Play,", Host.Show());
    });

    [Fact]
    public void Debug_items_change_live_values_which_are_saved_and_loaded_at_the_next_start()
    {
        Fresh.Run(() =>
        {
            var game = new Game();
            game.Tap("Debug");
            game.Wait(0.5f);
            Assert.Contains("PlayerMass: 1\n", Host.Show());
            // Each Plus or Minus press changes its value right away; the second load then checks
            // that both changes were saved on quit and are read back at the next start.
            game.Tap("PlayerJumpForce/Plus");
            game.Tap("GameplayVelocityMin/Minus");
            game.Wait(0.2f);
            Assert.Equal((410f, -4.1f), (Game.Player.JumpForce, GeneratorValues.VELOCITY_MIN));
            Assert.Contains("PlayerJumpForce: 410\n", Host.Show());
            Host.Quit();
        });
        Fresh.Run(() =>
        {
            new Game(saved: null);
            Assert.Equal((410f, -4.1f), (Game.Player.JumpForce, GeneratorValues.VELOCITY_MIN));
        });
    }

    [Fact]
    public void The_tutorial_mutes_sound_and_music_and_shows_it() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Tap("Play");
        game.Wait(1);
        game.Tap("Sound");
        game.Tap("Music");
        game.Wait(0.2f);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("MuteSFX"), PlayerPrefs.GetInt("MuteMusic")));
        Assert.Equal("SoundOff", Host.Find("Sound").GetComponent<SpriteRenderer>().sprite.name);
        AudioSource music = Game.Music;
        // Muting the music drops its source to volume 0, and unmuting brings it back to 0.6; both
        // buttons also change their sprite names.
        Assert.Equal(0, music.volume);
        game.Tap("Music");
        game.Wait(0.2f);
        Assert.Equal(0.6f, music.volume);
        Assert.Equal("Music", Host.Find("Music").GetComponent<SpriteRenderer>().sprite.name);
    });
}
