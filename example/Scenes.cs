/*
 * Registers the five scene builders with the host and holds the helpers they share. Builders
 * create GameObjects with Obj and Ui and fill script fields by name through Set and With. Sprites,
 * textures and audio clips are made from names and lengths. UI events are attached as onClick and
 * onValueChanged listeners or as EventTrigger entries. MainMenu, IntroVideo and Titles are defined
 * here; 1_LOCATION is built in Location1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

// The game's scenes as the engine would load them: objects, their scripts with every serialized field the
// code uses, UI events wired as in the inspector, blank placeholder sprites and clips, and the scene
// action lists where the toolkit's actions would act.
public static partial class Scenes
{
    // Resets the host, registers the build list with a joystick connected and loads Splash.
    public static void Load(string persistentDataPath)
    {
        // Reset comes first, so each Load starts from an empty host with the given data path.
        // Start runs only after all five scenes are registered.
        Host.Reset(persistentDataPath);
        Host.Joysticks("Gamepad");
        Host.AddScene("Splash", Splash);
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("IntroVideo", IntroVideo);
        Host.AddScene("1_LOCATION", Location1);
        Host.AddScene("Titles", Titles);
        Host.Start();
    }

    /// <summary>
    /// Walks from the runtime type up through base types, because GetField does not return private
    /// fields declared on a base class. A string bound for an enum field is parsed with Enum.Parse,
    /// so ("conditionType", "None") works, while an enum value such as SoundType.Music passes
    /// through unchanged. If no type declares the field, info stays null and SetValue throws.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        FieldInfo info = null;
        for (Type type = target.GetType(); info == null && type != null; type = type.BaseType)
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        info.SetValue(target, value is string name && info.FieldType.IsEnum ? Enum.Parse(info.FieldType, name) : value);
    }

    /// <summary>
    /// Fields are set in argument order, so a repeated name keeps its last value. Returning target
    /// lets callers keep a typed local.
    /// </summary>
    private static T With<T>(T target, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields) Set(target, field, value);
        return target;
    }

    /// <summary>
    /// Components are created together with the object. A null parent leaves it at the scene root.
    /// </summary>
    private static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// RectTransform goes first in the component list. The rectangle is placed by world position at
    /// (x, y), and its size is copied to any Collider2D, so a 360x80 button gets a 360x80 collider.
    /// </summary>
    private static GameObject Ui(string name, Transform parent, float x, float y, float width, float height, params Type[] types)
    {
        GameObject go = Obj(name, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray());
        go.transform.position = new Vector3(x, y, 0);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        if (go.GetComponent<Collider2D>() is Collider2D collider) collider.size = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Each call makes a new 64x64 texture and sprite with a centred pivot. Two calls with one name
    /// give two separate sprites.
    /// </summary>
    private static Sprite Sprite(string name)
    {
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// The range includes both ends, and names are padded to three digits. Sprites("Flea_hiccups_",
    /// 0, 3) gives four sprites, Flea_hiccups_000 to Flea_hiccups_003.
    /// </summary>
    private static Sprite[] Sprites(string prefix, int from, int to) => Enumerable.Range(from, to - from + 1).Select(i => Sprite(prefix + i.ToString("000"))).ToArray();
    /// <summary>
    /// Mono at 44100 Hz, with the sample count truncated from seconds: 2 seconds gives 88200
    /// samples.
    /// </summary>
    private static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    /// <summary>
    /// A 32x32 texture carrying only a name.
    /// </summary>
    private static Texture2D Texture(string name) => new Texture2D(32, 32) { name = name };

    /// <summary>
    /// The AudioSource gets its own child object. clip may stay null and be set later.
    /// </summary>
    private static AudioSource Audio(string name, Transform parent, AudioClip clip = null)
    {
        var source = Obj(name, parent, typeof(AudioSource)).GetComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    /// <summary>
    /// The position is local to the parent. A null sprite name leaves the renderer empty.
    /// </summary>
    private static SpriteRenderer Renderer(string name, Transform parent, string sprite, float x = 0, float y = 0)
    {
        var renderer = Obj(name, parent, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        renderer.sprite = sprite == null ? null : Sprite(sprite);
        renderer.transform.localPosition = new Vector3(x, y, 0);
        return renderer;
    }

    /// <summary>
    /// The controller may be null, as for the ant's hint animator.
    /// </summary>
    private static Animator Animator(GameObject go, RuntimeAnimatorController controller)
    {
        var animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = controller;
        return animator;
    }

    /// <summary>
    /// Steps keep the order given, and an empty step list is allowed.
    /// </summary>
    private static ActionList List(string name, Transform parent, params Action[] steps)
    {
        var list = Obj(name, parent, typeof(ActionList)).GetComponent<ActionList>();
        list.actions.AddRange(steps);
        return list;
    }

    /// <summary>
    /// Unlike List, the asset is not attached to any GameObject.
    /// </summary>
    private static ActionListAsset Asset(string name, params Action[] steps)
    {
        var asset = new ActionListAsset { name = name };
        asset.actions.AddRange(steps);
        return asset;
    }

    /// <summary>
    /// Reuses an existing EventTrigger, so repeated calls add entries to one component.
    /// </summary>
    private static void On(GameObject go, EventTriggerType type, UnityAction<BaseEventData> call)
    {
        EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
        var entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddListener(call);
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// The object is named after the text plus " Text". MainMenu finds the new-game label as "New
    /// game Text", so changing that button's text breaks the lookup.
    /// </summary>
    private static Text Label(Transform parent, string text, float x, float y, float width = 300, float height = 40, bool myriad = false)
    {
        var label = Ui(text + " Text", parent, x, y, width, height, typeof(Text), typeof(LocalizationItem)).GetComponent<Text>();
        label.text = text;
        Set(label.GetComponent<LocalizationItem>(), "useMyriadProFont", myriad);
        return label;
    }

    /// <summary>
    /// A null text skips the label, as for the language arrows.
    /// </summary>
    private static Button Button(string name, Transform parent, string text, float x, float y, float width = 360, float height = 80)
    {
        GameObject go = Ui(name, parent, x, y, width, height, typeof(Image), typeof(Button), typeof(Collider2D), typeof(EventTrigger));
        if (text != null) Label(go.transform, text, x, y, width, height);
        return go.GetComponent<Button>();
    }

    private static Toggle Toggle(string name, Transform parent, string text, float x, float y)
    {
        // Toggles are 60x60, with the label 50 units below and 200 wide.
        GameObject go = Ui(name, parent, x, y, 60, 60, typeof(Image), typeof(Toggle), typeof(Collider2D));
        if (text != null) Label(go.transform, text, x, y - 50, 200);
        return go.GetComponent<Toggle>();
    }

    private static Slider Slider(string name, Transform parent, string text, float x, float y, float max)
    {
        // The label sits 400 units left of the slider's centre. max is 1 for the volume sliders
        // and 10 for cursor speed.
        var slider = Ui(name, parent, x, y, 400, 40, typeof(Image), typeof(Slider), typeof(Collider2D)).GetComponent<Slider>();
        slider.maxValue = max;
        Label(slider.transform, text, x - 400, y);
        return slider;
    }

    // The toolkit's player, an ant: a sprite child, a sound child and a body collider.
    private static Player Player(float x, float y, bool shown)
    {
        GameObject ant = Obj("Ant", null, typeof(Player), typeof(Collider2D));
        ant.transform.position = new Vector3(x, y, 0);
        var player = ant.GetComponent<Player>();
        // shown only enables or disables the sprite renderer. MainMenu, IntroVideo and Titles pass
        // false; 1_LOCATION passes true.
        player.spriteChild = Renderer("AntSprite", ant.transform, "AntIdle_L_000").transform;
        player.spriteChild.GetComponent<SpriteRenderer>().enabled = shown;
        // Footsteps get their own child AudioSource and a 0.5 second walk clip.
        player.soundChild = Audio("AntSteps", ant.transform).transform;
        player.walkSound = Clip("AntSteps", 0.5f);
        return player;
    }

    private static void Splash()
    {
        Obj("SplashScreen", null, typeof(SplashScreenController));
    }

    private static void MainMenu()
    {
        // Orthographic size 9, with a hidden player at the origin.
        Obj("Main Camera", null, typeof(Camera)).GetComponent<Camera>().orthographicSize = 9;
        Player(0, 0, false);
        // Six service and display scripts share one object.
        Obj("SteamManager", null, typeof(SteamManager), typeof(SteamAntVentor), typeof(SteamTestAchievement), typeof(PlayGamesScript), typeof(nVidiaShieldManager), typeof(FPSDisplay));
        Obj("Systems", null, typeof(AutoSave), typeof(SceneLoader), typeof(CustomEventManager), typeof(DontDestroyOnLoad));

        // The canvas, at order 20, carries PausePanel, which most of the menu UI is wired into at
        // the end.
        GameObject canvas = Ui("GameCanvas", null, 960, 540, 1920, 1080, typeof(Canvas), typeof(LocalizationManager), typeof(CustomGamepadController), typeof(PausePanel), typeof(EndGameDemoPanelController));
        canvas.GetComponent<Canvas>().sortingOrder = 20;
        Transform root = canvas.transform;
        // Three fonts, in this order.
        Set(canvas.GetComponent<LocalizationManager>(), "fonts", new List<Font> { new Font("AntFont"), new Font("CJKFont"), new Font("MyriadPro") });

        GameObject panel = Ui("PausePanel", root, 960, 540, 1920, 1080);
        Transform p = panel.transform;
        var pause = canvas.GetComponent<PausePanel>();
        AudioSource uiSound = Audio("UISound", root);
        AudioSource music = Audio("Menu Music", root, Clip("MainMenuMusic", 120));
        // soundType receives an enum value directly, so Set does no parsing.
        With(music.gameObject.AddComponent<Sound>(), ("soundType", SoundType.Music));
        AudioClip hover = Clip("Hover", 0.3f);

        GameObject buttons = Ui("Buttons", p, 960, 540, 400, 600);
        Button continueButton = Button("ContinueButton", buttons.transform, "Continue", 960, 760);
        Button newGameButton = Button("NewGameButton", buttons.transform, "New game", 960, 660);
        Button settingsButton = Button("SettingsButton", buttons.transform, "Settings", 960, 560);
        Button aboutButton = Button("AboutButton", buttons.transform, "About", 960, 460);
        Button exitButton = Button("ExitButton", buttons.transform, "Exit", 960, 360);
        // On enter, each of the five buttons plays the hover clip through the pause panel and
        // scales up; on exit it scales back. The EventTrigger comes from Button.
        foreach (Button button in new[] { continueButton, newGameButton, settingsButton, aboutButton, exitButton })
        {
            var scale = button.gameObject.AddComponent<ButtonScale>();
            On(button.gameObject, EventTriggerType.PointerEnter, _ => { pause.PlayOnEnterSound(hover); scale.OnMouseEnterScale(); });
            On(button.gameObject, EventTriggerType.PointerExit, _ => scale.OnMouseExitScale());
        }

        GameObject newGamePanel = Ui("NewGamePanel", p, 960, 240, 600, 200);
        Label(newGamePanel.transform, "Start a new game?", 960, 280);
        Button confirmNewGame = Button("ConfirmNewGameButton", newGamePanel.transform, "Yes", 860, 200, 160);
        Button cancelNewGame = Button("CancelNewGameButton", newGamePanel.transform, "No", 1060, 200, 160);
        // Cancel buttons close their own panel directly. The confirm buttons get no listener here
        // and are passed to PausePanel.
        cancelNewGame.onClick.AddListener(() => newGamePanel.SetActive(false));
        GameObject exitPanel = Ui("ExitGamePanel", p, 960, 240, 600, 200);
        Label(exitPanel.transform, "Exit the game?", 960, 280);
        Button confirmExit = Button("ConfirmExitButton", exitPanel.transform, "Yes", 860, 200, 160);
        Button cancelExit = Button("CancelExitButton", exitPanel.transform, "No", 1060, 200, 160);
        cancelExit.onClick.AddListener(() => exitPanel.SetActive(false));

        GameObject settings = Ui("SettingsPanel", p, 960, 540, 1000, 900);
        Transform s = settings.transform;
        Slider musicSlider = Slider("MusicSlider", s, "Music", 1060, 800, 1);
        // Listeners ignore the slider value and call the pause panel.
        musicSlider.onValueChanged.AddListener(_ => pause.OnMusicVolumeChanged());
        Slider sfxSlider = Slider("SFXSlider", s, "Sound effects", 1060, 730, 1);
        sfxSlider.onValueChanged.AddListener(_ => pause.OnSFXVolumeChanged());
        Label(s, "Language", 660, 660);
        // The arrows have no label. The previous arrow passes false and the next arrow passes
        // true.
        Button("LanguagePrevious", s, null, 860, 660, 60, 60).onClick.AddListener(() => pause.OnLanguageChanged(false));
        var languageName = Ui("LanguageName", s, 1060, 660, 240, 60, typeof(Text)).GetComponent<Text>();
        Button("LanguageNext", s, null, 1260, 660, 60, 60).onClick.AddListener(() => pause.OnLanguageChanged(true));
        Label(s, "Cursor size", 660, 590);
        var cursorToggles = new List<Toggle> { Toggle("CursorSize1", s, null, 960, 590), Toggle("CursorSize2", s, null, 1060, 590), Toggle("CursorSize3", s, null, 1160, 590) };
        Toggle windowed = Toggle("WindowedToggle", s, "Windowed", 860, 520);
        Toggle lightUp = Toggle("LightUpToggle", s, "Light up", 1160, 520);
        var inputToggles = new List<Toggle> { Toggle("MouseToggle", s, "Mouse", 860, 410), Toggle("GamepadToggle", s, "Gamepad", 1160, 410) };
        // Each list gets its own ToggleGroup, so the three cursor sizes and the two input modes
        // form separate groups.
        foreach (List<Toggle> toggles in new[] { cursorToggles, inputToggles })
        {
            var group = Obj("ToggleGroup", s, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
            toggles.ForEach(t => t.group = group);
        }
        Label(s, "Resolution", 660, 320);
        var resolutions = Ui("ResolutionDropdown", s, 1060, 320, 300, 50, typeof(Image), typeof(Dropdown), typeof(Collider2D)).GetComponent<Dropdown>();
        Slider cursorSpeed = Slider("CursorSpeedSlider", s, "Cursor speed", 1060, 240, 10);
        Button gamepadSettingsButton = Button("GamepadSettingsButton", s, "Gamepad", 960, 160);
        Button closeSettings = Button("CloseSettingsButton", s, "Back", 1380, 920, 120, 80);
        closeSettings.gameObject.AddComponent<CrossOutButton>();
        // The close button carries CrossOutButton and a normal colour with alpha 0.
        closeSettings.colors = new ColorBlock { normalColor = new Color(1, 1, 1, 0) };
        GameObject about = Ui("AboutPanel", p, 960, 540, 1000, 900);
        Ui("AboutText", about.transform, 960, 540, 800, 400, typeof(Text)).GetComponent<Text>().text = "AntVentor by RallaVik";
        Button closeAbout = Button("CloseAboutButton", about.transform, "Back", 1380, 920, 120, 80);
        GameObject gamepad = Ui("GamepadSettingsPanel", p, 960, 540, 1000, 900);
        Ui("GamepadText", gamepad.transform, 960, 540, 800, 400, typeof(Text)).GetComponent<Text>().text = "A: use  B: back  X: hint  Y: inventory  Start: menu";
        Button closeGamepad = Button("CloseGamepadSettingsButton", gamepad.transform, "Back", 1380, 920, 120, 80);
        // The five sub-panels start hidden. The pause panel itself is hidden only after the logos
        // and ant parts are added.
        foreach (GameObject hidden in new[] { newGamePanel, exitPanel, settings, about, gamepad }) hidden.SetActive(false);

        var logo = Ui("Logo", p, 960, 950, 600, 200, typeof(Image)).GetComponent<Image>();
        logo.sprite = Sprite("AntVentorLogo");
        var savingLogo = Ui("SavingLogo", p, 1800, 80, 100, 100, typeof(Image)).GetComponent<Image>();
        savingLogo.sprite = Sprite("SavingLogo");
        savingLogo.gameObject.SetActive(false);
        var antParts = new List<Image>();
        foreach (string part in new[] { "AntHead", "AntBody" })
        {
            // Head at y 600 and body at y 500, both at x 400.
            antParts.Add(Ui(part, p, 400, part == "AntHead" ? 600 : 500, 200, 100, typeof(Image)).GetComponent<Image>());
            antParts.Last().sprite = Sprite(part);
        }
        panel.SetActive(false);

        // Hangs from the canvas root, not the pause panel, so hiding the pause panel does not hide
        // it.
        GameObject confirm = Ui("ConfirmControllerPanel", root, 960, 540, 600, 300, typeof(Image), typeof(ConfirmControllerPanel));
        Label(confirm.transform, "Keep the gamepad?", 960, 580);
        Set(confirm.GetComponent<ConfirmControllerPanel>(), "timerText", Ui("Timer", confirm.transform, 960, 500, 100, 60, typeof(Text)).GetComponent<Text>());
        confirm.SetActive(false);

        GameObject demoEnd = Ui("EndDemoPanel", root, 960, 540, 1920, 1080, typeof(Image));
        Label(demoEnd.transform, "Thanks for playing the demo", 960, 540, 800);
        demoEnd.SetActive(false);
        // delayInMinutes is passed as the int 5.
        With(canvas.GetComponent<EndGameDemoPanelController>(), ("panel", demoEnd), ("delayInMinutes", 5));

        // The gamepad cursor canvas draws at order 100, above the pause canvas (20) and the
        // tutorial (30).
        GameObject zone = Ui("GamepadCursor", root, 960, 540, 1920, 1080, typeof(Canvas));
        zone.GetComponent<Canvas>().sortingOrder = 100;
        GameObject cursor = Ui("Cursor", zone.transform, 960, 540, 32, 32, typeof(Image), typeof(Collider2D), typeof(CustomGamepadCursor));
        // The image ignores raycasts, and the collider is shrunk from Ui's 32x32 to a 4x4 trigger.
        cursor.GetComponent<Image>().raycastTarget = false;
        cursor.GetComponent<Collider2D>().size = new Vector2(4, 4);
        cursor.GetComponent<Collider2D>().isTrigger = true;
        // A 1x1 button parked off screen at (-100, -100).
        Button empty = Ui("EmptyButton", root, -100, -100, 1, 1, typeof(Button)).GetComponent<Button>();
        With(canvas.GetComponent<CustomGamepadController>(), ("cursorView", cursor.GetComponent<Image>()), ("trigger2D", cursor.GetComponent<Collider2D>()),
            ("cursorSprite", Sprite("GamepadCursor")), ("cursorSprites", new List<Sprite> { Sprite("GamepadCursor1"), Sprite("GamepadCursor2"), Sprite("GamepadCursor3") }),
            ("emptyButton", empty), ("cursonMoveZone", zone.GetComponent<RectTransform>()));

        // Host.Find looks up the label by the name Label gave it, so this call must come after the
        // new-game button is built.
        With(pause, ("pausePanel", panel), ("logo", logo), ("savingLogo", savingLogo), ("audioSource", uiSound), ("audioSourceMusic", music),
            ("openSound", Clip("PauseOpen")), ("errorSound", Clip("Error")), ("clickSounds", new List<AudioClip> { Clip("Click", 0.2f) }),
            ("antSounds", new List<AudioClip> { Clip("AntHover0"), Clip("AntHover1"), Clip("AntHover2") }),
            ("buttonsPanel", buttons), ("settingsPanel", settings), ("aboutPanel", about), ("gamepadSettingsPanel", gamepad), ("newGamePanel", newGamePanel),
            ("exitGamePanel", exitPanel), ("confirmControllerPanel", confirm.GetComponent<ConfirmControllerPanel>()),
            ("continueButton", continueButton), ("newGameButton", newGameButton), ("confirmNewGameButton", confirmNewGame), ("cancelNewGameButton", cancelNewGame),
            ("settingsButton", settingsButton), ("aboutButton", aboutButton), ("exitButton", exitButton), ("confirmExitButton", confirmExit), ("cancelExitButton", cancelExit),
            ("closeSettingsButton", closeSettings), ("closeAboutButton", closeAbout), ("closeGamepadSettingsButton", closeGamepad), ("gamepadSettingsButton", gamepadSettingsButton),
            ("languageName", languageName), ("newGameButtonText", Host.Find("New game Text").GetComponent<Text>()),
            ("cursors", new List<Sprite> { Sprite("Cursor1"), Sprite("Cursor2"), Sprite("Cursor3") }), ("togglesCursor", cursorToggles), ("toggleWindowed", windowed),
            ("togglesInput", inputToggles), ("toggleLightUp", lightUp), ("resolutionsDropDown", resolutions), ("musicSlider", musicSlider), ("sfxSlider", sfxSlider),
            ("cursorSpeedSlider", cursorSpeed), ("antParts", antParts));

        GameObject menu = Obj("MainMenu", null, typeof(MainMenuController));
        GameObject mainCanvas = Ui("MainCanvas", menu.transform, 960, 540, 1920, 1080, typeof(Canvas), typeof(Image));
        // Local helper that creates an image named after its sprite, shown or hidden, with a
        // one-state animator. Of the three logos, only the first starts shown.
        Animator LogoAnimator(string name, string trigger, float length, bool shown)
        {
            GameObject go = Ui(name, mainCanvas.transform, 960, 540, 800, 400, typeof(Image));
            go.GetComponent<Image>().sprite = Sprite(name);
            go.SetActive(shown);
            return Animator(go, new RuntimeAnimatorController().Add(trigger, length));
        }
        GameObject loading = Ui("LoadingCanvas", menu.transform, 960, 540, 1920, 1080, typeof(Canvas), typeof(Image));
        Label(loading.transform, "Loading", 960, 100);
        // Logo sounds of 4 and 3 seconds. The audio source starts loaded with the first, and both
        // are listed in order.
        AudioClip rallaVikSound = Clip("RallaVikLogoSound", 4), antVentorSound = Clip("AntVentorLogoSound", 3);
        With(menu.GetComponent<MainMenuController>(), ("mainCanvas", mainCanvas.GetComponent<Canvas>()), ("loadingCanvas", loading.GetComponent<Canvas>()),
            ("rallavikLogo", LogoAnimator("RallaVikLogo", "ShowRallaVikLogo", 4.167f, true)), ("antventorLogo", LogoAnimator("AntVentorLogo", "ShowAntVentorLogo", 3.321f, false)),
            ("antrilogyLogo", LogoAnimator("AntrilogyLogo", "FadeAntrilogyLogo", 2f, false)), ("audioSource", Audio("LogoSound", menu.transform, rallaVikSound)),
            ("defaultCursor", Sprite("DefaultCursor")), ("audioClips", new List<AudioClip> { rallaVikSound, antVentorSound }));
    }

    private static void IntroVideo()
    {
        Obj("Main Camera", null, typeof(Camera));
        Player(0, 0, false);
        GameObject canvas = Ui("VideoCanvas", null, 960, 540, 1920, 1080, typeof(Canvas));
        GameObject video = Ui("Video", canvas.transform, 960, 540, 1920, 1080, typeof(RawImage), typeof(VideoPlayer), typeof(StreamVideo));
        // A 46 second clip, matched by the 46 second soundtrack below.
        var clip = new VideoClip("IntroVideo", 46);
        video.GetComponent<VideoPlayer>().clip = clip;
        video.GetComponent<VideoPlayer>().playOnAwake = false;
        With(video.GetComponent<StreamVideo>(), ("image", video.GetComponent<RawImage>()), ("videoClip", clip), ("videoPlayer", video.GetComponent<VideoPlayer>()),
            ("audioSource", Audio("IntroSound", video.transform, Clip("IntroSoundtrack", 46))));
        // The video is not played on awake, and its object starts inactive.
        video.SetActive(false);
        GameObject subtitles = Ui("Subtitles", canvas.transform, 960, 100, 1600, 80, typeof(Text), typeof(SubtitlesController));
        // SubtitlesController writes into the Text on its own object.
        Set(subtitles.GetComponent<SubtitlesController>(), "text", subtitles.GetComponent<Text>());
        Set(Obj("IntroVideoPlayer", null, typeof(IntroVideoPlayerController)).GetComponent<IntroVideoPlayerController>(), "streamVideo", video.GetComponent<StreamVideo>());
    }

    private static void Titles()
    {
        Obj("Main Camera", null, typeof(Camera));
        Player(0, 0, false);
        GameObject canvas = Ui("TitlesCanvas", null, 960, 540, 1920, 1080, typeof(Canvas), typeof(TitlesSceneController));
        var background = Ui("Background", canvas.transform, 960, 540, 1920, 1080, typeof(Image)).GetComponent<Image>();
        background.sprite = Sprite("TitlesBackground");
        // Text column 1200 wide and 3000 tall, centred horizontally.
        GameObject titles = Ui("Titles", canvas.transform, 960, 0, 1200, 3000, typeof(Text));
        titles.GetComponent<Text>().text = "AntVentor - a game by RallaVik - thank you for playing";
        // Pivot (0.5, 1) makes the column's position mark its top edge.
        titles.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1f);
        AudioSource music = Audio("TitlesMusic", canvas.transform, Clip("TitlesMusic", 180));
        // The music starts playing at volume 0. TitlesSceneController receives the source, with
        // startWaitTime of 2 seconds.
        music.volume = 0;
        music.Play();
        With(canvas.GetComponent<TitlesSceneController>(), ("startWaitTime", 2f), ("titlesRectTransform", titles.GetComponent<RectTransform>()), ("bg", background),
            ("greyColor", new Color(0.5f, 0.5f, 0.5f, 1f)), ("music", music));
    }
}
