/*
 * Hit effect. It hides the ring sprites and shows an effect sprite that bobs and blinks
 * blinksCount times. Update then fades its alpha by fadeTime per second. At zero alpha the ring is
 * told, and the ring moves off screen. OnSpawn cancels all of this and restores the sprites.
 */
using UnityEngine;
using System.Collections;

public class RingEffect : MonoBehaviour
{
	[System.Serializable] private struct AnimSettings
	{
		public int blinksCount;
		public float blinkTime;
		public float shakeAmountY;
		public float shakeTime;
		public iTween.EaseType shakeEaseType;
		public float fadeTime;
	}

	[SerializeField] private Transform _cachedTransform;
	[SerializeField] private SpriteRenderer _cachedRenderer;
	[SerializeField] private SpriteRenderer[] _ringRenderers2d;
	[SerializeField] private AnimSettings _animSettings;
	[SerializeField] private Ring _ring;

	/// <summary>
	/// Set once blinking ends. Update fades only while it is true.
	/// </summary>
	private bool _fadeMode;

	private void Update()
	{
		if (_fadeMode)
		{
			Color color = _cachedRenderer.color;
			if (color.a > 0)
			{
				// fadeTime is a rate. A rate of 2 fades from alpha 1 in 0.5 seconds.
				color.a -= _animSettings.fadeTime * Time.deltaTime;
				_cachedRenderer.color = color;
			}
			else
			{
				// Clearing _fadeMode makes the completion fire only once.
				OnTweenComplete();
			}
		}
	}

	public void Tween()
	{
		EnableRenderer(true);
		EnableRingRenderers(false);
		iTween.MoveBy(_cachedRenderer.gameObject, iTween.Hash("y", _animSettings.shakeAmountY, "time", _animSettings.shakeTime, "isLocal", true, "easetype", _animSettings.shakeEaseType, "looptype", iTween.LoopType.pingPong));
		StartCoroutine(Blink(_animSettings.blinksCount, _animSettings.blinkTime));
	}
	
	private IEnumerator Blink(int numBlinks, float seconds)
	{
		// Two toggles per blink, starting from visible. Three blinks at 0.1 s each take 0.6 s.
		for (int i = 0; i < numBlinks * 2; i++)
		{
			EnableRenderer(!_cachedRenderer.enabled);
			yield return new WaitForSeconds(seconds);
		}
		EnableRenderer(true);
		OnBlinkComplete();
	}

	private void EnableRenderer(bool state)
	{
		_cachedRenderer.enabled = state;
	}

	private void EnableRingRenderers(bool state)
	{
		foreach (Renderer ringRenderer in _ringRenderers2d)
		{
			ringRenderer.enabled = state;
		}
	}

	private void OnBlinkComplete()
	{
		_fadeMode = true;
	}

	private void OnTweenComplete()
	{
		_ring.OnTweenComplete();
		_fadeMode = false;
	}

	public void OnSpawn()
	{
		// Stops leftover blinking and fading, so a recycled ring starts clean.
		StopAllCoroutines();
		iTween.Stop(gameObject);
		_fadeMode = false;
		// Restores full alpha and keeps the RGB.
		_cachedRenderer.color = new Color(_cachedRenderer.color.r, _cachedRenderer.color.g, _cachedRenderer.color.b, 1);
		// Undoes any bob offset.
		_cachedTransform.localPosition = Vector3.zero;
		EnableRenderer(false);
		EnableRingRenderers(true);
	}
}
