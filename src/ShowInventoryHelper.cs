/*
 * Opens and closes the AC menu named InventoryUp with the inventory button and tracks its
 * visibility in a static flag. Opening saves the cursor position and moves the cursor to the
 * inventory box; closing by button puts it back. A cutscene with no item selected, or climbing in
 * certain scenes, forces the menu closed. The open sound plays only in build indices 2 to 8 and
 * only once, until SetAudioPlayState clears the flag.
 */
using AC;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShowInventoryHelper : MonoBehaviour
{
    private Menu inventory;
    private bool audioPlayed = false;
    [SerializeField]
    private AudioSource audioSource;

    public static ShowInventoryHelper instance;
    public static bool isInventoryVisible;
    [SerializeField, Range(0.1f,0.9f)]
    private float inventoryFadingTime = 0.4f;
    private Vector2 cachedCursorPosition;

    void Start()
    {
        instance = this;
        inventory = PlayerMenus.GetMenuWithName("InventoryUp");
        inventory.TurnOff(true, true);
    }

    void Update()
    {
        bool inventoryButtonPressed = Input.GetButtonDown("InventoryButton");
        if (inventory != null && !isInventoryVisible && inventoryButtonPressed && KickStarter.stateHandler.gameState != GameState.Cutscene && !ShouldBlockInventory())
        {
            inventory.TurnOn(true);
            isInventoryVisible = true;

            if (inventory.CanPlaySoundOnOpen(inventoryFadingTime) && KickStarter.runtimeInventory.localItems.Count > 0)
            {
                PlayAudio();
            }

            cachedCursorPosition = KickStarter.playerInput.GetMousePosition();

            if (inventoryButtonPressed)
            {
                Vector2 inventoryBoxCentre = inventory.GetSlotCentre(inventory.GetElementWithName("InventoryBox"), 0);
                // Flips y against Screen.height; for example, a box centre at y 100 on a
                // 1080-pixel-high screen puts the cursor at 980.
                KickStarter.playerInput.SetXBoxCursorPosition(new Vector2(inventoryBoxCentre.x, Screen.height - inventoryBoxCentre.y));
            }
            return;
        }
        // && binds tighter than ||, so this closes the menu when the button is pressed while it is
        // open, during a cutscene with no selected item, or whenever ShouldBlockInventory holds.
        if (isInventoryVisible && inventoryButtonPressed || (KickStarter.runtimeInventory.selectedItem == null && KickStarter.stateHandler.gameState == GameState.Cutscene || ShouldBlockInventory()))
        {
            inventory.TurnOff(true, true);
            isInventoryVisible = false;
            if (inventoryButtonPressed)
            {
                KickStarter.playerInput.SetXBoxCursorPosition(cachedCursorPosition);
            }
            return;
        }
    }

    public void PlayAudio()
    {
        if (SceneManager.GetActiveScene().buildIndex > 1 && SceneManager.GetActiveScene().buildIndex < 9 && !audioPlayed)
        {
            audioPlayed = true;
            audioSource.Play();
        }
    }

    public void SetAudioPlayState(bool state)
    {
        audioPlayed = state;
    }

    private bool ShouldBlockInventory()
    {
        // Blocks the inventory whenever the player is climbing in 4_LOCATION, and in 1_LOCATION
        // only while local variable 7 is 0.
        return (SceneManager.GetActiveScene().name == "1_LOCATION" && PlayerClimbingAnimation.IsClimbing() && KickStarter.localVariables.localVars[7].val == 0 || (SceneManager.GetActiveScene().name == "4_LOCATION" && PlayerClimbingAnimation.IsClimbing()));
    }
}
