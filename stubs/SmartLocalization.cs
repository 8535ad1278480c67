// Stand-in for the SmartLocalization plugin (namespace SmartLocalization): the language manager
// reads one plain "key=value" file per language code through Resources.Load<TextAsset>(code)
// (src/Resources/en, zh-CHS, zh-CHT) and tells its listeners when the language changes.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        public delegate void ChangeLanguageEventHandler(LanguageManager languageManager);

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public string defaultLanguage = "en";

        static LanguageManager instance;

        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.Load(instance.defaultLanguage);
                }
                return instance;
            }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        public void ChangeLanguage(string languageCode)
        {
            if (Load(languageCode) && OnChangeLanguage != null)
            {
                OnChangeLanguage(this);
            }
        }

        public string GetTextValue(string key)
        {
            string value;
            return texts.TryGetValue(key, out value) ? value : key;
        }

        bool Load(string languageCode)
        {
            TextAsset file = Resources.Load<TextAsset>(languageCode);
            if (file == null)
            {
                Debug.LogError("LanguageManager: no language file " + languageCode);
                return false;
            }
            texts.Clear();
            foreach (string line in file.text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
                }
            }
            return true;
        }
    }
}
