/*
 * Lets any key string fetch its text in the current language.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public static class StringExtensions
{
    public static string Localize(this string key)
    {
        return LanguageManager.Instance.GetTextValue(key);
    }
}
