// Replacement for the adventure-game toolkit's inventory, menus, cursor and input parts.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using UnityEngine;

namespace AC
{
    public class InvItem
    {
        public int id;
        public string label;
        public bool carryOnStart;
        public List<int> combineID = new List<int>();
        // An action list for each combination, at the same index as its item in combineID.
        public List<ActionListAsset> combineActionList = new List<ActionListAsset>();
    }

    public class RuntimeInventory
    {
        private readonly List<InvItem> items;
        public List<InvItem> localItems = new List<InvItem>();
        public InvItem selectedItem;
        public InvItem hoverItem;

        internal RuntimeInventory(List<InvItem> items)
        {
            this.items = items;
            OnStart();
        }

        // Back to the items carried at the start.
        public void OnStart() => Load(items.Where(i => i.carryOnStart).Select(i => i.id));

        internal void Load(IEnumerable<int> ids)
        {
            localItems = ids.Select(id => items.First(i => i.id == id)).ToList();
            selectedItem = null;
        }
    }

    // A row of slots; positions in screen pixels from the top.
    public class MenuElement
    {
        public string title;
        public int slots;
        public float x, y, step, size;
    }

    public class Menu
    {
        public string title;
        public List<MenuElement> elements = new List<MenuElement>();
        private bool isOn;
        private float openedAt;

        public bool IsOff() => !isOn;

        public void TurnOn(bool doFade = true)
        {
            if (!isOn) openedAt = Time.time;
            isOn = true;
        }

        public void TurnOff(bool doFade = true, bool doSkipCheck = false) => isOn = false;

        // True while the menu is still opening, within the fading time since it turned on.
        public bool CanPlaySoundOnOpen(float fadingTime) => isOn && Time.time - openedAt < fadingTime;

        public MenuElement GetElementWithName(string name) => elements.FirstOrDefault(e => e.title == name);

        public Vector2 GetSlotCentre(MenuElement element, int slot) => new Vector2(element.x + slot * element.step, element.y);

        // The first element's slot under a screen point (y from the bottom), or -1.
        internal int SlotAt(Vector2 point)
        {
            MenuElement box = elements[0];
            for (int slot = 0; slot < box.slots; slot++)
            {
                Vector2 centre = GetSlotCentre(box, slot);
                if (Mathf.Abs(point.x - centre.x) <= box.size / 2 && Mathf.Abs(Screen.height - point.y - centre.y) <= box.size / 2) return slot;
            }
            return -1;
        }

        internal void Draw(List<InvItem> items)
        {
            MenuElement box = elements[0];
            for (int slot = 0; slot < box.slots && slot < items.Count; slot++)
            {
                Vector2 centre = GetSlotCentre(box, slot);
                GUI.Label(new Rect(centre.x - box.size / 2, centre.y - box.size / 2, box.size, box.size), title + " " + items[slot].label, null);
            }
        }
    }

    public static class PlayerMenus
    {
        public static Menu GetMenuWithName(string menuName) => KickStarter.Runtime.data.menus.FirstOrDefault(m => m.title == menuName);
    }

    public class CursorIcon
    {
        public string label;
        // A share of the screen's width.
        public float size = 0.033f;
        [JsonIgnore] public Texture2D texture;
    }

    public class CursorManager
    {
        public List<CursorIcon> cursorIcons;
        public CursorIcon walkIcon, pointerIcon, waitIcon;
        public bool allowWalkCursor = true;
        public CursorRendering cursorRendering;
    }

    public static class PlayerCursor
    {
        // Its texture, when set, takes the place of the drawn cursor's icon.
        public static CursorIcon customCursor => KickStarter.Runtime.customCursor;
    }

    public class PlayerInput
    {
        public float cursorMoveSpeed = 4f;
        private Vector2 xboxCursor = new Vector2(Screen.width / 2f, Screen.height / 2f);

        public Vector2 GetMousePosition() => KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController ? xboxCursor : (Vector2)Input.mousePosition;

        public void SetXBoxCursorPosition(Vector2 newPosition) => xboxCursor = newPosition;

        // With a controller the cursor axes move the toolkit's cursor, kept on the screen.
        internal void MoveXBoxCursor()
        {
            if (KickStarter.settingsManager.inputMethod != InputMethod.KeyboardOrController) return;
            Vector2 moved = xboxCursor + new Vector2(Input.GetAxis("CursorHorizontal") * cursorMoveSpeed / Screen.width * 5000, Input.GetAxis("CursorVertical") * cursorMoveSpeed / Screen.height * 5000);
            xboxCursor = new Vector2(Mathf.Clamp(moved.x, 0, Screen.width), Mathf.Clamp(moved.y, 0, Screen.height));
        }
    }

    public class PlayerInteraction
    {
        private Hotspot movingTo;

        // The hotspot whose collider lies under the cursor, while the toolkit is on.
        public Hotspot GetActiveHotspot()
        {
            if (KickStarter.Runtime.isOff || Camera.main == null) return null;
            Vector2 point = Camera.main.ScreenToWorldPoint(KickStarter.playerInput.GetMousePosition());
            return Object.FindObjectsOfType<Hotspot>().FirstOrDefault(h => h.IsOn() && h.GetComponent<Collider2D>() is Collider2D c && c.enabled
                && Mathf.Abs(point.x - c.transform.position.x - c.offset.x) <= c.size.x / 2 && Mathf.Abs(point.y - c.transform.position.y - c.offset.y) <= c.size.y / 2);
        }

        // Uses the held item on the hotspot, or walks to its marker and then runs its use interaction.
        internal void Use(Hotspot hotspot, InvItem item)
        {
            if (item != null)
            {
                hotspot.invButtons.FirstOrDefault(b => b.invID == item.id && !b.isDisabled)?.interaction.Interact();
                KickStarter.runtimeInventory.selectedItem = null;
            }
            else if (hotspot.walkToMarker != null && KickStarter.player != null)
            {
                movingTo = hotspot;
                KickStarter.player.MoveToPoint(hotspot.walkToMarker.transform.position, false, true);
            }
            else hotspot.RunUseInteraction();
        }

        internal void Update()
        {
            if (movingTo != null && !KickStarter.player.IsMovingAlongPath())
            {
                Hotspot arrived = movingTo;
                movingTo = null;
                arrived.RunUseInteraction();
            }
        }

        public void StopMovingToHotspot()
        {
            if (movingTo != null && KickStarter.player != null) KickStarter.player.Halt();
            movingTo = null;
        }
    }
}
