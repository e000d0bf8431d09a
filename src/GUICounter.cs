using UnityEngine;
using SmartLocalization;

/// <summary>
/// Счётчик
/// </summary>
public class GUICounter : MonoBehaviour
{
    /// Объект с текстом счётчика
    [SerializeField]
    protected TextMesh _textMesh;
    /// Формат отображения счётчика
    [SerializeField]
    protected string _format;
    /// Ключ локализации
    [SerializeField]
    private string _localizationKey;

    /// Был ли локализирован счётчик
    private bool _isLocalized;

    /// Значение счётчика
    public int Value { get; protected set; }

    /// <summary>
    /// Увеличить значение счётчика
    /// </summary>
    public void Increase(int add)
    {
        Value += add;
        Localize();
        _textMesh.text = string.Format(_format, Value);
    }

    /// Локализировать счётчик
    private void Localize()
    {
        if (!_isLocalized)
        {
            if (_localizationKey != string.Empty)
            {
                _format = LanguageManager.Instance.GetTextValue(_localizationKey);
            }

            _isLocalized = true;
        }
    }

    /// Задать отображение счётчика
    public void SetVisible(bool state)
    {
        gameObject.SetActive(state);
    }
}
