/*
 * Collectible attached to a ring. On each ring spawn it is hidden unless LevelGenerator reports a
 * mushroom case. In that case it is placed between this ring and the previous pooled ring with a
 * random tilt. A bobbing tween starts in Awake. Touching it plays a sound, hides it and raises the
 * mushroom and score counters.
 */
using UnityEngine;

public class Mushroom : MonoBehaviour
{
	[SerializeField] private Transform _cachedTansform;
	[SerializeField] private Ring _ring;
	[SerializeField] private AnimSettings _animSettings;

	[System.Serializable] private struct AnimSettings
	{
		public float minAngle;
		public float maxAngle;
		public float shakeLength;
		public float shakeTime;
		public iTween.EaseType shakeEaseType;
	}
	
	private void Awake()
	{
		// This is a ping-pong loop on local y, started once and left running.
		iTween.MoveBy(gameObject, iTween.Hash("y", _animSettings.shakeLength, "time", _animSettings.shakeTime, "isLocal", true, "easetype", _animSettings.shakeEaseType, "looptype", iTween.LoopType.pingPong));
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		MonoSingleton<SoundController>.Instance.Play(SoundController.ESound.Mushroom);
		// Deactivating it stops further pickups until the next spawn.
		gameObject.SetActive(false);
		MonoSingleton<GUIController>.Instance.IncreaseValue(GUIController.EGUI.Mushroom);
		MonoSingleton<GUIController>.Instance.IncreaseValue(GUIController.EGUI.Score);
	}
	
	private Ring PreviousRing()
	{
		System.Collections.Generic.List<Element> rings = PoolCollection.GetPool(LevelGenerator.EElementType.Ring).Elements;
		// The previous ring is found in pool order, with wraparound. Index 0 of 4 gives (0 - 1 +
		// 4) % 4 = 3.
		int index = (rings.IndexOf(_ring) - 1 + rings.Count) % rings.Count;
		return (Ring)rings[index];
	}

	private Vector2 GeneratePosition()
	{
		Vector2 position = _ring.CachedTransform.position;
		if (MonoSingleton<LevelGenerator>.Instance.IsMushroomCase)
		{
			Ring previousRing = PreviousRing();
			// x moves back from this ring toward the previous one by MUSHROOM_COEF_X of the gap.
			// Ring at 10, previous at 4 and coef 0.5 give 7.
			position.x = _ring.CachedTransform.position.x - (_ring.CachedTransform.position.x - previousRing.CachedTransform.position.x) * GeneratorValues.MUSHROOM_COEF_X;
			// If the previous ring sits below centre, y is picked between it and this ring, with
			// the offsets added. Otherwise the range is mirrored, with the offsets subtracted.
			if (previousRing.CachedTransform.position.y < 0)
			{
				position.y = Random.Range(previousRing.CachedTransform.position.y + GeneratorValues.MUSHROOM_DIST_FROM_PREV_RING_Y, _ring.CachedTransform.position.y + GeneratorValues.MUSHROOM_DIST_FROM_NEXT_RING_Y);
			}
			else
			{
				position.y = Random.Range(_ring.CachedTransform.position.y - GeneratorValues.MUSHROOM_DIST_FROM_NEXT_RING_Y, previousRing.CachedTransform.position.y - GeneratorValues.MUSHROOM_DIST_FROM_PREV_RING_Y);
			}
		}
		// In the non-mushroom case it stays at the ring position, but OnSpawn deactivates it.
		return position;
	}

	private Quaternion GenerateRotation()
	{
		Quaternion rotation = Quaternion.identity;
		if (MonoSingleton<LevelGenerator>.Instance.IsMushroomCase)
		{
			rotation = Quaternion.Euler(Vector3.forward * Random.Range(_animSettings.minAngle, _animSettings.maxAngle));
		}
		return rotation;
	}

	public void OnSpawn()
	{
		// Rotation and position are set before visibility is decided.
		_cachedTansform.rotation = GenerateRotation();
		_cachedTansform.position = GeneratePosition();
		gameObject.SetActive(MonoSingleton<LevelGenerator>.Instance.IsMushroomCase);
	}
}
