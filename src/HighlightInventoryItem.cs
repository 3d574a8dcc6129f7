/*
 * Sets the custom cursor to targetCursor while the active hotspot has this object's name, the
 * selected item's label equals the texture's name, and an optional scene condition holds. Several
 * of these components can sit on one object; each gathers the others in Awake, so one that cannot
 * highlight leaves the cursor alone when a sibling can.
 */
using System.Collections;
using System.Collections.Generic;
using AC;
using UnityEngine;

public class HighlightInventoryItem : MonoBehaviour
{
    public Texture2D targetCursor;
    [SerializeField]
    private HighLightCondition conditionType;
    [SerializeField]
    private SpriteRenderer conditionObject;
    [SerializeField]
    private bool fixHotspotHighlight;
    private List<HighlightInventoryItem> highlightConditions = new List<HighlightInventoryItem>();

    private void Awake()
    {
        HighlightInventoryItem[] highlights = GetComponents<HighlightInventoryItem>();
        foreach (HighlightInventoryItem item in highlights)
        {
            if (item != this)
                highlightConditions.Add(item);
        }
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        FixHotspotHighlight();
    }

    private void FixHotspotHighlight()
    {
        if (fixHotspotHighlight)
        {
            // Adds 1 to the local z scale one second after start, for example turning (1, 1, 1)
            // into (1, 1, 2).
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z + 1f);
        }
    }

    private void Update()
    {
        // Unity's y grows upward, so this ignores the top fifth of the screen: on a 1080 px screen
        // any y over 864 returns without touching the cursor.
        if (KickStarter.playerInput.GetMousePosition().y > Screen.height - Screen.height * 0.2f)
        {
            return;
        }
        Hotspot hotspot = KickStarter.playerInteraction.GetActiveHotspot();
        // Hotspots are matched by GameObject name, so every object sharing that name responds.
        if (hotspot != null && hotspot.gameObject.name.Equals(gameObject.name))
        {
            if (CanHighlight())
            {
                PlayerCursor.customCursor.texture = targetCursor;
            }
            else
            {
                // If any sibling can highlight, it owns the cursor and this component leaves it
                // unchanged.
                foreach (HighlightInventoryItem condition in highlightConditions)
                {
                    if (condition.CanHighlight())
                        return;
                }
                PlayerCursor.customCursor.texture = null;
            }
        }
        else if (hotspot == null)
        {
            PlayerCursor.customCursor.texture = null;
        }
    }

    public bool CanHighlight()
    {
        return IsConditionDone() && KickStarter.runtimeInventory.selectedItem != null && KickStarter.runtimeInventory.selectedItem.label == targetCursor.name;
    }

    private bool IsConditionDone()
    {
        // NeedTachkaReady reads global variable 11 and ignores conditionObject.
        if (conditionType == HighLightCondition.NeedTachkaReady)
        {
            return GlobalVariables.GetBooleanValue(11, true);
        }
        if (conditionObject != null)
        {
            switch (conditionType)
            {
                case HighLightCondition.None:
                    return true;
                case HighLightCondition.NeedChair:
                    return conditionObject.enabled;
                case HighLightCondition.NeedLesenka:
                    return conditionObject.enabled;
                case HighLightCondition.RemoveBigDrop:
                    return !conditionObject.enabled;
                case HighLightCondition.FleaStopHiccups:
                    return !conditionObject.sprite.name.Contains("Flea_hiccups");
            }
        }
        // Without a conditionObject, every condition type except NeedTachkaReady counts as met.
        return true;
    }
}
