/*
 * Decoration piece that moves at its own speed and is tinted with a fixed alpha. It moves either
 * always or only during gameplay.
 */
using UnityEngine;

public class Environment : Element 
{
    [SerializeField] private float _velocityX;
    [SerializeField] private float _alpha;
	[SerializeField] private bool _alwaysMoving;

	private void Start()
	{
		// Always-moving pieces get their velocity once here. The SetVelocity override then leaves
		// them alone, so state changes never stop them.
		if (_alwaysMoving)
		{
			UpdateVelocity(_velocityX);
		}
	}

	protected override void SetVelocity()
	{
		if (!_alwaysMoving)
		{
			if (GameController.State == GameController.EState.Gameplay)
			{
				UpdateVelocity(_velocityX);
			}
			else
			{
				_cachedRigidbody2d.velocity = Vector2.zero;
			}
		}
	}

	public override void SetColor(Color color)
	{
		// Color is a struct, so forcing alpha here leaves the caller's colour unchanged.
		color.a = _alpha;
		base.SetColor(color);
	}

	private void UpdateVelocity(float velX)
	{
		if (_cachedRigidbody2d.velocity.x != velX)
		{
			_cachedRigidbody2d.velocity = Vector2.right * velX;
		}
	}
}
