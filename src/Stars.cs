/*
 * Spawns a ring of star sprites and bursts it outward. Tween resets each star to a random angle
 * and distance. An iTween ValueTo then drives OnTween, which moves every star along its own up
 * axis, spins its child sprite and fades it out, and OnTweenComplete hides the whole object. Init
 * must run before Tween, because it creates the stars and caches their renderers.
 */
using System;
using UnityEngine;

public class Stars : MonoSingleton<Stars>
{
    [Serializable]
    private struct AnimSettings
    {
        public int count;
        public float time;
        /// <summary>
        /// Distance at the start of the burst, where alpha is full.
        /// </summary>
        public float initialDist;
        /// <summary>
        /// Distance at the end of the burst, where alpha is zero.
        /// </summary>
        public float targetDist;
        /// <summary>
        /// Random spread around initialDist applied by Arrange, just as angleOffset spreads the
        /// angle step.
        /// </summary>
        public float distOffset;
        public float angleOffset;
        public float torque;
        public iTween.EaseType easeType;
    }

    private const int STAR_PICTURE = 0;

    [SerializeField]
    private Transform _starPrefab;

    [SerializeField]
    private Stars.AnimSettings _animSettings;

    private Transform[] _stars;
    private SpriteRenderer[] _starsRenderers;

    private float _initialAlpha;

    public override void Init()
    {
        base.Init();
        this._stars = new Transform[this._animSettings.count];
        this._starsRenderers = new SpriteRenderer[this._animSettings.count];
        for (int i = 0; i < this._stars.Length; i++)
        {
            this._stars[i] = this.CreateStar();
            // The sprite is the first child of each star; its renderer is cached for fading.
            this._starsRenderers[i] = this._stars[i].GetChild(0).GetComponent<SpriteRenderer>();
        }
        // Reads the first star, so count must be at least 1.
        this._initialAlpha = this._starsRenderers[0].color.a;
        base.gameObject.SetActive(false);
    }

    private Transform CreateStar()
    {
        Transform star = UnityEngine.Object.Instantiate<Transform>(this._starPrefab);
        star.parent = base.transform;
        return star;
    }

    private Vector2[] Arrange(Transform[] stars)
    {
        Vector2[] positions = new Vector2[stars.Length];
        // For example, a count of 8 gives a 45-degree step.
        float angleStep = 360f / stars.Length;
        for (int i = 0; i < stars.Length; i++)
        {
            // The angle is a random step times i, so star i sits near i times the step. With a
            // step of 45 and an offset of 5, star 2 gets 80 to 100 degrees, and the spread grows
            // with i.
            stars[i].rotation = Quaternion.Euler(Vector3.forward * UnityEngine.Random.Range(angleStep - this._animSettings.angleOffset, angleStep + this._animSettings.angleOffset) * i);
            // The direction comes from the new rotation's up axis; the distance is random within
            // initialDist plus or minus distOffset.
            positions[i] = stars[i].up * UnityEngine.Random.Range(this._animSettings.initialDist - this._animSettings.distOffset, this._animSettings.initialDist + this._animSettings.distOffset);
        }
        return positions;
    }

    private void Reset()
    {
        // Stops a burst in progress so that a new Tween restarts it.
        iTween.Stop(base.gameObject);
        Vector2[] positions = this.Arrange(this._stars);
        for (int i = 0; i < this._stars.Length; i++)
        {
            this._stars[i].localPosition = positions[i];
            this._starsRenderers[i].color = new Color(this._starsRenderers[i].color.r, this._starsRenderers[i].color.g, this._starsRenderers[i].color.b, this._initialAlpha);
        }
    }

    public void Tween()
    {
        this.Reset();
        base.gameObject.SetActive(true);
        iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
        {
            "from",
            this._animSettings.initialDist,
            "to",
            this._animSettings.targetDist,
            "time",
            this._animSettings.time,
            "onupdate",
            "OnTween",
            "onupdatetarget",
            base.gameObject,
            "oncomplete",
            "OnTweenComplete",
            "oncompletetarget",
            base.gameObject,
            "easetype",
            this._animSettings.easeType
        }));
    }

    private void OnTween(float value)
    {
        for (int i = 0; i < this._stars.Length; i++)
        {
            // All stars share the tween distance; each direction comes from the rotation set in
            // Arrange.
            this._stars[i].localPosition = this._stars[i].up * value;
            // Torque is applied once per update, so the spin speed follows the update rate.
            this._stars[i].GetChild(0).Rotate(Vector3.forward * this._animSettings.torque);
            // Alpha runs from 1 at initialDist to 0 at targetDist; with 2 and 6, a value of 4
            // gives 0.5.
            float a = Mathf.InverseLerp(this._animSettings.targetDist, this._animSettings.initialDist, value);
            this._starsRenderers[i].color = new Color(this._starsRenderers[i].color.r, this._starsRenderers[i].color.g, this._starsRenderers[i].color.b, a);
        }
    }

    private void OnTweenComplete()
    {
        base.gameObject.SetActive(false);
    }
}
