/*
 * Translates strings from a semicolon-separated text resource and picks a font per language. A
 * line's first column is the key and later columns are languages in GetLanguageIndex order, so a
 * language's column is its index plus one. Awake sets the static instance that LocalizationItem
 * uses, so it must run before those items start.
 */
using AC;
using UnityEngine;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine.Events;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance;
    [SerializeField]
    private List<Font> fonts;
    [HideInInspector]
    public UnityEvent onLocalizationChanged;
    private string localization;

    private void Awake()
    {
        instance = this;
        UpdateLocalizationData();
    }
    #region gettersetter
    /// <summary>
    /// Returns the first line whose key matches; an empty source, empty data or no match returns
    /// source unchanged. For "key;en;xx" index 1 gives "xx", and index 5 falls back to "en".
    /// </summary>
    public string GetLocalizedString(string source)
    {
        if (!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(localization))
        {
            string[] lines = localization.Split('\n');

            foreach (string line in lines)
            {
                string languageString = line.Split(';')[0];

                // A line with no columns, such as the blank one after the last, holds no translation.
                if (line.Contains(';') && CompareLocalizedStrings(languageString, source))
                {
                    // A missing column falls back to English, as an empty one does.
                    string resultString = line.Split(';').ElementAtOrDefault(PausePanel.LanguageIndex + 1);
                    return (!string.IsNullOrEmpty(resultString) ? resultString : line.Split(';')[1]);
                }
            }
        }

        return source;
    }

    public bool CompareLocalizedStrings(string s1, string s2)
    {
        // Keys are compared ignoring case and every character except ASCII letters, digits and
        // '?', so "Start Game!" matches "startgame".
        Regex rgx = new Regex("[^a-zA-Z0-9?]");
        return(rgx.Replace(s1, string.Empty).ToLower().Equals(rgx.Replace(s2, string.Empty).ToLower()));
    }
    #endregion
    private void UpdateLocalizationData()
    {
        // The whole resource text is kept and split again on every lookup.
        localization = Resources.Load<TextAsset>("localization").text;
    }

    /// <summary>
    /// Unlisted system languages map to 0, the English column.
    /// </summary>
    public static int GetLanguageIndex()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                return 0;
            case SystemLanguage.Ukrainian:
                return 1;
            case SystemLanguage.Russian:
                return 2;
            case SystemLanguage.German:
                return 3;
            case SystemLanguage.Italian:
                return 4;
            case SystemLanguage.French:
                return 5;
            case SystemLanguage.Spanish:
                return 6;
            case SystemLanguage.ChineseSimplified:
                return 7;
            case SystemLanguage.ChineseTraditional:
                return 8;
            case SystemLanguage.Japanese:
                return 9;
            case SystemLanguage.Korean:
                return 10;
            case SystemLanguage.Portuguese:
                return 11;
            case SystemLanguage.Finnish:
                return 12;
            default:
                return 0;
        }
    }

    public Font GetFont(int index, bool useMyriadProFont)
    {
        // Indexes 0-6 and 11 or above get fonts[0], or fonts[2] with useMyriadProFont; 7-10, the
        // Chinese, Japanese and Korean indexes, and negative indexes get fonts[1].
        if ((index >= 0 && index <= 6) || index >= 11)
        {
            return useMyriadProFont ? fonts[2] : fonts[0];
        }
        return fonts[1];
    }
}
