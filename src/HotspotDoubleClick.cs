/*
 * Treats two left clicks on this object within 0.2 s as a double click. If the hotspot is on and
 * no cutscene runs, it sets global variable 39, stops the walk to the hotspot and runs the action
 * list.
 */
using AC;
using UnityEngine;

public class HotspotDoubleClick : MonoBehaviour
{
    [SerializeField]
    private ActionList interaction;
    private Hotspot hotspot;
    private float lastClickTime;
    private float catchTime = 0.2f;

    private void Awake()
    {
        hotspot = GetComponent<Hotspot>();
    }

    private void OnMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Time.time - lastClickTime < catchTime)
            {
                if (hotspot != null && hotspot.IsOn() && KickStarter.stateHandler.gameState != GameState.Cutscene)
                {
                    Debug.LogError("Double Click: " + hotspot.gameObject.name);
                    GlobalVariables.SetBooleanValue(39, true, true);
                    if (interaction != null)
                    {
                        KickStarter.playerInteraction.StopMovingToHotspot();
                        interaction.Interact();
                    }
                }
            }
            else
                lastClickTime = Time.time;
        }
    }
}
