/*
 * Shows a score line in either a plain or a record format and, for a record, blinks its renderer
 * with a repeating Invoke. SetValue stores the value and the case so that Reset can redraw the
 * text later. The format strings are replaced by localized text once, on the first SetValue.
 */
using SmartLocalization;
using UnityEngine;

public class MenuRecord : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer _cachedRenderer;
    [SerializeField]
    private TextMesh _textMesh;
    [SerializeField]
    private string _simpleFormat;
    [SerializeField]
    private string _recordFormat;
    [SerializeField]
    private string _localizationKeySimple;
    [SerializeField]
    private string _localizationKeyRecord;
    [SerializeField]
    private float _blinkRate;
    /// <summary>
    /// The last value and case passed to SetValue, replayed by Reset.
    /// </summary>
    private int _buffer;
    private bool _recordCase;
    private bool _isLocalized;

    public void SetValue(int value, bool record)
    {
        this.Localize();
        this._textMesh.text = string.Format((!record) ? this._simpleFormat : this._recordFormat, value);
        // The IsInvoking check stops a second record call from stacking another blink loop.
        if (record && !base.IsInvoking())
        {
            base.InvokeRepeating("Blink", 0f, this._blinkRate);
        }
        this._buffer = value;
        this._recordCase = record;
    }

    private void Blink()
    {
        // Called every _blinkRate seconds, so one full on/off cycle takes twice that long.
        this._cachedRenderer.enabled = !this._cachedRenderer.enabled;
    }

    public void SetVisible(bool state)
    {
        base.gameObject.SetActive(state);
    }

    private void Localize()
    {
        if (this._isLocalized)
        {
            return;
        }
        // Localized text replaces the serialized formats only when both keys are set; otherwise
        // the inspector formats stay. Either way, this runs at most once.
        if (this._localizationKeySimple != string.Empty && this._localizationKeyRecord != string.Empty)
        {
            this._simpleFormat = LanguageManager.Instance.GetTextValue(this._localizationKeySimple);
            this._recordFormat = LanguageManager.Instance.GetTextValue(this._localizationKeyRecord);
        }
        this._isLocalized = true;
    }

    public void Reset()
    {
        // After a record, the first Reset redraws the record text and keeps blinking while
        // clearing the flag. A second Reset then draws the plain text, stops blinking and leaves
        // the renderer on.
        this._textMesh.text = string.Format((!this._recordCase) ? this._simpleFormat : this._recordFormat, this._buffer);
        if (!this._recordCase)
        {
            base.CancelInvoke();
            this._cachedRenderer.enabled = true;
        }
        this._recordCase = false;
    }
}
