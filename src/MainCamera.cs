/*
 * Sets the orthographic size from a fixed anchor height or from the screen height in pixels, then
 * caches the visible world size that other components read.
 */
using UnityEngine;

public class MainCamera : MonoSingleton<MainCamera>
{
	private enum ESizeMode 
	{
		Proportional,
		PixelPerfect
	}

	[SerializeField] private ESizeMode _sizeMode;
	[SerializeField] private int anchorHeight;
	[SerializeField] private float pixelsToUnit = 100;

	public Vector2 WorldSize { get; private set; }
	public Vector2 HalfWorldSize { get { return WorldSize / 2; } }

	public override void Init()
	{
		base.Init();

		// In Proportional mode, anchorHeight 1024 and pixelsToUnit 100 give a size of 5.12, which
		// is the half height in world units.
		Camera.main.orthographicSize = (_sizeMode == ESizeMode.Proportional ? anchorHeight : Screen.height) / 2f / pixelsToUnit;
		// Viewport (1,1) is the top-right corner. Doubling it gives the full size when the camera
		// sits at the origin.
		WorldSize = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Camera.main.nearClipPlane)) * 2;
	}
}
