/*
 * Stops this object's Sound every frame while the player is moving along a path.
 */
using UnityEngine;
using AC;

public class StopSoundWhileAntWalking : MonoBehaviour {
    private Sound sound;

    private void Awake() {
        sound = GetComponent<Sound>();
    }

    void Update() {
        if(sound != null && KickStarter.player.IsMovingAlongPath()) {
            sound.Stop();

        }
    }
}
