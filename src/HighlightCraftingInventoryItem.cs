/*
 * Each frame, sets the custom cursor to a highlighted texture for the selected inventory item
 * while it hovers an item it can be combined with, and clears the cursor otherwise. Textures are
 * looked up by the selected item's label, so each texture must be named after a label. The check
 * runs only outside build scenes 0 and 1 and after the intro has been shown; any exception inside
 * it clears the cursor.
 */
using AC;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HighlightCraftingInventoryItem : MonoBehaviour
{
    private Menu inventory;
    [SerializeField]
    private List<Texture2D> highlightedCursors;
    /// <summary>
    /// Keyed by texture name; when two textures share a name, the first one in the list is kept.
    /// </summary>
    private Dictionary<string, Texture2D> cursors = new Dictionary<string, Texture2D>();

    private void Awake()
    {
        inventory = PlayerMenus.GetMenuWithName("InventoryUp");
        foreach (Texture2D cursor in highlightedCursors)
        {
            if (!cursors.ContainsKey(cursor.name))
            {
                cursors.Add(cursor.name, cursor);
            }
        }
    }

    private void Update()
    {
        try
        {
            if (SceneManager.GetActiveScene().buildIndex > 1 && IntroVideoPlayerController.IntroWasShowed)
            {
                if (KickStarter.runtimeInventory != null && KickStarter.runtimeInventory.selectedItem != null && KickStarter.runtimeInventory.hoverItem != null && ShowInventoryHelper.isInventoryVisible)
                {
                    // A pair counts as combinable if either item lists the other in combineID and
                    // the action list at the matching index of combineActionList has no NONO in
                    // its name. Example: the selected item has combineID [5, 9] and the hover item
                    // has id 9, so combineActionList[1] is checked.
                    if ((KickStarter.runtimeInventory.selectedItem.combineID.Contains(KickStarter.runtimeInventory.hoverItem.id) && !KickStarter.runtimeInventory.selectedItem.combineActionList[KickStarter.runtimeInventory.selectedItem.combineID.IndexOf(KickStarter.runtimeInventory.hoverItem.id)].name.Contains("NONO")) || (KickStarter.runtimeInventory.hoverItem.combineID.Contains(KickStarter.runtimeInventory.selectedItem.id) && !KickStarter.runtimeInventory.hoverItem.combineActionList[KickStarter.runtimeInventory.hoverItem.combineID.IndexOf(KickStarter.runtimeInventory.selectedItem.id)].name.Contains("NONO")))
                    {
                        // Even for a combinable pair, Palka with either Pugovka item gets no
                        // highlight while global variable 13 is false, and Vetka with KrukNitka
                        // gets none while 35 is false, in either order.
                        if ((!GlobalVariables.GetBooleanValue(13, true) && ((KickStarter.runtimeInventory.selectedItem.label == "Palka" && (KickStarter.runtimeInventory.hoverItem.label == "PugovkaBrown" || KickStarter.runtimeInventory.hoverItem.label == "PugovkaRed")) || (KickStarter.runtimeInventory.selectedItem.label == "PugovkaBrown" && KickStarter.runtimeInventory.hoverItem.label == "Palka") || (KickStarter.runtimeInventory.selectedItem.label == "PugovkaRed" && KickStarter.runtimeInventory.hoverItem.label == "Palka"))) || (!GlobalVariables.GetBooleanValue(35, true) && ((KickStarter.runtimeInventory.selectedItem.label == "Vetka" && KickStarter.runtimeInventory.hoverItem.label == "KrukNitka") || (KickStarter.runtimeInventory.selectedItem.label == "KrukNitka" && KickStarter.runtimeInventory.hoverItem.label == "Vetka"))))
                        {
                            PlayerCursor.customCursor.texture = null;
                        }
                        else
                        {
                            // A label with no matching texture throws KeyNotFoundException, and
                            // the catch below then clears the cursor.
                            PlayerCursor.customCursor.texture = cursors[KickStarter.runtimeInventory.selectedItem.label];
                        }
                    }
                    else
                    {
                        PlayerCursor.customCursor.texture = null;
                    }
                }
                else if (KickStarter.runtimeInventory.selectedItem == null || KickStarter.runtimeInventory.hoverItem == null)
                {
                    PlayerCursor.customCursor.texture = null;
                }
            }
        }
        catch
        {
            PlayerCursor.customCursor.texture = null;
        }
    }
}
