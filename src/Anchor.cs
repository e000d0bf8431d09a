/*
 * Places five assigned transforms at the corners and top centre of the visible world area using
 * MainCamera's half size, then removes this component, since the job is done once.
 */
using UnityEngine;

public class Anchor : MonoBehaviour
{
	private enum EType 
	{
		TopLeft,
		BottomLeft,
		TopRight,
		BottomRight,
		TopCenter
	}

	[SerializeField] private Transform[] _anchors;

	private void Start()
	{
		Vector2 halfWorldSize = MonoSingleton<MainCamera>.Instance.HalfWorldSize;
		// _anchors must hold at least five entries, in EType order. For example, a half size of
		// (4.5, 8) puts TopLeft at (-4.5, 8).
		_anchors[(int)EType.TopLeft].position = new Vector2(-halfWorldSize.x, halfWorldSize.y);
		_anchors[(int)EType.BottomLeft].position = -halfWorldSize;
		_anchors[(int)EType.TopRight].position = halfWorldSize;
		_anchors[(int)EType.BottomRight].position = new Vector2(halfWorldSize.x, -halfWorldSize.y);
		_anchors[(int)EType.TopCenter].position = new Vector2(0, halfWorldSize.y);

		Destroy(this);
	}
}
