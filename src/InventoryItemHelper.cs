/*
 * Keeps the InventoryUp menu open for a while: a flag turns it on every frame outside the Titles
 * scene, a sound plays after 0.3 s, and when the time is up the flag clears and the menu turns
 * off.
 */
using System.Collections;
using AC;
using UnityEngine;

public class InventoryItemHelper : MonoBehaviour
{
    private Menu inventory;
    private bool shouldShowInventory;

    private void Awake()
    {
        inventory = PlayerMenus.GetMenuWithName("InventoryUp");
    }

    private void ShowInventory(int seconds = 2)
    {
        StartCoroutine(ShowInventoryCoroutine(seconds));
    }

    private IEnumerator ShowInventoryCoroutine(float seconds = 2f)
    {
        shouldShowInventory = true;
        yield return new WaitForSeconds(0.3f);
        if(ShowInventoryHelper.instance != null)
        {
            ShowInventoryHelper.instance.PlayAudio();
        }
        // With the default 2 s this waits another 1.7 s, for 2 s in total.
        yield return new WaitForSeconds(seconds - 0.3f);
        shouldShowInventory = false;
        yield return null;
        inventory.TurnOff(true, true);
    }

    private void Update()
    {
        if (shouldShowInventory && inventory != null)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Titles")
                inventory.TurnOn(true);
        }
    }
}
