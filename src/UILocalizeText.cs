using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Treats the text of its Text as a key and shows the translation for the system language from
/// Resources/Localization; a key with no translation stays as it is.
/// </summary>
[RequireComponent(typeof(Text))]
public class UILocalizeText : MonoBehaviour {
    [Serializable]
    public class Translation {
        public string language;
        public string key;
        public string text;
    }

    [Serializable]
    public class TranslationTable {
        public Translation[] translations;
    }

    // Read once and shared by every text.
    private static TranslationTable table;

    /// <summary>
    /// Translates the text the scene gives; texts set later by code call UpdateTranslation
    /// themselves.
    /// </summary>
    private void Start() {
        UpdateTranslation();
    }

    /// <summary>
    /// A translated text is no key, so calling this twice leaves the translation in place.
    /// </summary>
    public void UpdateTranslation() {
        if (table == null) {
            table = JsonUtility.FromJson<TranslationTable>(Resources.Load<TextAsset>("Localization").text);
        }
        Text label = GetComponent<Text>();
        // Languages are named as SystemLanguage names them, e.g. "German".
        string language = Application.systemLanguage.ToString();
        foreach (Translation translation in table.translations) {
            if (translation.language == language && translation.key == label.text) {
                label.text = translation.text;
                return;
            }
        }
    }
}
