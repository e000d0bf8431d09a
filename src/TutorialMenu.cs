/*
 * Runs the slide-up settings panel. Start records the on-screen y of the buttons root and parks
 * the root half a world height lower. Open reactivates the children and slides the root back up,
 * and Close slides it down and tells GUIController. The other handlers toggle music and sound
 * mute, start purchase actions through IAPController, or open the store page.
 */
using System;
using UnityEngine;

public class TutorialMenu : MonoBehaviour
{
    [Serializable]
    private struct AnimSettings
    {
        public float transTime;
        public iTween.EaseType transEaseType;
    }

    [SerializeField]
    private Transform _cachedTransform;
    [SerializeField]
    private Transform _buttonsRoot;
    [SerializeField]
    private SpriteRenderer _pictureRenderer;
    [SerializeField]
    private MuteButton[] _muteButtons;
    [SerializeField]
    private GameObject[] _purchaseButtons;
    [SerializeField]
    private TutorialMenu.AnimSettings _animSettings;
    /// <summary>
    /// Static, so shared by all instances. Start fills them, so it must run before Open or Close.
    /// </summary>
    private static float _initialY;
    private static float _targetY;

    private void Start()
    {
        TutorialMenu._initialY = this._buttonsRoot.position.y;
        TutorialMenu._targetY = TutorialMenu._initialY - MonoSingleton<MainCamera>.Instance.HalfWorldSize.y;
        // Multiplying Vector2.up places the root at x 0 and z 0 as well as at the hidden y.
        this._buttonsRoot.position = Vector2.up * TutorialMenu._targetY;
    }

    private void OnMusicUp()
    {
        MonoSingleton<SoundController>.Instance.MuteMusic = !MonoSingleton<SoundController>.Instance.MuteMusic;
        // The mute buttons are indexed by MuteButton.EType, so the array order must follow that
        // enum.
        this._muteButtons[(int)MuteButton.EType.Music].UpdateSprite();
    }

    private void OnSoundUp()
    {
        MonoSingleton<SoundController>.Instance.MuteSFX = !MonoSingleton<SoundController>.Instance.MuteSFX;
        this._muteButtons[(int)MuteButton.EType.SFX].UpdateSprite();
    }

    private void OnAdsUp()
    {
        IAPController.NoAds();
    }

    private void OnRestoreUp()
    {
        IAPController.RestoreTransactions();
    }

    private void OnRatingUp()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.telbetor.hophophop");
    }

    public void Open()
    {
        // Reactivates every direct child, which brings back the picture that Close hides.
        foreach (Transform child in this._cachedTransform)
        {
            child.gameObject.SetActive(true);
        }
        this.MoveTo(TutorialMenu._initialY);
    }

    public void Close()
    {
        this.MoveTo(TutorialMenu._targetY);
        this._pictureRenderer.gameObject.SetActive(false);
        // GUIController is notified at once, not after the slide.
        MonoSingleton<GUIController>.Instance.OnTutorialClose();
    }

    private void MoveTo(float posY)
    {
        // Tweens the local y over transTime with the configured easing.
        iTween.MoveTo(this._buttonsRoot.gameObject, iTween.Hash(new object[]
        {
            "y",
            posY,
            "time",
            this._animSettings.transTime,
            "isLocal",
            true,
            "easetype",
            this._animSettings.transEaseType
        }));
    }

    public void SetPurchaseButtons(bool state)
    {
        // Shows or hides every purchase button together.
        foreach (GameObject purchaseButton in this._purchaseButtons)
        {
            purchaseButton.SetActive(state);
        }
    }
}
