/*
 * Loads scene 1 through SceneLoader as soon as the splash scene starts.
 */
using UnityEngine;

public class SplashScreenController : MonoBehaviour
{
    void Start()
    {
        SceneLoader.SLoadScene(1);
    }
}
