/*
 * Base for GUI windows that toggle a close button; closing hides the window and returns to the
 * main GUI screen.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
    [SerializeField]
    private Transform _closeButton;

    protected virtual void Start()
    {
        // Puts the close button at the (x, y) of the camera's half world size.
        _closeButton.position = MonoSingleton<MainCamera>.Instance.HalfWorldSize;
    }

    public void Open()
    {
        SetVisible(true);
    }

    public void Close()
    {
        SetVisible(false);
        MonoSingleton<GUIController>.Instance.OpenMain();
    }

    private void OnCloseUp()
    {
        Close();
    }

    protected virtual void SetVisible(bool state)
    {
        _closeButton.gameObject.SetActive(state);
    }

    protected virtual void CloseWindow()
    {
    }
}
