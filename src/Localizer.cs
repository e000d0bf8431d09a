/*
 * On start, sets a TextMesh's text from the localization key and then removes this component;
 * SetSystemLanguage switches to the device language when it is supported.
 */
using UnityEngine;
using SmartLocalization;

public class Localizer : MonoBehaviour
{
    [SerializeField]
    private string KEY;

    private void Start()
    {
        TextMesh component = base.GetComponent<TextMesh>();
        if (component != null)
        {
            component.text = LanguageManager.Instance.GetTextValue(KEY);
        }
        Destroy(this);
    }

    public static void SetSystemLanguage()
    {
        SmartCultureInfo supportedSystemLanguage = LanguageManager.Instance.GetSupportedSystemLanguage();
        if (supportedSystemLanguage != null)
        {
            LanguageManager.Instance.ChangeLanguage(supportedSystemLanguage);
        }
    }
}
