/*
 * Editor-only debug key: holding Left Shift and pressing R resets all Steam stats through
 * SteamAntVentor.Instance.
 */
using UnityEngine;

public class SteamTestAchievement : MonoBehaviour {
    void Update() {
        if (Application.isEditor && Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.R)) {
            if (SteamAntVentor.Instance != null)
                SteamAntVentor.Instance.ResetAllStats();

        }
    }
}
