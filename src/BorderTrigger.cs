/*
 * Kills the player whenever any collider enters this trigger.
 */
using UnityEngine;

public class BorderTrigger : MonoBehaviour
{
	private void OnTriggerEnter2D(Collider2D other)
	{
		MonoSingleton<Player>.Instance.Kill();
	}
}
