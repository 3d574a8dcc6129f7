/*
 * Tests the InventoryUp menu and how the cursor highlights for a held item. The tests move the
 * gamepad cursor to screen points and step a frame so the hover state updates. Items are taken by
 * label from the runtime inventory's private items list and assigned as the selected item
 * directly.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;
using Xunit;

public class InventoryTests : World
{
    private static Menu Inventory => PlayerMenus.GetMenuWithName("InventoryUp");
    /// <summary>
    /// Reads the private items list by reflection. Find returns null for an unknown label.
    /// </summary>
    private static InvItem Item(string label) => ((List<InvItem>)Field(KickStarter.runtimeInventory, "items")).Find(i => i.label == label);

    /// <summary>
    /// One frame after the move lets the hover state and cursor texture update.
    /// </summary>
    private static void CursorAt(float x, float y)
    {
        KickStarter.playerInput.SetXBoxCursorPosition(new Vector2(x, y));
        Host.Frame();
    }

    [Fact]
    public void TheInventoryButtonOpensAndClosesTheMenuOverTheCursor()
    {
        Play();
        CursorAt(300, 300);
        // Opening the menu moves the cursor to (660,1000) over it, and closing returns the cursor
        // to (300,300).
        Host.Press("InventoryButton");
        Assert.False(Inventory.IsOff());
        Assert.True(Get<AudioSource>("InventoryOpenSound").isPlaying);
        Assert.Equal(new Vector2(660, 1000), KickStarter.playerInput.GetMousePosition());
        Host.Press("InventoryButton");
        Assert.True(Inventory.IsOff());
        Assert.Equal(new Vector2(300, 300), KickStarter.playerInput.GetMousePosition());

        // After 1 s the open sound has stopped. A cutscene closes the menu, and climbing blocks
        // opening it until local variable 7 is set.
        Run(1f);
        Host.Press("InventoryButton");
        Assert.False(Get<AudioSource>("InventoryOpenSound").isPlaying);
        KickStarter.stateHandler.gameState = GameState.Cutscene;
        Host.Frame();
        Assert.True(Inventory.IsOff());
        KickStarter.stateHandler.gameState = GameState.Normal;
        Host.Send("Ant", "AntClimbUp", "1");
        Host.Press("InventoryButton");
        Assert.True(Inventory.IsOff());
        KickStarter.localVariables.localVars[7].val = 1;
        Host.Press("InventoryButton");
        Assert.False(Inventory.IsOff());
        Host.Press("InventoryButton");

        // ShowInventory 3 keeps the menu open for about 3 s: still open at 2.8 s, closed by 3.1 s.
        Host.Send("Inventory", "ShowInventory", "3");
        Run(2.8f);
        Assert.False(Inventory.IsOff());
        Run(0.3f);
        Assert.True(Inventory.IsOff());
    }

    [Fact]
    public void HotspotsAndItemsHighlightTheCursorForAHeldItemThatFits()
    {
        Play();
        // Palka highlights over the chair at (600,600) but not once the chair sprite is disabled.
        // At (1320,360) it highlights only after global 11 is set, and Vetka fits there too.
        KickStarter.runtimeInventory.selectedItem = Item("Palka");
        CursorAt(600, 600);
        Assert.Equal("Palka", PlayerCursor.customCursor.texture.name);
        Get<SpriteRenderer>("Chair").enabled = false;
        Host.Frame();
        Assert.Null(PlayerCursor.customCursor.texture);
        CursorAt(1320, 360);
        Assert.Null(PlayerCursor.customCursor.texture);
        GlobalVariables.SetBooleanValue(11, true);
        Host.Frame();
        Assert.Equal("Palka", PlayerCursor.customCursor.texture.name);
        KickStarter.runtimeInventory.selectedItem = Item("Vetka");
        Host.Frame();
        Assert.Equal("Vetka", PlayerCursor.customCursor.texture.name);
        CursorAt(100, 100);
        Assert.Null(PlayerCursor.customCursor.texture);

        KickStarter.runtimeInventory.selectedItem = null;
        // In the open inventory, clicking at (900,1000) picks up Vetka. Palka over PugovkaBrown at
        // (780,1000) highlights only after global 13 is set, and a held PugovkaBrown gets no
        // highlight at (1140,1000).
        KickStarter.runtimeInventory.localItems.Add(Item("PugovkaRed"));
        Host.Press("InventoryButton");
        CursorAt(900, 1000);
        Host.Press("InteractionA");
        CursorAt(1020, 1000);
        Assert.Equal("Vetka", KickStarter.runtimeInventory.selectedItem.label);
        Assert.Equal("Vetka", PlayerCursor.customCursor.texture.name);
        KickStarter.runtimeInventory.selectedItem = Item("Palka");
        CursorAt(780, 1000);
        Assert.Equal("PugovkaBrown", KickStarter.runtimeInventory.hoverItem.label);
        Assert.Null(PlayerCursor.customCursor.texture);
        GlobalVariables.SetBooleanValue(13, true);
        Host.Frame();
        Assert.Equal("Palka", PlayerCursor.customCursor.texture.name);
        KickStarter.runtimeInventory.selectedItem = Item("PugovkaBrown");
        CursorAt(1140, 1000);
        Assert.Null(PlayerCursor.customCursor.texture);
    }
}
