/*
 * Floor piece with a top part and a bottom part. SetPartsPositions places them near the screen
 * edges, and GetTeethY gives the inner edge line that Border uses.
 */
using UnityEngine;

public class Floor : Element 
{
    /// <summary>
    /// Indexed by EPart: 0 is Top and 1 is Bottom.
    /// </summary>
    [SerializeField] private Transform[] _partsTransforms;
    [SerializeField] private float _topOffsetY;
    
	public enum EPart 
	{
		Top,
		Bottom
	}

	public void SetPartsPositions()
	{
		for (int i = 0; i < _partsTransforms.Length; i++)
		{
			_partsTransforms[i].position = CalculatePartPosition((EPart)i);
		}
	}

	private Vector3 CalculatePartPosition(EPart part)
	{
		// With a half world height of 5 and HalfSize.y of 1, the offset is 4.5. Bottom goes to
		// -4.5 and Top to 4.5 + _topOffsetY.
		float tickOffsetY = MonoSingleton<MainCamera>.Instance.HalfWorldSize.y - HalfSize.y / 2f;
		if (part == EPart.Top)
		{
			tickOffsetY = -tickOffsetY - _topOffsetY;
		}
		return new Vector3(_partsTransforms[(int)part].position.x, 0 - tickOffsetY, _partsTransforms[(int)part].position.z);
	}

	public float GetTeethY(EPart part)
	{
		// The inner edge lies half of HalfSize.y inward: below the top part, above the bottom
		// part.
		return _partsTransforms[(int)part].position.y + HalfSize.y / 2f * ((part == EPart.Top) ? -1 : 1);
	}
}
