/*
 * Base for sprite buttons. A press calls a configured method, by name, on a target object.
 * Subclasses can override OnDown and OnUp.
 */
using UnityEngine;

public class BasicButton : MonoBehaviour
{
	[SerializeField] protected Transform _cachedTransform;
	[SerializeField] protected SpriteRenderer _cachedRenderer;
	[SerializeField] private GameObject _target;
	[SerializeField] private string _methodName;
	
	protected virtual void OnDown()
	{
		ProcessMessage();
	}
	
	protected virtual void OnUp()
	{
	}

	protected void ProcessMessage()
	{
		// Both the target and the method name must be set. Otherwise a warning is logged and
		// nothing is sent.
		if (!_target || string.IsNullOrEmpty(_methodName))
		{
			Debug.LogWarning("Not set target or method name!");
			return;
		}

		// SendMessage resolves the method by name on the target's components.
		_target.SendMessage(_methodName);
	}

	public void SetVisible(bool state)
	{
		gameObject.SetActive(state);
	}
}
