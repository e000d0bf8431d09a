/*
 * A window whose text object shows and hides together with the window itself.
 */
using UnityEngine;

/// Информация об игре
public class InfoMenu : Window
{
    /// Текст
    [SerializeField]
    private GameObject _text;

    protected override void SetVisible(bool state)
    {
        base.SetVisible(state);
        _text.SetActive(state);
    }
}
