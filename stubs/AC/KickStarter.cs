// Replacement for the adventure-game toolkit's KickStarter: its runtime parts live on one persistent
// object made on first use, which loads the project-wide data from Resources/ACData and does the
// toolkit's per-frame work (controller cursor, hovered inventory slot, clicks, the drawn cursor and menus).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace AC
{
    public static class KickStarter
    {
        private static ACRuntime runtime;
        private static Player scenePlayer;
        private static LocalVariables sceneVariables;

        internal static ACRuntime Runtime => runtime ? runtime : runtime = new GameObject("AC").AddComponent<ACRuntime>().Init();

        public static Player player => scenePlayer ? scenePlayer : scenePlayer = Object.FindObjectOfType<Player>();
        public static LocalVariables localVariables => sceneVariables ? sceneVariables : sceneVariables = Object.FindObjectOfType<LocalVariables>();
        public static SettingsManager settingsManager => Runtime.settingsManager;
        public static StateHandler stateHandler => Runtime.stateHandler;
        public static VariablesManager variablesManager => Runtime.variablesManager;
        public static RuntimeVariables runtimeVariables => Runtime.runtimeVariables;
        public static RuntimeInventory runtimeInventory => Runtime.runtimeInventory;
        public static PlayerInput playerInput => Runtime.playerInput;
        public static PlayerInteraction playerInteraction => Runtime.playerInteraction;
        public static CursorManager cursorManager => Runtime.cursorManager;
        public static Options options => Runtime.options;
        public static SceneChanger sceneChanger => Runtime.sceneChanger;
        public static SaveSystem saveSystem => Runtime.saveSystem;
        public static LevelStorage levelStorage => Runtime.levelStorage;

        // Puts the player back as it started: place, animations, speeds, no walk.
        public static void ResetPlayer(Player player, int id) => player.ResetState();

        public static void TurnOffAC() => Runtime.isOff = true;
        public static void TurnOnAC() => Runtime.isOff = false;
    }

    internal class ProjectData
    {
        public string saveFileName;
        public InputMethod inputMethod;
        public CursorRendering cursorRendering;
        public List<GVar> variables;
        public List<Menu> menus;
        public List<InvItem> items;
        public List<CursorIcon> cursorIcons;
        public CursorIcon walkIcon, pointerIcon, waitIcon;
        public ActionListAsset actionListOnStart;
    }

    internal class ACRuntime : MonoBehaviour
    {
        internal ProjectData data;
        internal bool isOff;
        internal SettingsManager settingsManager;
        internal StateHandler stateHandler = new StateHandler();
        internal VariablesManager variablesManager;
        internal RuntimeVariables runtimeVariables;
        internal RuntimeInventory runtimeInventory;
        internal PlayerInput playerInput = new PlayerInput();
        internal PlayerInteraction playerInteraction = new PlayerInteraction();
        internal CursorManager cursorManager;
        internal Options options = new Options();
        internal SceneChanger sceneChanger = new SceneChanger();
        internal SaveSystem saveSystem = new SaveSystem();
        internal LevelStorage levelStorage = new LevelStorage();
        internal CursorIcon customCursor = new CursorIcon();

        internal ACRuntime Init()
        {
            DontDestroyOnLoad(gameObject);
            var json = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
            data = JsonSerializer.Deserialize<ProjectData>(Resources.Load<TextAsset>("ACData").text, json);
            foreach (CursorIcon icon in data.cursorIcons.Append(data.walkIcon).Append(data.pointerIcon).Append(data.waitIcon))
                icon.texture = new Texture2D(32, 32) { name = icon.label };
            settingsManager = new SettingsManager { inputMethod = data.inputMethod };
            runtimeVariables = new RuntimeVariables(data.variables);
            variablesManager = new VariablesManager();
            runtimeInventory = new RuntimeInventory(data.items);
            cursorManager = new CursorManager { cursorIcons = data.cursorIcons, walkIcon = data.walkIcon, pointerIcon = data.pointerIcon, waitIcon = data.waitIcon, cursorRendering = data.cursorRendering };
            SceneManager.activeSceneChanged += (_, _) => OnSceneStart();
            return this;
        }

        private void OnSceneStart()
        {
            saveSystem.Restore();
            if (!stateHandler.playedGlobalOnStart)
            {
                stateHandler.playedGlobalOnStart = true;
                data.actionListOnStart.Interact();
            }
        }

        private void Update()
        {
            runtimeInventory.hoverItem = null;
            if (isOff) return;
            playerInput.MoveXBoxCursor();
            Menu inventory = PlayerMenus.GetMenuWithName("InventoryUp");
            if (!inventory.IsOff())
                runtimeInventory.hoverItem = runtimeInventory.localItems.ElementAtOrDefault(inventory.SlotAt(playerInput.GetMousePosition()));
            bool controller = settingsManager.inputMethod == InputMethod.KeyboardOrController;
            if (controller ? Input.GetButtonDown("InteractionB") : Input.GetMouseButtonDown(1))
                runtimeInventory.selectedItem = null;
            if ((controller ? Input.GetButtonDown("InteractionA") : Input.GetMouseButtonDown(0)) && stateHandler.gameState == GameState.Normal && !OverUI())
                Click();
            playerInteraction.Update();
        }

        private static bool OverUI()
        {
            var hits = new List<RaycastResult>();
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = KickStarter.playerInput.GetMousePosition() }, hits);
            return hits.Count > 0;
        }

        // A click picks or combines the item in the slot under the cursor, uses the held item or the
        // hotspot under it, or walks the player there.
        private void Click()
        {
            InvItem hover = runtimeInventory.hoverItem, selected = runtimeInventory.selectedItem;
            Hotspot hotspot = playerInteraction.GetActiveHotspot();
            if (hover != null)
            {
                if (selected == null) runtimeInventory.selectedItem = hover;
                else if (selected != hover && selected.combineID.Contains(hover.id))
                    selected.combineActionList[selected.combineID.IndexOf(hover.id)].Interact();
            }
            else if (hotspot != null) playerInteraction.Use(hotspot, selected);
            else if (!PlayerMenus.GetMenuWithName("InventoryUp").IsOff() && playerInput.GetMousePosition().y > Screen.height - 200) return;
            else if (KickStarter.player != null && Camera.main != null)
                KickStarter.player.MoveToPoint(Camera.main.ScreenToWorldPoint(playerInput.GetMousePosition()), false, true);
        }

        private void OnGUI()
        {
            foreach (Menu menu in data.menus.Where(m => !m.IsOff()))
                menu.Draw(runtimeInventory.localItems);
            if (isOff || cursorManager.cursorRendering != CursorRendering.Software) return;
            CursorIcon icon = stateHandler.gameState == GameState.Cutscene ? cursorManager.waitIcon
                : playerInteraction.GetActiveHotspot() != null ? cursorManager.pointerIcon
                : cursorManager.allowWalkCursor ? cursorManager.walkIcon : cursorManager.cursorIcons[0];
            Vector2 at = playerInput.GetMousePosition();
            float size = icon.size * Screen.width;
            GUI.DrawTexture(new Rect(at.x - size / 2, Screen.height - at.y - size / 2, size, size), customCursor.texture != null ? customCursor.texture : icon.texture);
        }
    }
}
