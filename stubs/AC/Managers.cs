// Replacement for the adventure-game toolkit's managers and runtime services: settings, game state,
// variables, volumes, scene changes, level storage, the save system and its event.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AC
{
    public enum GameState { Normal, Cutscene, DialogOptions, Paused }
    public enum InputMethod { MouseAndKeyboard, KeyboardOrController, TouchScreen }
    public enum SoundType { SFX, Music, Other, Speech }
    public enum SetVarMethod { SetValue }

    public class SettingsManager
    {
        public InputMethod inputMethod;
        public Player GetDefaultPlayer() => KickStarter.player;
        public int GetDefaultPlayerID() => 0;
    }

    public class StateHandler
    {
        public GameState gameState;
        /// <summary>
        /// Because this starts true, the project's start-of-game action list runs only at the first
        /// scene start after CanGlobalOnStart has been called; the toolkit runs that list when the
        /// game first begins.
        /// </summary>
        internal bool playedGlobalOnStart = true;

        // The start-of-game actions run again at the next scene start.
        public void CanGlobalOnStart() => playedGlobalOnStart = false;
    }

    public class GVar
    {
        public int id;
        public string label;
        public int val;

        public void SetValue(int newValue, SetVarMethod setVarMethod) => val = newValue;
    }

    public class RuntimeVariables
    {
        private readonly List<GVar> defaults;
        internal readonly List<GVar> globalVars;

        internal RuntimeVariables(List<GVar> defaults)
        {
            this.defaults = defaults;
            globalVars = defaults.Select(v => new GVar { id = v.id, label = v.label, val = v.val }).ToList();
        }

        // Puts every global variable back to its default.
        public void OnStart()
        {
            foreach (GVar var in globalVars) var.val = defaults.First(d => d.id == var.id).val;
        }
    }

    public class VariablesManager
    {
        public GVar GetVariable(int id) => KickStarter.runtimeVariables.globalVars.FirstOrDefault(v => v.id == id);
    }

    public static class GlobalVariables
    {
        public static bool GetBooleanValue(int id, bool synchronise = true) => KickStarter.variablesManager.GetVariable(id).val == 1;
        public static void SetBooleanValue(int id, bool value, bool synchronise = true) => KickStarter.variablesManager.GetVariable(id).val = value ? 1 : 0;
    }

    // The scene's local variables, by id.
    public class LocalVariables : MonoBehaviour
    {
        public List<GVar> localVars = new List<GVar>();

        private void Awake() => KickStarter.levelStorage.Restore(this);
    }

    public class Options
    {
        private readonly Dictionary<SoundType, float> volumes = new Dictionary<SoundType, float>();

        internal float Volume(SoundType type) => volumes.TryGetValue(type, out float volume) ? volume : 1f;

        /// <summary>
        /// In this stub volumes are kept only in memory, read as 1 until set, and are lost when the
        /// game closes; the toolkit also writes them to its saved options.
        /// </summary>
        public void SetVolume(SoundType soundType, float newVolume)
        {
            volumes[soundType] = newVolume;
            foreach (Sound sound in UnityEngine.Object.FindObjectsOfType<Sound>().Where(s => s.soundType == soundType))
                sound.ApplyVolume();
        }
    }

    public struct SceneInfo
    {
        public string name;
        public int number;
        public SceneInfo(string name, int number)
        {
            this.name = name;
            this.number = number;
        }
    }

    public class SceneChanger
    {
        // Loads the scene by name, else by number; keeps the room's local variables when asked.
        public void ChangeScene(SceneInfo sceneInfo, bool saveRoomData, bool forceReload = false)
        {
            if (saveRoomData) KickStarter.levelStorage.Store();
            if (!string.IsNullOrEmpty(sceneInfo.name)) SceneManager.LoadScene(sceneInfo.name);
            else SceneManager.LoadScene(sceneInfo.number);
        }
    }

    // Each left scene's local variables, for a return.
    public class LevelStorage
    {
        private readonly Dictionary<string, Dictionary<int, int>> levels = new Dictionary<string, Dictionary<int, int>>();

        internal void Store()
        {
            if (KickStarter.localVariables != null)
                levels[SceneManager.GetActiveScene().name] = KickStarter.localVariables.localVars.ToDictionary(v => v.id, v => v.val);
        }

        internal void Restore(LocalVariables variables)
        {
            if (levels.TryGetValue(SceneManager.GetActiveScene().name, out Dictionary<int, int> stored))
                foreach (GVar var in variables.localVars.Where(v => stored.ContainsKey(v.id))) var.val = stored[var.id];
        }

        public void ClearAllLevelData() => levels.Clear();
    }

    public static class EventManager
    {
        public static Action OnFinishSaving;
    }

    // One line a part: the scene, the global and local variables, the inventory and the player.
    public class SaveSystem
    {
        private Dictionary<string, string> pending;

        private static string FileName(int saveID) => Application.persistentDataPath + "/" + KickStarter.Runtime.data.saveFileName + "_" + saveID + "_0.save";
        private static string Join(IEnumerable<GVar> vars) => string.Join(",", vars.Select(v => v.id + ":" + v.val));
        private static IEnumerable<(int id, int val)> Split(string vars) =>
            vars.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => (int.Parse(p.Split(':')[0]), int.Parse(p.Split(':')[1])));

        /// <summary>
        /// In this stub overwriteLabel and newLabel are ignored and no label is written to the
        /// file, whereas the toolkit keeps a label with each save.
        /// </summary>
        public static void SaveGame(int saveID, bool overwriteLabel = true, string newLabel = "")
        {
            Player player = KickStarter.player;
            var lines = new List<string>
            {
                "scene=" + SceneManager.GetActiveScene().name,
                "global=" + Join(KickStarter.runtimeVariables.globalVars),
                "local=" + (KickStarter.localVariables != null ? Join(KickStarter.localVariables.localVars) : ""),
                "inventory=" + string.Join(",", KickStarter.runtimeInventory.localItems.Select(i => i.id)),
            };
            if (player != null)
                lines.Add("player=" + string.Join(";", player.transform.position.x.ToString(CultureInfo.InvariantCulture), player.transform.position.y.ToString(CultureInfo.InvariantCulture),
                    player.idleAnimSprite, player.walkAnimSprite, player.runAnimSprite));
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FileName(saveID), lines);
            EventManager.OnFinishSaving?.Invoke();
        }

        // Restores the variables and inventory now, loads the saved scene, and restores its local
        // variables and the player once it has started.
        public static void LoadGame(int saveID)
        {
            if (!File.Exists(FileName(saveID))) return;
            Dictionary<string, string> state = File.ReadAllLines(FileName(saveID)).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
            foreach (var (id, val) in Split(state["global"])) KickStarter.variablesManager.GetVariable(id).val = val;
            KickStarter.runtimeInventory.Load(state["inventory"].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
            KickStarter.saveSystem.pending = state;
            SceneManager.LoadScene(state["scene"]);
        }

        internal void Restore()
        {
            if (pending == null) return;
            if (KickStarter.localVariables != null)
                foreach (var (id, val) in Split(pending["local"])) KickStarter.localVariables.localVars.First(v => v.id == id).val = val;
            if (KickStarter.player != null && pending.TryGetValue("player", out string saved))
            {
                string[] parts = saved.Split(';');
                KickStarter.player.transform.position = new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), 0);
                // An empty name was the animator's turn when saved; the player keeps its own name then.
                if (parts[2] != "") KickStarter.player.idleAnimSprite = parts[2];
                if (parts[3] != "") KickStarter.player.walkAnimSprite = parts[3];
                if (parts[4] != "") KickStarter.player.runAnimSprite = parts[4];
            }
            pending = null;
        }

        // Drops the state that waits to be restored.
        public void ClearAllData() => pending = null;
    }
}
