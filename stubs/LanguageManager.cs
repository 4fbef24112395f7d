// Small working replacement for SmartLocalization's LanguageManager: reads the game's language files
// (Languages/<code>.txt beside the program, key=value lines) and answers keys in the chosen language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts;
        string current;

        public static LanguageManager Instance => instance ??= new LanguageManager();

        LanguageManager() => ChangeLanguage("en");

        /// <summary>An unknown code keeps the current language; the current one is not read again.</summary>
        public void ChangeLanguage(string languageCode)
        {
            if (languageCode == current)
                return;
            string file = Path.Combine(AppContext.BaseDirectory, "Languages", languageCode + ".txt");
            if (File.Exists(file))
            {
                texts = File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
                current = languageCode;
            }
        }

        /// <summary>An unknown key gives null.</summary>
        public string GetTextValue(string key) => texts.TryGetValue(key, out string text) ? text : null;
    }
}
