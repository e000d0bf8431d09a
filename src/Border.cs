/*
 * Lays out the kill borders once, then removes itself. The left wall sits just past the left
 * screen edge, shifted further by the static OffsetX, and spans the screen height. The top and
 * bottom bars sit just outside the teeth lines of the first pooled Floor and span three screen
 * widths. Because it reads the floor parts' current positions, it needs the Floor pool filled and
 * the parts placed.
 */
using UnityEngine;

public class Border : MonoBehaviour
{
	[SerializeField] private Transform _leftTransform;
	[SerializeField] private Transform _topTransform;
	[SerializeField] private Transform _bottomTransform;

	public static float OffsetX { get; set; }

	private void Start()
	{
		if (_leftTransform != null)
		{
			// The centre goes at half the screen width plus half the wall's own width, so its
			// inner edge meets the screen edge. Half width 4.5 and scale x 1 give x = -5.
			_leftTransform.localPosition = Vector2.left * (MonoSingleton<MainCamera>.Instance.HalfWorldSize.x + _leftTransform.localScale.x / 2f);
			_leftTransform.localPosition += Vector3.left * OffsetX;
			_leftTransform.localScale = new Vector2(_leftTransform.localScale.x, MonoSingleton<MainCamera>.Instance.WorldSize.y);
		}

		// This takes element 0, so the Floor pool must not be empty.
		Floor floor = (Floor)PoolCollection.GetPool(LevelGenerator.EElementType.Floor).Elements[0];
		// The bottom bar's upper edge aligns with the bottom teeth line, and the top bar's lower
		// edge with the top teeth line.
		_bottomTransform.localPosition = new Vector2(_bottomTransform.localPosition.x, floor.GetTeethY(Floor.EPart.Bottom) - _bottomTransform.localScale.y / 2f);
		_topTransform.localPosition = new Vector2(_topTransform.localPosition.x, floor.GetTeethY(Floor.EPart.Top) + _topTransform.localScale.y / 2f);
		_bottomTransform.localScale = new Vector2(MonoSingleton<MainCamera>.Instance.WorldSize.x * 3f, _bottomTransform.localScale.y);
		_topTransform.localScale = _bottomTransform.localScale;

		Destroy(this);
	}
}
