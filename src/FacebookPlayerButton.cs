/*
 * A skin button that, when released while locked, opens openURL and unlocks the skin. The unlock
 * is saved under a key built from the skin number. Unlock removes the picture and flicker, shows
 * the main sprite, enlarges the collider and increments the unlocked-skin counter.
 */
using UnityEngine;

public class FacebookPlayerButton : PlayerButton
{
    [SerializeField]
    private CircleCollider2D _cachedCollider;
    [SerializeField]
    private GameObject _picture;
    [SerializeField]
    private Flicker _flicker;

    public string openURL;

    public override void ProcessUnlock()
    {
        Unlocked = Saving.GetValue("SkinUnlockFacebook" + Number) == 1;

        if (Unlocked)
        {
            Unlock();
        }

        base.ProcessUnlock();
    }

    protected override void OnUp()
    {
        if (!Unlocked)
        {
            Application.OpenURL(openURL);
            Unlock();
        }

        // By now Unlocked is true, so the base handler selects this skin.
        base.OnUp();
    }

    private void Unlock()
    {
        Destroy(_picture);
        Destroy(_flicker);

        CachedRenderer.color = Color.white;
        CachedRenderer.sprite = MonoSingleton<PlayerSprites>.Instance.MainSprites(Number, false);

        _cachedCollider.radius *= PlayersMenu.FacebookScaleMultiplier;

        Unlocked = true;
        Saving.SetValue("SkinUnlockFacebook" + Number, Unlocked ? 1 : 0);

        //Увеличить счётчик открытых скинов
        MonoSingleton<GUIController>.Instance.Main.Players.IncreaseValue();
    }
}
