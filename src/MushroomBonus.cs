/*
 * Plays a popup that shows a formatted number and steps through a list of scales. Each iTween
 * scale chains to the next through its oncomplete callback. After the last step and a delay, the
 * popup may hide itself and run a caller-supplied action once. Init must run first to record the
 * rest scale and hide the object, and OnStartGameplay aborts any running sequence and restores
 * that scale.
 */
using System;
using UnityEngine;

public class MushroomBonus : MonoSingleton<MushroomBonus>
{
    [Serializable]
    private struct AnimSettings
    {
        /// <summary>
        /// Scale keyframes, played in order, each over scaleTime.
        /// </summary>
        public Vector3[] scales;
        public float scaleTime;
        public float delayAfterAnim;
        public iTween.EaseType easeType;
    }

    [SerializeField]
    private Transform _cachedTransform;

    [SerializeField]
    private TextMesh _textMesh;

    [SerializeField]
    private string _format;

    [SerializeField]
    private MushroomBonus.AnimSettings _animSettings;

    /// <summary>
    /// Callback passed to Animate; it runs at most once and is then cleared.
    /// </summary>
    private Action _action;

    /// <summary>
    /// Index of the next keyframe. Tween advances it and resets it to 0 after the last one.
    /// </summary>
    private int _tweenNumber;

    private Vector3 _initialScale;

    public bool IsVisible
    {
        get 
        { 
            return base.gameObject.activeSelf; 
        }
    }

    public override void Init()
    {
        base.Init();
        this._initialScale = this._cachedTransform.localScale;
        this.SetVisible(false);
    }

    public void Animate(Action action, int value)
    {
        this._action = action;
        this.SetText(value);
        this.Tween();
    }

    private void Tween()
    {
        this.SetVisible(true);
        // With three scales, Tween runs four times: three calls start scales 0, 1 and 2, and the
        // fourth, with _tweenNumber at 3, ends the chain.
        if (this._tweenNumber < this._animSettings.scales.Length)
        {
            iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
            {
                "scale",
                this._animSettings.scales[this._tweenNumber],
                "time",
                this._animSettings.scaleTime,
                "isLocal",
                true,
                "oncomplete",
                "Tween",
                "oncompletetarget",
                base.gameObject,
                "easetype",
                this._animSettings.easeType
            }));
            this._tweenNumber++;
            return;
        }
        this._tweenNumber = 0;
        base.Invoke("OnTweenComplete", this._animSettings.delayAfterAnim);
    }

    private void OnTweenComplete()
    {
        // When no skin unlock is pending, the popup stays visible and the action is kept;
        // OnStartGameplay clears both.
        if (!PlayersMenu.IsUnlockCase)
        {
            return;
        }
        this.SetVisible(false);
        if (this._action != null)
        {
            this._action();
            this._action = null;
        }
    }

    private void SetText(int value)
    {
        this._textMesh.text = string.Format(this._format, value);
    }

    private void SetVisible(bool state)
    {
        // Skips SetActive when the object is already in the requested state.
        if (base.gameObject.activeSelf != state)
        {
            base.gameObject.SetActive(state);
        }
    }

    public void OnStartGameplay()
    {
        // Stopping tweens and invokes first prevents a pending Tween or OnTweenComplete from
        // reviving the popup after the reset.
        iTween.Stop(base.gameObject);
        base.CancelInvoke();
        this.SetVisible(false);
        this._cachedTransform.localScale = this._initialScale;
        this._tweenNumber = 0;
        this._action = null;
    }
}
