/*
 * Stretches the background to the camera's full world size and forwards presses to
 * GameController.OnTap. OnUp does nothing.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
	private void Awake()
	{
		Vector3 worldSize = MonoSingleton<MainCamera>.Instance.WorldSize;
		transform.localScale = new Vector3(worldSize.x, worldSize.y, 1);
	}

	private void OnDown()
	{
		MonoSingleton<GameController>.Instance.OnTap();
	}

	private void OnUp()
	{

	}
}
