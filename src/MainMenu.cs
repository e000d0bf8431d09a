/*
 * Drives the main menu screen. The On...Up handlers set GUIController.State and close the menu, or
 * open an outside page. Open and Close slide two roots with iTween, the logo along x and the
 * buttons along y, and then notify GUIController through OnOpen or OnClose once the transition
 * time has passed. Start must run before Open or Close, because it fills the static axis and
 * coordinate arrays that MoveTo reads. ProcessBigButton decides whether the play button shows its
 * special mode and which single bonus button (skin, gift or reward) to show.
 */
using System;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// These values index _bigButtons, so the inspector array must hold the gift, skin and reward
    /// buttons at positions 0, 1 and 2.
    /// </summary>
    private enum EBigButton
    {
        Gift,
        Skin,
        Reward
    }

    /// <summary>
    /// These values index _roots and the three static arrays, so Logo must be element 0 and Buttons
    /// element 1.
    /// </summary>
    private enum ERoot
    {
        Logo,
        Buttons
    }

    [Serializable]
    private struct AnimSettings
    {
        public float transTime;
        public iTween.EaseType transEaseType;
    }

    [SerializeField]
    private Transform[] _roots;
    [SerializeField]
    private PlayButton _playButton;
    [SerializeField]
    private PlayersButton _playersButton;
    [SerializeField]
    private MonoBehaviour[] _bigButtons;
    [SerializeField]
    private MainMenu.AnimSettings _animSettings;
    [SerializeField]
    private float _bigButtonSFXDelay;
    [SerializeField]
    private GameObject _arrowNewPlayers;
    /// <summary>
    /// Static arrays, filled in Start and indexed by ERoot: the iTween axis name, the on-screen
    /// coordinate and the off-screen coordinate of each root. Because they are static, every
    /// MainMenu instance shares them.
    /// </summary>
    private static string[] _tweenAxises;
    private static float[] _initialCoords;
    private static float[] _targetCoords;

    public PlayersButton Players
    {
        get
        {
            return this._playersButton;
        }
    }

    private void Start()
    {
        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.MenuStart);
        // The arrays are sized to _roots.Length, but only the Logo and Buttons slots are filled
        // below.
        MainMenu._tweenAxises = new string[this._roots.Length];
        MainMenu._initialCoords = new float[this._roots.Length];
        MainMenu._targetCoords = new float[this._roots.Length];
        MainMenu._initialCoords[(int)MainMenu.ERoot.Logo] = this._roots[(int)MainMenu.ERoot.Logo].position.x;
        MainMenu._initialCoords[(int)MainMenu.ERoot.Buttons] = this._roots[(int)MainMenu.ERoot.Buttons].position.y;
        // The logo hides one full world width to the left and the buttons half a world height
        // lower. For example, a logo at x 0 with a world width of 10 gets a target of -10.
        MainMenu._targetCoords[(int)MainMenu.ERoot.Logo] = this._roots[(int)MainMenu.ERoot.Logo].position.x - MonoSingleton<MainCamera>.Instance.WorldSize.x;
        MainMenu._targetCoords[(int)MainMenu.ERoot.Buttons] = this._roots[(int)MainMenu.ERoot.Buttons].position.y - MonoSingleton<MainCamera>.Instance.HalfWorldSize.y;
        MainMenu._tweenAxises[(int)MainMenu.ERoot.Logo] = "x";
        MainMenu._tweenAxises[(int)MainMenu.ERoot.Buttons] = "y";
    }

    private void OnPlayUp()
    {
        // Play is ignored while the reward button is in hit mode.
        if (RewardButton.HitMode)
        {
            return;
        }
        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.MenuStart);
        // State is set to Tutorial before Close, so Close skips scaling the player.
        GUIController.State = GUIController.EState.Tutorial;
        MonoSingleton<GUIController>.Instance.OnPlayUp();
        this.Close();
    }

    private void OnLikeUp()
    {
        Application.OpenURL("https://facebook.com/telbetorgames?fref=ts");
    }

    private void OnInfoUp()
    {
        GUIController.State = GUIController.EState.Info;
        this.Close();
    }

    private void OnShareUp()
    {
        Share.ShareText();
    }

    private void OnTwitterUp()
    {
        Application.OpenURL("https://twitter.com/telbetorgames");
    }

    private void OnGameCenterUp()
    {
        SocialController.ShowLeaderboardUI();
    }

    private void OnPlayersUp()
    {
        GUIController.State = GUIController.EState.Players;
        this.Close();
    }

    private void OnDebugUp()
    {
        GUIController.State = GUIController.EState.DebugSettings;
        this.Close();
    }

    public void Open()
    {
        this.SetRootsActive(true);
        for (int i = 0; i < this._roots.Length; i++)
        {
            this.MoveTo((MainMenu.ERoot)i, MainMenu._initialCoords[i]);
        }
        // OnOpen runs after the same transTime the tweens use, so GUIController is told only once
        // the roots have arrived.
        base.Invoke("OnOpen", this._animSettings.transTime);
    }

    private void Close()
    {
        // Every exit except the one to the tutorial scales the player through ScaleTo(true).
        if (GUIController.State != GUIController.EState.Tutorial)
        {
            MonoSingleton<Player>.Instance.ScaleTo(true);
        }
        for (int i = 0; i < this._roots.Length; i++)
        {
            this.MoveTo((MainMenu.ERoot)i, MainMenu._targetCoords[i]);
        }
        // The roots are deactivated only after the slide-out, in OnClose.
        base.Invoke("OnClose", this._animSettings.transTime);
    }

    private void OnOpen()
    {
        MonoSingleton<GUIController>.Instance.OnMainMenuOpen();
    }

    private void OnClose()
    {
        this.SetRootsActive(false);
        // The logo ended its slide at its initial x minus one world width. Adding two widths parks
        // it one width right of its initial x, so the next Open slides it in from the right. With
        // initial 0 and width 10, -10 becomes 10, then Open tweens it to 0.
        this._roots[(int)MainMenu.ERoot.Logo].position += Vector3.right * MonoSingleton<MainCamera>.Instance.WorldSize.x * 2f;
        MonoSingleton<GUIController>.Instance.OnMainMenuClose();
    }

    /// <summary>
    /// Forwards the action and value to the RewardButton held in the Reward slot of _bigButtons.
    /// </summary>
    public void OnConsumeReward(Action action, int value)
    {
        (this._bigButtons[(int)MainMenu.EBigButton.Reward] as RewardButton).OnConsumeReward(action, value);
    }

    public void ProcessBigButton(bool withAnim)
    {
        // A bonus is offered only while some players are still locked and at least one of these
        // holds: a skin is ready to unlock, an ad reward is available, or a gift is pending.
        bool hasBonus = !MonoSingleton<GUIController>.Instance.Players.AllOpen && (PlayersMenu.IsUnlockCase || AdsController.RewardCase() || Gift.GiftValue > 0);
        PlayButton.EMode currentMode = (!hasBonus) ? PlayButton.EMode.Default : PlayButton.EMode.Special;
        this._playButton.SetMode(currentMode);
        // All big buttons are hidden first, so at most one is shown below.
        foreach (MonoBehaviour bigButton in this._bigButtons)
        {
            bigButton.gameObject.SetActive(false);
        }
        if (currentMode != PlayButton.EMode.Special)
        {
            return;
        }
        MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.BigButton, this._bigButtonSFXDelay);
        // When several bonuses apply, the skin comes first, then the gift, then the ad reward.
        if (PlayersMenu.IsUnlockCase)
        {
            this._bigButtons[(int)MainMenu.EBigButton.Skin].gameObject.SetActive(true);
            // With withAnim false (as called from Reset), the skin button appears without its
            // scale animation.
            if (withAnim)
            {
                (this._bigButtons[(int)MainMenu.EBigButton.Skin] as SkinButton).ScaleButton();
            }
        }
        else
        {
            if (Gift.GiftValue > 0)
            {
                this._bigButtons[(int)MainMenu.EBigButton.Gift].gameObject.SetActive(true);
            }
            else
            {
                if (AdsController.RewardCase())
                {
                    this._bigButtons[(int)MainMenu.EBigButton.Reward].gameObject.SetActive(true);
                }
            }
        }
        // This is reached only in Special mode, because Default mode returned above.
        AdsController.ResetRewardGames();
    }

    private void MoveTo(MainMenu.ERoot root, float pos)
    {
        iTween.Stop(base.gameObject);
        // The axis key comes from _tweenAxises, so each root moves along its own axis in local
        // space over transTime with the configured easing.
        iTween.MoveTo(this._roots[(int)root].gameObject, iTween.Hash(new object[]
        {
            MainMenu._tweenAxises[(int)root],
            pos,
            "time",
            this._animSettings.transTime,
            "isLocal",
            true,
            "easetype",
            this._animSettings.transEaseType
        }));
    }

    private void SetRootsActive(bool state)
    {
        foreach (Transform root in this._roots)
        {
            root.gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// Refreshes the big buttons without animation.
    /// </summary>
    public void Reset()
    {
        this.ProcessBigButton(false);
    }
}
