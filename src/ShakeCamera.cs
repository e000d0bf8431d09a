/*
 * Shakes the camera on a kill by chaining MoveTo through positionsY. Each step lasts totalTime
 * divided by the count, and its oncomplete calls Tween again. Four positions over 0.4 s give 0.1 s
 * per step.
 */
using UnityEngine;

public class ShakeCamera : MonoSingleton<ShakeCamera>
{
	[SerializeField] private AnimSettings _animSettings;

	[System.Serializable] private struct AnimSettings 
	{
		public float[] positionsY;
		public float totalTime;
		public iTween.EaseType easeType;
	}

	/// <summary>
	/// Index of the next target. It returns to 0 after the last step, ready for the next kill.
	/// </summary>
	private static int _tweenNumber;

	public void OnPlayerKill()
	{
		Tween();
	}

	private void Tween()
	{
		if (_tweenNumber < _animSettings.positionsY.Length)
		{
			iTween.MoveTo(gameObject, iTween.Hash("y", _animSettings.positionsY[_tweenNumber], "time", _animSettings.totalTime / _animSettings.positionsY.Length, "oncomplete", "Tween", "oncompletetarget", gameObject, "easetype", _animSettings.easeType));
			_tweenNumber++;
		}
		else
		{
			_tweenNumber = 0;
		}
	}
}
