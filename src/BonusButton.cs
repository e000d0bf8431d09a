/*
 * Base for bonus buttons: a collider plus renderers that subclasses show or hide together through
 * EnableRenderers.
 */
using UnityEngine;

public class BonusButton : MonoBehaviour
{
	[SerializeField] protected Collider2D _cachedCollider;
	[SerializeField] protected Renderer[] _renderers;

	protected void EnableRenderers(bool state)
	{
		foreach (Renderer renderer in _renderers)
		{
			renderer.enabled = state;
		}
	}
}
