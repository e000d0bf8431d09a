/*
 * Runs the game's lifecycle as a singleton. Start sets up purchases, the promotion request, social
 * login, the player and the element pools, then calls Reset to put everything into the menu state.
 * OnTap, OnHit, OnStartGameplay, SuspendGameplay and OnGameOver are the entry points for other
 * code, and the static State they share decides what a tap does. OnGameOver reports a beaten
 * record, then Reset restores speed, hit count, player, GUI, colors, sound and element positions
 * for the next run.
 */
using UnityEngine;

public class GameController : MonoSingleton<GameController>
{
    public enum EState
    {
        Menu,
        Gameplay,
        SuspendedGameplay
    }

    /// <summary>
    /// Gameplay speed: Reset sets it to VELOCITY_MIN (-4), and OnHit moves it by VELOCITY_STEP
    /// toward VELOCITY_MAX (-5.2).
    /// </summary>
    public static float GameplayVelocity;

    [SerializeField]
    private Player _playerPrefab;

    [SerializeField]
    private Background _background;

    [SerializeField]
    private DebugMenu _debugMenu;

    private static Player _player;

    private static int _hitsCount;

    /// <summary>
    /// Record as it stood at the last Reset, so OnGameOver can tell whether this run beat it.
    /// </summary>
    private int _recordScore;

    public static GameController.EState State
    {
        get;
        private set;
    }

    /// <summary>
    /// One-shot flag: the next OnHit makes the player jump and clears it, and Reset also clears it.
    /// </summary>
    public static bool AutoJump
    {
        get;
        set;
    }

    public override void Init()
    {
        base.Init();
        Localizer.SetSystemLanguage();
    }

    private void Start()
    {
        Application.targetFrameRate = 60;
        IAPController.Start();
        if (!IAPController.NoAdsPurchased)
        {
            TelbetorPromoAndroid.RequestTelbetorPromo();
        }
        SocialController.Authenticate();
        if (SocialController.Authenticated)
        {
            SocialController.ReportScore(MonoSingleton<GUIController>.Instance.Record);
        }
        // The player must exist before its width sets the border offset and before Reset calls
        // _player.Reset.
        _player = this.CreatePlayer();
        Border.OffsetX = _player.Size.x / 2f;
        // Pools must exist before Reset positions them, and the Floor pool is also read when ring
        // and hill heights are computed.
        MonoSingleton<LevelGenerator>.Instance.LoadElements(LevelGenerator.EElementType.Ring, 3);
        MonoSingleton<LevelGenerator>.Instance.LoadElements(LevelGenerator.EElementType.Floor, 2);
        MonoSingleton<LevelGenerator>.Instance.LoadElements(LevelGenerator.EElementType.Cloud, 3);
        MonoSingleton<LevelGenerator>.Instance.LoadElements(LevelGenerator.EElementType.Hill, 2);
        _debugMenu.Load();
        this.Reset(false);
    }

    private void Update()
    {
    }

    private Player CreatePlayer()
    {
        Player player = UnityEngine.Object.Instantiate<Player>(this._playerPrefab);
        player.CachedTransform.parent = base.transform;
        return player;
    }

    public void SuspendGameplay(bool suspend)
    {
        // Suspending also disables the background component and lets the player sprites react;
        // resuming reverses both.
        GameController.State = ((!suspend) ? GameController.EState.Gameplay : GameController.EState.SuspendedGameplay);
        this._background.enabled = !suspend;
        MonoSingleton<PlayerSprites>.Instance.OnSuspendGameplay(suspend);
    }

    public static void ClampVelocity()
    {
        // Speeds are negative, so the more negative VELOCITY_MAX is the lower bound and
        // VELOCITY_MIN the upper; for example, -5.3 becomes -5.2.
        GameController.GameplayVelocity = Mathf.Clamp(GameController.GameplayVelocity, GeneratorValues.VELOCITY_MAX, GeneratorValues.VELOCITY_MIN);
    }

    public static void OnHit()
    {
        GameController._hitsCount++;
        // With 2 hits per step and -0.1 per step, speed goes from -4 to -4.1 after 2 hits and
        // reaches the -5.2 cap after 24 hits.
        if (GameController._hitsCount == GeneratorValues.VELOCITY_HITS_STEP)
        {
            GameController.GameplayVelocity += GeneratorValues.VELOCITY_STEP;
            GameController.ClampVelocity();
            GameController._hitsCount = 0;
        }
        if (GameController.AutoJump)
        {
            GameController._player.Jump();
            GameController.AutoJump = false;
        }
        MonoSingleton<PlayerSprites>.Instance.OnHit();
    }

    private void Reset(bool gameOver)
    {
        GameController.State = GameController.EState.Menu;
        // Snapshots the record before the new run so OnGameOver can compare against it.
        this._recordScore = MonoSingleton<GUIController>.Instance.Record;
        GameController.GameplayVelocity = GeneratorValues.VELOCITY_MIN;
        GameController._hitsCount = 0;
        GameController._player.Reset();
        MonoSingleton<GUIController>.Instance.Reset();
        MonoSingleton<ColorController>.Instance.Reset();
        MonoSingleton<SoundController>.Instance.Reset();
        // Restarts the ring count that IsMushroomCase uses to schedule mushrooms.
        LevelGenerator.RingSpawnNumber = 0;
        MonoSingleton<LevelGenerator>.Instance.SetInitialPositions(gameOver);
        this._background.enabled = true;
        GameController.AutoJump = false;
    }

    public void OnTap()
    {
        // In SuspendedGameplay the switch does nothing, while the ring loop below runs in every
        // state.
        switch (GameController.State)
        {
            case GameController.EState.Menu:
                if (GUIController.State == GUIController.EState.Tutorial)
                {
                    MonoSingleton<GUIController>.Instance.CloseTutorial();
                }
                break;
            case GameController.EState.Gameplay:
                MonoSingleton<Player>.Instance.Jump();
                break;
        }
        foreach (Ring current in PoolCollection.GetPool(LevelGenerator.EElementType.Ring).Elements)
        {
            current.OnTap();
        }
    }

    public void OnStartGameplay()
    {
        GameController.State = GameController.EState.Gameplay;
        Gift.OnStartGameplay();
        MonoSingleton<MushroomBonus>.Instance.OnStartGameplay();
        AdsController.OnStartGameplay();
        MonoSingleton<Player>.Instance.OnStartGameplay();
        Saving.SetValue(Saving.TOTAL_GAMES, Saving.GetValue(Saving.TOTAL_GAMES) + 1);
    }

    public void OnGameOver()
    {
        Gift.OnGameOver();
        Rate.OnGameOver();
        // Must run before Reset, which overwrites _recordScore with the current record.
        if (this._recordScore < MonoSingleton<GUIController>.Instance.Record)
        {
            SocialController.ReportScore(MonoSingleton<GUIController>.Instance.Record);
        }
        MonoSingleton<GUIController>.Instance.OpenMain();
        this.Reset(true);
        AdsController.OnGameOver();
    }
}
