using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start's world on a reset host with its own data folder.
public abstract class World : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "antventor-tests", Guid.NewGuid().ToString("N"));

    protected World() => Restart(false);

    public void Dispose()
    {
        Host.Reset(data);
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }

    protected static void Run(float seconds) => Host.Run(seconds);
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    protected static bool Active(string name) => Host.Find(name) is GameObject go && go.activeInHierarchy;
    protected static bool Logged(string line) => Host.Log.Any(l => l.Contains(line));

    protected static object Field(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
            if (type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) is FieldInfo field) return field.GetValue(target);
        throw new MissingFieldException(name);
    }

    // Starts the game anew on the same data folder, as a new run of the program, the game's statics too.
    protected void Restart(bool frame = true)
    {
        ((System.Collections.IList)typeof(AntHintsManager).GetField("hintsToRemove", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        typeof(PlayerJumpAnimation).GetField("jumpWithFallAfter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 8);
        MainMenuController.shouldStartNewGame = ShowInventoryHelper.isInventoryVisible = false;
        AntHintsManager.canShowHint = AntSpeech.canShowSpeech = true;
        typeof(ActiveZone).GetField("activeZoneEnabled", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
        Scenes.Load(data);
        if (frame) Host.Frame();
    }

    protected static float Volume(AC.SoundType type) => (float)typeof(AC.Options).GetMethod("Volume", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AC.KickStarter.options, new object[] { type });

    protected static bool ToolkitOff => (bool)Field(typeof(AC.KickStarter).GetProperty("Runtime", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null), "isOff");

    // 1_LOCATION after the intro, the tutorial and the location's introduction, as a saved game would be.
    protected static void Play()
    {
        IntroVideoPlayerController.IntroWasShowed = TutorialController.TutorialWasShowed = true;
        Enter("1_LOCATION");
        AC.GlobalVariables.SetBooleanValue(21, true);
        AC.GlobalVariables.SetBooleanValue(34, true);
        AC.KickStarter.localVariables.localVars[8].val = 1;
        Run(1.5f);
    }

    // Goes from the main menu straight to a scene, as the toolkit's scene change does.
    protected static void Enter(string scene)
    {
        Host.Frame();
        AC.KickStarter.sceneChanger.ChangeScene(new AC.SceneInfo(scene, 0), false);
        Host.Frame();
        Host.Frame();
    }
}
