// Stand-in for the SmartLocalization library (a small replacement written from the game's calls):
// texts come from the game's language files, Languages/Language.<code>.txt beside the program, one
// KEY=text a line. English is the default.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;
        public SmartCultureInfo(string languageCode) { this.languageCode = languageCode; }
    }

    public class LanguageManager
    {
        static LanguageManager _instance;
        Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LanguageManager();
                    _instance.ChangeLanguage(new SmartCultureInfo("en"));
                }
                return _instance;
            }
        }

        static string FileOf(string code) => Path.Combine(System.AppContext.BaseDirectory, "Languages", "Language." + code + ".txt");

        public string GetTextValue(string key) => _texts.TryGetValue(key, out string text) ? text : null;

        /// <summary>The system's UI language where the game has a file for it, else null.</summary>
        public SmartCultureInfo GetSupportedSystemLanguage()
        {
            string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return File.Exists(FileOf(code)) ? new SmartCultureInfo(code) : null;
        }

        public void ChangeLanguage(SmartCultureInfo culture)
        {
            _texts.Clear();
            foreach (string line in File.ReadAllLines(FileOf(culture.languageCode)))
            {
                int split = line.IndexOf('=');
                if (split > 0) _texts[line.Substring(0, split)] = line.Substring(split + 1).Replace("\\n", "\n");
            }
        }
    }
}
