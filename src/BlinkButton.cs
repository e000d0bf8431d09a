using UnityEngine;
using System.Collections;

/// <summary>
/// Кнопка с эффектом мигания
/// </summary>
public class BlinkButton : BasicButton
{
    public const float BLINK_TIME = 0.1f;

    /// При "нажатии" кнопки - начать анимацию (если требуется)
    protected override void OnDown()
    {
        StartCoroutine(Blink());
    }

    /// При "отпускании" кнопки - сделать действие и начать анимацию (если требуется)
    protected override void OnUp()
    {
        StartCoroutine(Blink());
    }

    /// Мигание объекта
    private IEnumerator Blink()
    {
        _cachedRenderer.enabled = false;

        yield return new WaitForSeconds(BLINK_TIME);
        _cachedRenderer.enabled = true;

        OnBlinkComplete();
    }

    /// При завершении мигания - обработать действие
    private void OnBlinkComplete()
    {
        ProcessMessage();
    }
}
