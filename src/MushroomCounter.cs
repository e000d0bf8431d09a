/*
 * Renders the counter inherited from GUICounter in two modes: in menus as the value with a target,
 * and during gameplay as the value alone. _buffer keeps the last target so that OnMainOpen can
 * redraw the menu form after gameplay.
 */
using UnityEngine;

public class MushroomCounter : GUICounter
{
    [SerializeField]
    private string _gameplayFormat;

    private int _buffer;

    private bool _isGameplay;

    public void Increase(int add, int targetValue)
    {
        // For example, Value 3, add 2 and target 10 in menu mode format 5 and 10 with _format.
        this.Value += add;
        if (!this._isGameplay)
        {
            this._textMesh.text = string.Format(this._format, this.Value, targetValue);
        }
        else
        {
            this._textMesh.text = string.Format(this._gameplayFormat, this.Value);
        }
        // The target is saved even in gameplay mode, for the next OnMainOpen.
        this._buffer = targetValue;
    }

    public void OnStartGameplay()
    {
        this._textMesh.text = string.Format(this._gameplayFormat, this.Value);
        this._isGameplay = true;
    }

    public void OnMainOpen()
    {
        this._textMesh.text = string.Format(this._format, this.Value, this._buffer);
        this._isGameplay = false;
    }
}
