/*
 * Drives the player character from menu idle through gameplay to death and reset. In the menu,
 * BlinkInMenu loops forever to animate the eyes. OnStartGameplay makes the body dynamic, stops
 * that loop and jumps. Kill freezes and hides the body and shows the flicker, then two timed
 * Invoke calls run OnPlayerKill and then OnGameOver, which hands control to GameController. Reset
 * restores the transform and cancels any pending Invoke. Every sprite comes from PlayerSprites,
 * keyed by the skin number saved under Saving.CURRENT_PLAYER.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class Player : MonoSingleton<Player>
{
    [SerializeField]
    private Transform _cachedTransform;
    [SerializeField]
    private Rigidbody2D _cachedRigidbody2d;
    [SerializeField]
    private SpriteRenderer _cachedRenderer;
    [SerializeField]
    private SpriteFlicker _spriteFlicker;

    /// <summary>
    /// Seconds between the end of the death flicker (OnPlayerKill) and OnGameOver.
    /// </summary>
    [SerializeField]
    private float _toGameOverTime;

    /// <summary>
    /// Tween settings that ScaleTo passes to iTween.
    /// </summary>
    [System.Serializable]
    private struct AnimSettings
    {
        public float time;
        public iTween.EaseType easeType;
    }

    [SerializeField]
    private AnimSettings _animSettings;

    /// <summary>
    /// Durations for the eye animation: the open-eyes wait is drawn at random from the min..max
    /// range, closeEyes is how long eyes stay shut in the menu, and jump is how long the alternate
    /// sprite shows after each jump.
    /// </summary>
    [System.Serializable]
    private struct BlinkTimes
    {
        public float openEyesMin;
        public float openEyesMax;
        public float closeEyes;
        public float jump;
    }

    [SerializeField]
    private BlinkTimes _blinkTimes;

    [SerializeField]
    private float _jumpForce;
    [SerializeField]
    private float _torque;

    /// <summary>
    /// Captured once in Init: FixedUpdate pulls x back to this value, and Reset restores both
    /// position and scale from these fields.
    /// </summary>
    private Vector2 _initialPos;
    private Vector3 _initialScale;

    public Transform CachedTransform
    {
        get { return _cachedTransform; }
    }

    public Rigidbody2D CachedRigidbody2d
    {
        get { return _cachedRigidbody2d; }
    }

    /// <summary>
    /// World-space size taken from the renderer bounds, so it reflects the current scale and
    /// sprite.
    /// </summary>
    public Vector2 Size
    {
        get { return _cachedRenderer.bounds.size; }
    }

    public float JumpForce
    {
        get { return _jumpForce; }
        set { _jumpForce = value; }
    }

    public float Torque
    {
        get { return _torque; }
        set { _torque = value; }
    }

    /// <summary>
    /// Saved skin index, which is 0 when nothing has been stored yet; PlayerSprites uses it to
    /// index its sprite arrays.
    /// </summary>
    public static int Number
    {
        get { return Saving.GetValue(Saving.CURRENT_PLAYER); }
    }

    /// <summary>
    /// Records the editor-placed position and scale before any tween or physics step changes them.
    /// </summary>
    public override void Init()
    {
        base.Init();

        _initialPos = _cachedTransform.position;
        _initialScale = _cachedTransform.localScale;
    }

    /// <summary>
    /// Grows the player from its current scale to the recorded initial scale.
    /// </summary>
    private void Start()
    {
        ScaleTo(false);
    }

    /// <summary>
    /// Runs on every activation, so SetVisible(true) restarts the menu blink loop that deactivation
    /// stopped.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(BlinkInMenu());
    }

    /// <summary>
    /// Time.deltaTime returns the fixed step here, so a 0.02 s step gives a lerp factor of 0.2 and
    /// each step removes 20% of the horizontal drift caused by collisions; y is left to physics.
    /// </summary>
    private void FixedUpdate()
    {
        if (GameController.State == GameController.EState.Gameplay)
        {
            _cachedRigidbody2d.position = new Vector2(Mathf.Lerp(_cachedTransform.position.x, _initialPos.x, 10f * Time.deltaTime), _cachedRigidbody2d.position.y);
        }
    }

    public void OnStartGameplay()
    {
        // Must come before Jump, because Jump does nothing while the body is kinematic.
        CachedRigidbody2d.isKinematic = false;
        // Ends the self-restarting BlinkInMenu loop so it stops swapping sprites during play.
        StopAllCoroutines();
        Jump();
    }

    /// <summary>
    /// Has no effect before OnStartGameplay and after Kill, because both leave the body kinematic.
    /// </summary>
    public void Jump()
    {
        if (!_cachedRigidbody2d.isKinematic)
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Jump);
            // Clearing velocity first makes every jump reach the same height whatever the fall
            // speed was.
            _cachedRigidbody2d.velocity = Vector2.zero;
            _cachedRigidbody2d.AddForce(_jumpForce * Vector2.up);
            // Spin is reset the same way, so each jump starts from exactly _torque.
            _cachedRigidbody2d.angularVelocity = 0f;
            _cachedRigidbody2d.AddTorque(_torque);

            StartCoroutine(Blink());
        }
    }

    public void Kill()
    {
        // The renderer stays disabled until Reset, so repeated hits during one death do nothing.
        if (_cachedRenderer.enabled)
        {
            MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Death);
            _cachedRigidbody2d.isKinematic = true;
            _cachedRigidbody2d.velocity = Vector2.zero;
            _cachedRigidbody2d.angularVelocity = 0f;

            _cachedRenderer.enabled = false;
            _spriteFlicker.gameObject.SetActive(true);

            MonoSingleton<ShakeCamera>.Instance.OnPlayerKill();

            // Waits one full flicker loop before continuing the death sequence by method name.
            Invoke("OnPlayerKill", _spriteFlicker.LoopTime);
        }
    }

    /// <summary>
    /// Hides the flicker, then tells every ring in the pool about the death, free or busy.
    /// </summary>
    private void OnPlayerKill()
    {
        _spriteFlicker.gameObject.SetActive(false);

        var pool = PoolCollection.GetPool(LevelGenerator.EElementType.Ring);

        foreach (var item in pool.Elements)
        {
            item.OnPlayerKill();
        }

        Invoke("OnGameOver", _toGameOverTime);
    }

    private void OnGameOver()
    {
        // Restarts the menu eye loop before handing control to GameController.
        StartCoroutine(BlinkInMenu());
        MonoSingleton<GameController>.Instance.OnGameOver();
    }

    /// <summary>
    /// Deactivating the object also stops its coroutines; OnEnable restarts the blink loop.
    /// </summary>
    public void SetVisible(bool state)
    {
        if (this.gameObject.activeSelf != state)
        {
            this.gameObject.SetActive(state);
        }
    }

    public void SetSprite(Sprite sprite)
    {
        if (_cachedRenderer.sprite != sprite)
        {
            _cachedRenderer.sprite = sprite;
        }
    }

    /// <summary>
    /// The skin number is saved only when the sprite actually changes, so choosing the current skin
    /// again writes nothing.
    /// </summary>
    public void SetSprite(Sprite sprite, int number, bool newSkin)
    {
        if (_cachedRenderer.sprite != sprite)
        {
            _cachedRenderer.sprite = sprite;
            Saving.SetValue(Saving.CURRENT_PLAYER, number);

            if (newSkin)
            {
                StartCoroutine(BlinkInMenu());
            }
        }
    }

    /// <summary>
    /// true tweens to zero scale and false tweens back to the scale captured in Init.
    /// </summary>
    public void ScaleTo(bool zero)
    {
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", zero ? Vector3.zero : _initialScale, "time", _animSettings.time,
            "easetype", _animSettings.easeType));
    }

    /// <summary>
    /// Shows the alternate sprite for _blinkTimes.jump seconds, then restores the main sprite in
    /// its non-animated variant.
    /// </summary>
    private IEnumerator Blink()
    {
        SetSprite(MonoSingleton<PlayerSprites>.Instance.AdditionalSprites(Number));
        yield return new WaitForSeconds(_blinkTimes.jump);
        SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(Number, false));
    }

    /// <summary>
    /// Open-eyes wait, closed-eyes wait, open again, then starts a fresh copy of itself. Only
    /// StopAllCoroutines or deactivation ends the loop.
    /// </summary>
    private IEnumerator BlinkInMenu()
    {
        SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(Number, true));
        yield return new WaitForSeconds(Random.Range(_blinkTimes.openEyesMin, _blinkTimes.openEyesMax));
        SetSprite(MonoSingleton<PlayerSprites>.Instance.AdditionalSprites(Number));
        yield return new WaitForSeconds(_blinkTimes.closeEyes);
        SetSprite(MonoSingleton<PlayerSprites>.Instance.MainSprites(Number, true));
        StartCoroutine(BlinkInMenu());
    }

    public void Reset()
    {
        _cachedTransform.rotation = Quaternion.identity;
        _cachedTransform.position = _initialPos;
        // Zero scale keeps the player invisible until ScaleTo(false) grows it back.
        _cachedTransform.localScale = Vector3.zero;
        _cachedRenderer.enabled = true;
        // Drops a pending OnPlayerKill or OnGameOver, so a reset during the death sequence doesn't
        // end in a game over. isKinematic stays true until OnStartGameplay.
        CancelInvoke();
    }
}
