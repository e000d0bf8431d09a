/*
 * Gameplay tests, each run in its own load of the assemblies through Fresh.Run and started through
 * Game, which waits half a second so the menu is up before the first check. Most tests call Start
 * to get past the tutorial, then advance frames with Fly, which taps to steer the player through
 * the nearest closed ring, or with Until, which only runs frames. Both convert their time budget
 * at 60 frames per second and return false on timeout, so wrapping them in Assert.True turns a
 * timeout into a failure. Results are read back from static singletons, pools and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameController.EState;

public class GameplayTests
{
    /// <summary>
    /// Sorting by x makes this the leftmost ring, whatever order the pool keeps; First throws if
    /// the pool is empty.
    /// </summary>
    static Element FirstRing => Game.Rings.OrderBy(r => r.CachedTransform.position.x).First();

    [Fact]
    public void Start_shows_the_menu_with_the_saved_record_and_mushrooms() => Fresh.Run(() =>
    {
        // Game turns each space into a newline, so this writes three KEY=value lines into a fresh
        // prefs file.
        var game = new Game(saved: "Record=7 TotalGames=3 Mushrooms=2");
        string screen = Host.Show();
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal((State.Menu, GUIController.EState.Main), (GameController.State, GUIController.State));
        // The sizes are compared in the order GetPools returns the pools, so reordering the pools
        // breaks this check even when the sizes stay the same.
        Assert.Equal(new[] { 3, 2, 3, 2 }, PoolCollection.GetPools().Select(p => p.Elements.Count));
        Assert.Contains("Score: 0\n", screen);
        Assert.Contains("MenuRecord: Best: 7\n", screen);
        Assert.Contains("Mushrooms: 2/5\n", screen);
        Assert.Contains("buttons: Play, Players, Info, Debug, Share, Leaderboard, Like, Twitter\n", screen);
        Assert.Equal(Vector3.one, Game.Player.CachedTransform.localScale);
        Assert.True(Game.Sound(SoundController.ESound.MenuStart).isPlaying);
        // Game redirected Console to its Log, so service messages written during load show up
        // here.
        Assert.Contains("Store: initialized", game.Log.ToString());
    });

    [Fact]
    public void A_press_goes_to_the_topmost_button_which_acts_after_its_blink() => Fresh.Run(() =>
    {
        var game = new Game();
        // The press is answered at once with a hidden sprite and a click sound, but the state
        // stays Main because the window only opens after the blink.
        game.Tap("Players");
        Assert.False(Host.Find("Players").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Game.Sound(SoundController.ESound.BasicButton).isPlaying);
        Assert.Equal(GUIController.EState.Main, GUIController.State);
        game.Wait(1);
        Host.Key(KeyCode.S);
        game.Tap("Close");
        game.Wait(0.2f);
        Assert.Equal(GUIController.EState.Players, GUIController.State);
        game.Wait(0.5f);
        game.Tap("Close");
        game.Wait(0.5f);
        Assert.Equal(GUIController.EState.Main, GUIController.State);
        game.Tap("Play");
        game.Wait(1);
        // Music is tapped on the tutorial screen over the background; because the state stays
        // Menu, only the topmost button took the press, where a Background tap would have started
        // play.
        game.Tap("Music");
        game.Wait(0.1f);
        Assert.Equal((State.Menu, GUIController.EState.Tutorial, 1), (GameController.State, GUIController.State, PlayerPrefs.GetInt("MuteMusic")));
    });

    [Fact]
    public void Play_opens_the_tutorial_and_a_tap_on_the_screen_starts_the_game() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Tap("Play");
        game.Wait(1);
        Assert.Contains("buttons: Sound, Music, NoAds, Restore, Rating\n", Host.Show());
        // The state changes on this same tap, with no wait, and the upward speed above 5 shows
        // that the starting tap is also the first jump.
        game.Tap("Background");
        Assert.Equal((State.Gameplay, GUIController.EState.NotVisible), (GameController.State, GUIController.State));
        Assert.False(Game.Player.CachedRigidbody2d.isKinematic);
        Assert.True(Game.Player.CachedRigidbody2d.velocity.y > 5);
        // Starting play raises each of the three saved game counters from 0 to 1.
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("TotalGames"), PlayerPrefs.GetInt("GiftGames"), PlayerPrefs.GetInt("AdsRewardGames")));
    });

    [Fact]
    public void Each_jump_raises_the_jump_sound_until_a_ring_is_hit() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Start();
        AudioSource jump = Game.Sound(SoundController.ESound.Jump);
        // The pitch rises by 0.05 with each jump: 1.05 after the starting tap, 1.1 after the next
        // one, and it drops back to 1 once a ring scores.
        Assert.Equal(1.05f, jump.pitch, 3);
        game.Wait(0.3f);
        game.Tap("Background");
        Assert.True(Game.Player.CachedRigidbody2d.velocity.y > 6);
        Assert.Equal(1.1f, jump.pitch, 3);
        Assert.True(game.Fly(() => Game.Score > 0, 10));
        Assert.Equal(1f, jump.pitch, 3);
    });

    [Fact]
    public void The_level_scrolls_respawns_and_speeds_up_every_two_hits() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Start();
        game.Wait(0.1f);
        // Rings and floor pieces all share the same scroll speed of -4 at the start.
        Assert.All(Game.Rings.Concat(PoolCollection.GetPool(LevelGenerator.EElementType.Floor).Elements),
            e => Assert.Equal(-4f, e.GetComponent<Rigidbody2D>().velocity.x));
        Element first = FirstRing;
        // Once the first ring has passed behind the player it is moved right of x 10 and becomes
        // the last ring, which shows that pooled rings are reused.
        Assert.True(game.Fly(() => first.CachedTransform.position.x > 10, 15));
        Assert.Equal(first, Game.Rings.OrderBy(r => r.CachedTransform.position.x).Last());
        // A single hit scores 2 or 3, so a score of at least 4 needs two hits, and the speed has
        // moved from -4 to -4.1 by then.
        Assert.True(game.Fly(() => Game.Score >= 4, 10));
        Assert.Equal(-4.1f, GameController.GameplayVelocity, 3);
    });

    [Fact]
    public void Falling_through_a_ring_scores_two_opens_its_door_and_sends_it_on() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Start();
        // The ring is captured before flying so that the later checks still follow this ring after
        // it has been moved on.
        Element ring = FirstRing;
        Assert.True(game.Fly(() => Game.Score > 0, 10));
        Assert.Equal(2, Game.Score);
        Assert.False(Game.Child<Collider2D>(ring, "Door").enabled);
        Assert.True(Game.Sound(SoundController.ESound.OpenDoor).isPlaying);
        game.Wait(1.2f);
        Assert.True(ring.CachedTransform.position.x > 10);
        Assert.Equal(1, Game.Child<SpriteRenderer>(ring, "Effect").color.a);
    });

    [Fact]
    public void Jumping_up_through_a_ring_scores_three() => Fresh.Run(() =>
    {
        // The seed goes to UnityEngine.Random.InitState, so this run gets a different layout from
        // the default seed of 1.
        var game = new Game(seed: 2);
        game.Start();
        Assert.True(game.Fly(() => Game.Score > 0, 10, upward: true));
        Assert.Equal(3, Game.Score);
    });

    [Fact]
    public void A_ring_edge_stops_the_level_until_a_hit_and_a_tap_inside_jumps_on_the_hit() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Start();
        // Aiming 1.2 units left of the first ring makes Fly use this point in place of the ring's
        // centre, since its x is always smaller, so the player meets the ring's near edge.
        Assert.True(game.Fly(() => GameController.State == State.SuspendedGameplay, 10, aim: () => FirstRing.CachedTransform.position + Vector3.left * 1.2f));
        Assert.Equal("Suspend", Game.Player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Game.Sound(SoundController.ESound.Bounce).isPlaying);
        // One frame has to pass before the stop shows up in the ring's velocity.
        game.Wait(Engine.FrameTime);
        Assert.Equal(Vector2.zero, FirstRing.GetComponent<Rigidbody2D>().velocity);
        game.Tap("Background");
        Assert.True(game.Until(() => Game.Score > 0, 1));
        game.Wait(0.05f);
        Assert.Equal(State.Gameplay, GameController.State);
        Assert.True(Game.Player.CachedRigidbody2d.velocity.y > 5);
    });

    [Fact]
    public void A_mushroom_on_every_third_ring_adds_a_saved_mushroom_and_a_point() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Start();
        // The aim is the first active mushroom still right of x -3.3, and Fly steers toward it for
        // up to 30 seconds.
        Assert.True(game.Fly(() => PlayerPrefs.GetInt("Mushrooms") == 1, 30, aim: () => Game.Rings
            .Select(r => Game.Child<Transform>(r, "Mushroom")).Where(m => m.gameObject.activeSelf && m.position.x > -3.3f)
            .Select(m => (Vector2?)m.position).FirstOrDefault()));
        // Seven is three two-point hits plus the mushroom's point.
        Assert.Equal(7, Game.Score);
        // Integer division means this holds when six or seven rings have been spawned.
        Assert.Equal(3, LevelGenerator.RingSpawnNumber / 2);
        Assert.True(Game.Sound(SoundController.ESound.Mushroom).isPlaying);
    });

    [Fact]
    public void Touching_the_floor_kills_and_the_game_ends_in_the_menu_with_the_level_reset() => Fresh.Run(() =>
    {
        var game = new Game();
        game.Start();
        // With no taps after the start the player drops, and a hidden sprite marks the death.
        Assert.True(game.Until(() => !Game.Player.GetComponent<SpriteRenderer>().enabled, 3));
        Assert.True(Game.Player.CachedRigidbody2d.isKinematic);
        Assert.True(Game.Sound(SoundController.ESound.Death).isPlaying);
        Assert.True(Game.Child<SpriteFlicker>(Game.Player, "DeathFlicker").gameObject.activeSelf);
        game.Wait(0.1f);
        // The camera leaves y 0 during the death and is back at 0 once the menu returns.
        Assert.NotEqual(0, Camera.main.transform.position.y);
        game.Wait(0.5f);
        Assert.All(Game.Rings, r => Assert.True(Game.Child<Transform>(r, "Front").localScale.x < 1));
        game.Wait(1);
        Assert.Equal((State.Menu, GUIController.EState.Main), (GameController.State, GUIController.State));
        // After the reset the leftmost ring is back at its starting x, checked to two decimals.
        Assert.Equal(7.25f, FirstRing.CachedTransform.position.x, 2);
        Assert.Equal(0, Camera.main.transform.position.y);
    });

    [Fact]
    public void A_new_record_shows_the_flag_blinks_in_the_menu_and_survives_a_restart()
    {
        // There are two separate loads: the second one passes saved: null, so it keeps the prefs
        // file from the first, and the record must therefore have been written there before
        // Host.Quit ended the first run.
        Fresh.Run(() =>
        {
            var game = new Game();
            game.Start();
            Assert.True(game.Fly(() => Game.Score > 0, 10));
            Assert.True(Host.Find("Flag") != null);
            Assert.True(Game.Sound(SoundController.ESound.NewRecord).isPlaying);
            Assert.True(game.Until(() => GameController.State == State.Menu, 10));
            game.Wait(1);
            Assert.Contains("MenuRecord: New best: 2\n", Host.Show());
            MeshRenderer record = Host.Find("MenuRecord").GetComponent<MeshRenderer>();
            // The record label blinks, so its enabled flag has to have flipped within 0.3 s.
            bool shown = record.enabled;
            game.Wait(0.3f);
            Assert.NotEqual(shown, record.enabled);
            Host.Quit();
        });
        Fresh.Run(() =>
        {
            new Game(saved: null);
            Assert.Contains("MenuRecord: Best: 2\n", Host.Show());
        });
    }

    [Fact]
    public void The_frame_time_label_shows_milliseconds_and_frames_per_second() => Fresh.Run(() =>
    {
        new Game().Wait(1);
        // At 60 frames per second a frame lasts 1000/60 = 16.67 ms, which the label rounds to
        // 16.7.
        Assert.Equal("16.7 ms (60 fps)", GUI.LastLabel);
    });

    [Fact]
    public void Ring_heights_alternate_around_the_middle_within_the_floor_teeth() => Fresh.Run(() =>
    {
        new Game();
        // The method is private and static, so it is fetched by reflection and invoked with a null
        // target.
        var height = typeof(LevelGenerator).GetMethod("GetElementHeight", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var floor = (Floor)PoolCollection.GetPool(LevelGenerator.EElementType.Floor).Elements[0];
        float last = FirstRing.CachedTransform.position.y;
        for (int i = 0; i < 50; i++)
        {
            float y = (float)height.Invoke(null, new object[] { LevelGenerator.EElementType.Ring });
            // Heights alternate: after a ring below 0 the next one must be at least RING_MIN_GAP_Y
            // higher and stay clear of the top teeth, and otherwise it must be that gap lower and
            // clear of the bottom teeth.
            if (last < 0) Assert.InRange(y, last + GeneratorValues.RING_MIN_GAP_Y, floor.GetTeethY(Floor.EPart.Top) - GeneratorValues.RING_DIST_TO_UPPER_EDGE_Y);
            else Assert.InRange(y, floor.GetTeethY(Floor.EPart.Bottom) + GeneratorValues.RING_DIST_TO_LOWER_EDGE_Y, last - GeneratorValues.RING_MIN_GAP_Y);
            last = y;
        }
    });

    [Fact]
    public void Speed_stays_within_its_bounds() => Fresh.Run(() =>
    {
        // No Game is created here, because ClampVelocity works on the static speed alone: -9 is
        // clamped to VELOCITY_MAX and -1 to VELOCITY_MIN.
        GameController.GameplayVelocity = -9;
        GameController.ClampVelocity();
        Assert.Equal(GeneratorValues.VELOCITY_MAX, GameController.GameplayVelocity);
        GameController.GameplayVelocity = -1;
        GameController.ClampVelocity();
        Assert.Equal(GeneratorValues.VELOCITY_MIN, GameController.GameplayVelocity);
    });

    [Fact]
    public void Colours_change_on_the_fifth_hit_then_every_four() => Fresh.Run(() =>
    {
        new Game();
        ColorController colors = MonoSingleton<ColorController>.Instance;
        // Where is lazy, so OnHit runs only when ToArray enumerates the results, exactly once per
        // hit and in the order 1 to 13.
        var changes = Enumerable.Range(1, 13).Where(hit =>
        {
            int before = PlayerPrefs.GetInt("ColorNumber");
            colors.OnHit();
            return PlayerPrefs.GetInt("ColorNumber") != before;
        });
        Assert.Equal(new[] { 5, 9, 13 }, changes.ToArray());
    });

    [Theory]
    [InlineData(-1, "TopTrigger", "BottomTrigger", 2)]
    [InlineData(1, "BottomTrigger", "TopTrigger", 3)]
    [InlineData(1, "TopTrigger", "BottomTrigger", 0)]
    public void A_ring_counts_when_one_trigger_is_left_and_the_other_entered(float velocityY, string first, string second, int score) => Fresh.Run(() =>
    {
        new Game();
        // A speed of zero keeps the ring still while the trigger messages are sent straight to its
        // children.
        GameController.GameplayVelocity = 0;
        Collider2D player = Game.Player.GetComponent<Collider2D>();
        Game.Player.CachedRigidbody2d.velocity = new Vector2(0, velocityY);
        Transform ring = FirstRing.CachedTransform;
        // Each case enters and leaves the first trigger and then enters the second: falling from
        // top to bottom scores 2, rising from bottom to top scores 3, and rising from top to
        // bottom scores nothing.
        Game.Child<Transform>(ring, first).SendMessage("OnTriggerEnter2D", player);
        Game.Child<Transform>(ring, first).SendMessage("OnTriggerExit2D", player);
        Game.Child<Transform>(ring, second).SendMessage("OnTriggerEnter2D", player);
        Assert.Equal(score, Game.Score);
    });
}
