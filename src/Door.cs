/*
 * A ring's door: a trigger that kills the player until it is opened. Open slides part 0 up and the
 * others down by half the screen height and disables the collider. OnSpawn stops the tweens and
 * restores the closed layout captured in Awake.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
	[SerializeField] private Transform _cachedTransform;
	[SerializeField] private Collider2D _cachedCollider2d;
	[SerializeField] private Ring _ring;
	[SerializeField] private Transform[] _partsTransforms;
	[SerializeField] private float _tweenTime;
	[SerializeField] private iTween.EaseType _tweenEaseType;

	private Vector3[] _partsInitialPositions;

	private void Awake()
	{
		// Captures the local positions of the parts as the closed layout that each spawn restores.
		_partsInitialPositions = new Vector3[_partsTransforms.Length];

		for (int i = 0; i < _partsTransforms.Length; i++)
		{
			_partsInitialPositions[i] = _partsTransforms[i].localPosition;
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		MonoSingleton<Player>.Instance.Kill();
	}

	public void Open()
	{
		// The enabled collider doubles as the closed flag. A second Open, such as a hit followed
		// by a kill, plays no sound and starts no new tweens.
		if (_cachedCollider2d.enabled)
		{
			MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.OpenDoor);
			_cachedCollider2d.enabled = false;

			for (int i = 0; i < _partsTransforms.Length; i++)
			{
				// The target y is the current y plus half the world height (part 0) or minus it
				// (other parts). With a half height of 5, a part at 1 goes to 6.
				iTween.MoveTo(_partsTransforms[i].gameObject, iTween.Hash("y", _partsTransforms[i].position.y + (i == 0 ? 1 : -1) * MonoSingleton<MainCamera>.Instance.HalfWorldSize.y, "time", _tweenTime, "isLocal", true, "easetype", _tweenEaseType));
			}
		}
	}

	public void OnSpawn()
	{
		foreach (Transform t in _partsTransforms)
		{
			// Running tweens must stop first, or they would keep moving the parts after the reset.
			iTween.Stop(t.gameObject);
		}
		
		_cachedCollider2d.enabled = true;
		// The door is recentred at y 0 and keeps its x.
		_cachedTransform.position = new Vector3(_cachedTransform.position.x, 0);
		for (int i = 0; i < _partsTransforms.Length; i++)
		{
			_partsTransforms[i].localPosition = _partsInitialPositions[i];
		}
	}
}
