using UnityEngine;

/// <summary>
/// Объект в меню отладки
/// </summary>
public class DebugItem : MonoBehaviour
{
    /// Ключ для сохранения занчения в PlayerPrefs
    private const string SAVE_KEY = "Debug_";

    /// Пункт меню отладки
    [SerializeField]
    private DebugMenu.EItem _item;
    /// Меню отладки
    [SerializeField]
    private DebugMenu _debugMenu;
    /// Текст с настраиваемым значением
    [SerializeField]
    private TextMesh _textMesh;
    /// Шаг значения
    [SerializeField]
    private float _stepValue;

    /// Формат настраиваемого значения
    private string _format;
    /// Ключ для сохранения
    private string _saveKey;

    /// Текущее значение
    public float Value { get; private set; }
    /// Значение по умолчанию
    public float DefaultValue { get; set; }

    /// <summary>
    /// Настроить пункт
    /// </summary>
    public void Fill()
    {
        _format = name + ": {0}";
        _saveKey = SAVE_KEY + name;

        //Если есть сохранённое значение
        if (PlayerPrefs.HasKey(_saveKey))
        {
            Value = PlayerPrefs.GetFloat(_saveKey);
            SetValue(Value);
        }
        //Если сохранённого значения нет
        else
        {
            Value = DefaultValue;
            SetValue(DefaultValue);
        }
    }

    /// При нажатии на "вычитание"
    private void OnMinus()
    {
        Value -= _stepValue;
        SetValue(Value);
    }

    /// При нажатии на "сложение"
    private void OnPlus()
    {
        Value += _stepValue;
        SetValue(Value);
    }

    /// <summary>
    /// Установить настраиваемое значение
    /// </summary>
    private void SetValue(float value)
    {
        _debugMenu.SetValue(_item, value);
        _textMesh.text = string.Format(_format, value);

        PlayerPrefs.SetFloat(_saveKey, value);
    }
}
