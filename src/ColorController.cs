/*
 * Cycles the theme colour through _colors. Every COLOR_HITS_STEP ring hits, the persisted index
 * advances and all pooled elements and the logo are recoloured. Rings keep a separate index that
 * advances with the ring spawn count, so newly spawned rings can show the next colour before the
 * theme switches. Reset brings the ring index back in line with the theme.
 */
using UnityEngine;

public class ColorController : MonoSingleton<ColorController>
{
	[SerializeField] private Color[] _colors;
	[SerializeField] private SpriteRenderer _logoRenderer;

	private static int _colorNumber;
	private static int _ringColorNumber;
	private static int _hitsCount;

	private int ColorNumber
	{
		get { return _colorNumber; }
		// Every write is persisted through Saving.
		set
		{
			_colorNumber = value;
			Saving.SetValue(Saving.COLOR_NUMBER, value);
		}
	}

	public Color RingColor { get { return _colors[_ringColorNumber]; } }

	private void Start()
	{
		// The saved index goes straight into the field, bypassing the setter, so nothing is
		// written back. It must be a valid index into _colors.
		_colorNumber = Saving.GetValue(Saving.COLOR_NUMBER);
		_ringColorNumber = ColorNumber;
		SetColor(_colors[ColorNumber]);
	}

	public void OnHit()
	{
		_hitsCount++;
		if (ColorTrigger(_hitsCount, GeneratorValues.COLOR_HITS_STEP))
		{
			// With three colours, index 2 goes to 3 and then to 0. Each step is saved.
			ColorNumber++;
			ColorNumber %= _colors.Length;
			SetColor(_colors[ColorNumber]);
			// Resetting to 1 rather than 0 keeps the trigger's hit % step == 1 pattern. With step
			// 5 the first change comes on hit 6, then every 5 hits.
			_hitsCount = 1;
		}
	}

	public void OnSpawnRing()
	{
		// With step 5, ring spawns 6, 11, 16 and so on advance the ring colour.
		if (ColorTrigger(LevelGenerator.RingSpawnNumber, GeneratorValues.COLOR_HITS_STEP))
		{
			_ringColorNumber++;
			_ringColorNumber %= _colors.Length;
		}
	}

	private void SetColor(Color color)
	{
		Pool[] pools = PoolCollection.GetPools();
		foreach (Pool pool in pools)
		{
			foreach (Element element in pool.Elements)
			{
				element.SetColor(color);
			}
		}
		_logoRenderer.color = color;
	}

	/// <summary>
	/// This should trigger step + 1, 2 * step + 1, 3 * step + 1, etc.
	/// </summary>
	private bool ColorTrigger(int hit, int step)
	{
		// With step 5, hit 1 fails hit >= step and hit 6 passes.
		return hit % step == 1 && hit >= step;
	}

	public void Reset()
	{
		_ringColorNumber = ColorNumber;
		_hitsCount = 0;
	}
}
