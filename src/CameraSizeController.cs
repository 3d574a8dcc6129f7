/*
 * Sets the orthographic camera size each frame: 11 below 1280 px screen width, 9 otherwise.
 */
using UnityEngine;

public class CameraSizeController : MonoBehaviour
{
    [SerializeField] private Camera camera;
    
    private void Update()
    {
        camera.orthographicSize = Screen.width < 1280 ? 11 : 9;
    }
}
