using UnityEngine;

/// <summary>
/// Lights up an active zone while the pause panel's light-up setting is on.
/// </summary>
public class ActiveZone : MonoBehaviour
{
    [SerializeField] private SpriteRenderer zoneRenderer;

    public static bool ActiveZoneEnabled
    {
        get => PlayerPrefs.GetInt("ActiveZoneEnabled", 1) == 1;
        set => PlayerPrefs.SetInt("ActiveZoneEnabled", value ? 1 : 0);
    }

    private void Update()
    {
        zoneRenderer.enabled = ActiveZoneEnabled;
    }
}
