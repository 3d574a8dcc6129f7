using UnityEngine;

/// <summary>
/// Lights up an active zone while the pause panel's light-up setting is on.
/// </summary>
public class ActiveZone : MonoBehaviour
{
    [SerializeField] private SpriteRenderer zoneRenderer;

    private static bool? activeZoneEnabled;

    // Read from PlayerPrefs once and written through, so clearing PlayerPrefs leaves the setting as shown.
    public static bool ActiveZoneEnabled
    {
        get => activeZoneEnabled ??= PlayerPrefs.GetInt("ActiveZoneEnabled", 1) == 1;
        set
        {
            activeZoneEnabled = value;
            PlayerPrefs.SetInt("ActiveZoneEnabled", value ? 1 : 0);
        }
    }

    private void Update()
    {
        zoneRenderer.enabled = ActiveZoneEnabled;
    }
}
