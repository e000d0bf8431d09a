using UnityEngine;

/// <summary>
/// Кнопка открывашка скинов
/// </summary>
public class PlayersButton : BlinkButton
{
    /// Строка с форматом количества открытых скинов
    [SerializeField]
    private string _format;
    /// Количество открытых скинов
    [SerializeField]
    private TextMesh _textMesh;

    /// Коллайдер кнопки на открытие окошка со скинами
    [SerializeField]
    private Transform _boxCollider;

    /// Количество открытых скинов
    private int _value;

    /// <summary>
    /// Увеличить количество открытых скинов
    /// </summary>
    public void IncreaseValue()
    {
        _value++;
        _textMesh.text = string.Format(_format, _value, MonoSingleton<GUIController>.Instance.Players.PlayersCount);
    }

    protected override void OnDown()
    {
        base.OnDown();
        //Передвинуть коллайдер для того, чтобы сцена сдвигалась вместе с кнопкой 
        _boxCollider.position = new Vector3(0.0f, 0.0f, -1.1f);
        StartCoroutine(_boxCollider.GetComponent<RepositionBilboard>().Reposition());
    }
}
