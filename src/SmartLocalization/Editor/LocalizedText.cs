/*
 * Keeps a UI Text showing the entry for localizedKey and refreshes it whenever the language
 * manager reports a language change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        Text textObject;

        public string localizedKey = "INSERT_KEY_HERE";   

        void Start()
        {
            textObject = GetComponent<Text>();

            LanguageManager languageManager = LanguageManager.Instance;
            // The subscription is what makes later language switches update the text, and
            // OnDestroy removes it again.
            languageManager.OnChangeLanguage += OnChangeLanguage;

            // The handler is called once by hand so the text is correct before any language change
            // happens.
            OnChangeLanguage(languageManager);
        }

        void OnDestroy()
        {
            // The handler is only removed when a manager still exists during teardown.
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }

        void OnChangeLanguage(LanguageManager languageManager)
        {
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }
}
