/*
 * Ring obstacle piece. A pass through its two RingTrigger halves calls Hit, which works once per
 * spawn. Hit scores, opens the door, disables the colliders, plays the effect and notifies
 * GameController and ColorController. Bumping a collider before that plays a bounce and suspends
 * gameplay. OnSpawn resets every sub-part and applies ColorController.RingColor. On a player kill
 * the ring shrinks and its door opens.
 */
using UnityEngine;

public class Ring : Element
{
	/// <summary>
	/// A Bottom-type trigger awards RING_VALUE_TOP (2). A Top-type trigger awards RING_VALUE_BOTTOM
	/// (3).
	/// </summary>
	private const int RING_VALUE_TOP = 2;
	private const int RING_VALUE_BOTTOM = 3;
	[SerializeField] private Collider2D[] _colliders2d;
	[SerializeField] private RingEffect _ringEffect;
	[SerializeField] private RingTrigger[] _triggers;
	[SerializeField] private Transform[] _scaleTransforms;
	[SerializeField] private Door _door;
	[SerializeField] private Mushroom _mushroom;
	[SerializeField] private AnimSettings _animSettings;

	[System.Serializable] private struct AnimSettings 
	{
		public float time;
		public iTween.EaseType easeType;
	}

	private enum EState
	{
		Simple,
		Animate
	}

	/// <summary>
	/// Simple until the first Hit. Animate blocks further hits and bounces until OnSpawn.
	/// </summary>
	private EState _state;

	private void OnCollisionEnter2D()
	{
		if (_state == EState.Simple)
		{
			MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Bounce);
			MonoSingleton<GameController>.Instance.SuspendGameplay(true);
		}
	}

	public void Hit(RingTrigger.EType trigger)
	{
		if (_state == EState.Simple)
		{
			_state = EState.Animate;
			// TopHit always plays. BottomHit is added for a Top trigger.
			MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.TopHit);
			if (trigger == RingTrigger.EType.Top)
			{
				MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.BottomHit);
			}
			MonoSingleton<SoundController>.Instance.OnHit();
			Player player = MonoSingleton<Player>.Instance;
			// Keeps only the player's vertical velocity.
			player.CachedRigidbody2d.velocity = new Vector3(0, player.CachedRigidbody2d.velocity.y);
			_ringEffect.Tween();
			_door.Open();
			EnableColliders(false);
			MonoSingleton<GUIController>.Instance.IncreaseValue(GUIController.EGUI.Score, trigger == RingTrigger.EType.Bottom ? RING_VALUE_TOP : RING_VALUE_BOTTOM);
			GameController.OnHit();
			// Lifts the suspension that an earlier bounce may have set.
			MonoSingleton<GameController>.Instance.SuspendGameplay(false);
			MonoSingleton<ColorController>.Instance.OnHit();
		}
	}

	private void MoveOutOfScreen()
	{
		// Shifts the ring left by one world width. A ring at x 0 with a half width under 4.5 lands
		// at -9, past the recycle threshold.
		CachedTransform.position += Vector3.left * MonoSingleton<MainCamera>.Instance.WorldSize.x;
	}

	private void EnableColliders(bool state)
	{
		foreach (Collider2D collider2d in _colliders2d)
		{
			collider2d.enabled = state;
		}
	}

	private void SetScale(Vector3 scale)
	{
		foreach (Transform t in _scaleTransforms)
		{
			t.localScale = scale;
		}
	}

	private void SetPartColor()
	{
		// Only the first three renderers take the ring colour, so _renderers needs at least three.
		// The others keep the theme colour.
		const int colorPartsCount = 3;
		for (int i = 0; i < colorPartsCount; i++)
		{
			_renderers[i].color = MonoSingleton<ColorController>.Instance.RingColor;
		}
	}

	public override void OnSpawn()
	{
		base.OnSpawn();
		iTween.Stop(gameObject);
		SetScale(Vector3.one);

		foreach (RingTrigger trigger in _triggers)
		{
			trigger.OnSpawn();
		}

		_door.OnSpawn();
		_mushroom.OnSpawn();
		_ringEffect.OnSpawn();
		EnableColliders(true);
		// The spawn number must rise before OnSpawnRing reads it.
		LevelGenerator.RingSpawnNumber++;
		MonoSingleton<ColorController>.Instance.OnSpawnRing();
		// Runs after OnSpawnRing, so the freshly advanced ring colour is the one applied.
		SetPartColor();
		_state = EState.Simple;
	}

	public void OnTap()
	{
		foreach (RingTrigger trigger in _triggers)
		{
			trigger.OnTap();
		}
	}

	public override void OnPlayerKill()
	{
		// Tweens a value from 1 to 0, and OnValueTo applies it as scale each update.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", _animSettings.time, "isLocal", true, "onupdate", "OnValueTo", "onupdatetarget", gameObject, "easetype", _animSettings.easeType));
		_door.Open();

	}

	private void OnValueTo(float value)
	{
		SetScale(Vector3.one * value);
	}
	
	/// <summary>
	/// Called by RingEffect once its fade ends.
	/// </summary>
	public void OnTweenComplete()
	{
		MoveOutOfScreen();
	}
}
