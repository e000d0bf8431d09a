/*
 * Base for pooled scrolling level pieces. Each physics step sets the velocity from
 * GameController's state. Once the piece has fully left past the left edge, Update asks
 * LevelGenerator to spawn its type and calls OnSpawn. Subclasses override the velocity, colour,
 * spawn and kill hooks.
 */
using UnityEngine;

public class Element : MonoBehaviour
{
	[SerializeField] private Transform _cachedTransform;
	[SerializeField] protected Rigidbody2D _cachedRigidbody2d;
	[SerializeField] private SpriteRenderer _cachedRenderer;
	[SerializeField] protected SpriteRenderer[] _renderers;
	[SerializeField] private LevelGenerator.EElementType _type;
	[SerializeField] private bool _isPaired;

	public Transform CachedTransform { get { return _cachedTransform; } }
	/// <summary>
	/// Busy until x falls below the left edge minus the piece's own half width. A half screen of
	/// 4.5 and a half width of 1 give a threshold of -5.5.
	/// </summary>
	public bool IsBusy { get { return _cachedTransform.position.x >= -MonoSingleton<MainCamera>.Instance.HalfWorldSize.x - HalfSize.x; } }
	public Vector2 HalfSize { get; protected set; }
	public Vector2 Size { get { return HalfSize * 2; } }

	protected virtual void Awake()
	{
		// Paired pieces double their half height. Bounds height 2 gives a half height of 1, raised
		// to 2.
		HalfSize = _cachedRenderer.bounds.size / 2;
		if (_isPaired)
		{
			HalfSize += Vector2.up * HalfSize.y;
		}
	}

	private void FixedUpdate()
	{
		SetVelocity();
	}

	private void Update()
	{
		if (!IsBusy)
		{
			LevelGenerator.SpawnElement(_type);
			OnSpawn();
		}
	}

	protected virtual void SetVelocity()
	{
		if (GameController.State == GameController.EState.Gameplay)
		{
			// Velocity is only rewritten when it differs from the gameplay velocity.
			if (_cachedRigidbody2d.velocity.x != GameController.GameplayVelocity)
			{
				_cachedRigidbody2d.velocity = Vector3.right * GameController.GameplayVelocity;
			}
		}
		else
		{
			// Any state other than Gameplay stops the piece.
			_cachedRigidbody2d.velocity = Vector2.zero;
		}
	}

	public virtual void SetColor(Color color)
	{
		foreach (SpriteRenderer spriteRenderer in _renderers)
		{
			spriteRenderer.color = color;
		}
	}

	public virtual void OnSpawn()
	{

	}

	public virtual void OnPlayerKill()
	{
		
	}
}
