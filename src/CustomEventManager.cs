using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Holds the shared static OnPause event.
/// </summary>
public class CustomEventManager : MonoBehaviour
{
    public static UnityEvent OnPause = new UnityEvent();
    
    private void OnDisable()
    {
        // Removes every listener, including those added by other components such as
        // AntHintsManager.
        OnPause.RemoveAllListeners();
    }
}
