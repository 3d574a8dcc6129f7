/*
 * Keeps a UI Text translated: its starting text is stored as the lookup key, and text and font are
 * refreshed on start, on each localization change and on each re-enable.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LocalizationItem : MonoBehaviour
{
    private Text data;
    private string buffer;
    [SerializeField]
    private bool useMyriadProFont;

    private void Start()
    {
        data = GetComponent<Text>();
        buffer = data.text;
        LocalizationManager.instance.onLocalizationChanged.AddListener(delegate
        {
            LocalizationChanged();
        });
        LocalizationChanged();
    }

    private void OnEnable()
    {
        // Before Start has stored the key, buffer is empty, so nothing is refreshed.
        if (!string.IsNullOrEmpty(buffer))
        {
            LocalizationChanged();
        }
    }

    private void LocalizationChanged()
    {
        data.text = LocalizationManager.instance.GetLocalizedString(buffer);
        data.font = LocalizationManager.instance.GetFont(PausePanel.LanguageIndex, useMyriadProFont);
    }
}
