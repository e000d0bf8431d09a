/*
 * One of a ring's two trigger halves. It records entering and leaving while the player moves in
 * its hit direction. Entering after the other half has recorded an exit reports the pass to the
 * ring. A tap while gameplay is suspended, after the player entered the Top half, sets AutoJump.
 */
using UnityEngine;

public class RingTrigger : MonoBehaviour
{
	public enum EType 
	{
		Top,
		Bottom
	}

	[SerializeField] private Ring _ring;
	[SerializeField] private EType _type;
	[SerializeField] private RingTrigger _anotherTrigger;

	private bool WasTriggeredEnter { get; set; }
	public bool WasTriggeredExit { get; private set; }
	/// <summary>
	/// Mathf.Sign gives 1 for zero. Top counts falling, and Bottom counts rising or zero vertical
	/// velocity.
	/// </summary>
	private bool Hit { get { return Mathf.Sign(MonoSingleton<Player>.Instance.CachedRigidbody2d.velocity.y) != (_type == EType.Top ? 1 : -1); } }

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (Hit)
		{
			WasTriggeredEnter = true;
		}
		// The pass is reported even when this entry's own Hit is false.
		if (_anotherTrigger.WasTriggeredExit)
		{
			_ring.Hit(_type);
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (Hit)
		{
			WasTriggeredExit = true;
		}
	}

	public void OnSpawn()
	{
		// Flags are cleared for each spawn.
		WasTriggeredEnter = false;
		WasTriggeredExit = false;
	}

	public void OnTap()
	{
		if (GameController.State == GameController.EState.SuspendedGameplay && _type == EType.Top && WasTriggeredEnter)
		{
			GameController.AutoJump = true;
		}
	}
}
