using UnityEngine;
using System.Collections;

/// <summary>
/// Эффект "Мерцание"
/// </summary>
public class Flicker : MonoBehaviour
{
    /// Renderer of object
    [SerializeField]
    protected SpriteRenderer _cachedRenderer;
    /// Index of main number/sprite/color etc.
    [SerializeField]
    protected int _defaultNumber;
    /// Delay between chaining sprites/numbers/colors etc.
    [SerializeField]
    protected float _delayBetweenFlicks;

    protected virtual void OnEnable()
    {
        Stop();
    }

    /// Effect of "flicker"
    public IEnumerator Flick(float delay, int count)
    {
        for (int i = 0; i < count; i++)
        {
            OnFlick(i);
            yield return new WaitForSeconds(delay);
        }

        StartCoroutine(Flick(delay, count));
    }

    protected virtual void OnFlick(int index)
    {
    }

    public virtual void Stop()
    {
        StopAllCoroutines();
    }
}
