/*
 * Builds the 1_LOCATION scene when the host loads it: camera and local variables, the player ant
 * with its animator and its move, jump, climb and idle scripts, the inventory helpers, the
 * clickable hotspots, the flea, crickets, sleeping fat ant and spider with their animations, the
 * warden cutscene, the exit to Titles and the intro trigger. Partway through, Ant adds the ant's
 * bubbles, hints and reactions, and at the end Tutorial builds the hidden help panel. Objects pass
 * between steps as locals. Many action-list steps are lambdas that capture those locals and only
 * call SendMessage or SetTrigger when their list runs. Script fields are filled by name through
 * Set and With.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

// 1_LOCATION: the ant with its bubbles, reactions and animations, the inventory helpers, the tutorial,
// the hotspots and scene helpers, and the scene's local variables.
public static partial class Scenes
{
    /// <summary>
    /// Scene builder registered under "1_LOCATION" in Load. Each call creates a new set of objects,
    /// so nothing below depends on a previous visit.
    /// </summary>
    private static void Location1()
    {
        // Set reaches the controller's "camera" field by reflection whether it is public or
        // private, handing it the Camera on its own GameObject.
        var camera = Obj("Main Camera", null, typeof(Camera), typeof(CameraSizeController)).GetComponent<Camera>();
        Set(camera.GetComponent<CameraSizeController>(), "camera", camera);
        // Eleven variables with ids 0 to 10, labelled "Local0" to "Local10". The IntroductionDone
        // trigger writes localVars[8], so this list must keep at least nine entries.
        Obj("LocalVariables", null, typeof(LocalVariables)).GetComponent<LocalVariables>().localVars =
            Enumerable.Range(0, 11).Select(i => new GVar { id = i, label = "Local" + i }).ToList();
        // Kept in a local because CustomVideoPlayer receives its GameObject as
        // offWhileVideoPlaying for the warden cutscene.
        SpriteRenderer background = Renderer("Background", null, "Location1_Background");

        // Puts the ant at (0, -3) with its sprite renderer enabled, unlike MainMenu, IntroVideo
        // and Titles, which pass false.
        Player player = Player(0, -3, true);
        GameObject ant = player.gameObject;
        SpriteRenderer antSprite = player.spriteChild.GetComponent<SpriteRenderer>();
        // These three trigger names serve three roles: animator states, PlayerWaitAnimation's
        // upper-left idle trigger list, and, in the same order, the names of its three idle clips.
        string[] idleUL = { "AntIdleUL_Yawn", "AntIdleUL_Stretch", "AntIdleUL_LookAround" };
        // Frame ranges include both ends, so Sprites("AntWalkFall_", 0, 29) yields 30 sprites,
        // AntWalkFall_000 to AntWalkFall_029, for a 2.5 second state. AntThink, AntFacepalm and
        // AntVata are the same strings later given to antAnimator.SetTrigger, so a rename here
        // must be made there too.
        var antController = new RuntimeAnimatorController().Add("AntWalkFall", 2.5f, Sprites("AntWalkFall_", 0, 29)).Add("AntJump_DL", 1.85f, Sprites("AntJump_DL_", 0, 21))
            .Add("AntJumpFall_DL", 3.35f, Sprites("AntJumpFall_DL_", 0, 39)).Add("AntVata", 3f, Sprites("AntVata_", 0, 35))
            .Add("AntThink", 2f, Sprites("AntThink_", 0, 23)).Add("AntFacepalm", 2f, Sprites("AntFacepalm_", 0, 23));
        // Append returns a new sequence and leaves idleUL at three names. The loop therefore adds
        // four 36-frame, 3 second states (the three upper-left idles plus AntIdleD_Scratch), while
        // the lists built from idleUL below stay at three.
        foreach (string trigger in idleUL.Append("AntIdleD_Scratch")) antController.Add(trigger, 3f, Sprites(trigger + "_", 0, 35));
        Animator antAnimator = Animator(player.spriteChild.gameObject, antController);
        // Local function that matches Func<string, AudioClip, AudioSource>, so Ant can create
        // AudioSources parented to the ant. The default clip argument is lost through the
        // delegate, which is why Ant passes null explicitly.
        AudioSource Sound(string name, AudioClip clip = null) => Audio(name, ant.transform, clip);
        // Adds the ant's hotspot, bubble, speech, hint and reaction components. The SendMessage
        // calls to the ant in the action lists below go to the ant's components, so these must be
        // on the ant before any of those lists runs.
        Ant(ant, antSprite, antAnimator, Sound);
        // The fall clip is 2 seconds against the 2.5 second AntWalkFall state.
        // WaitUntilFallFinished is an action list with no steps, parented under the ant.
        With(ant.AddComponent<PlayerMoveAnimation>(), ("antAnimator", antAnimator), ("antFallAS", Sound("AntFallSound", Clip("AntFall", 2))),
            ("waitUntilFinishInteraction", List("WaitUntilFallFinished", ant.transform)));
        // The two clips, 1.8 and 3.3 seconds, are listed in the same order as the AntJump_DL (1.85
        // s) and AntJumpFall_DL (3.35 s) states.
        With(ant.AddComponent<PlayerJumpAnimation>(), ("antAnimator", antAnimator), ("audioSource", Sound("AntJumpSound")),
            ("audioClips", new List<AudioClip> { Clip("AntJump", 1.8f), Clip("AntJumpFall", 3.3f) }));
        With(ant.AddComponent<PlayerClimbingAnimation>(), ("antClimbSound", Clip("AntClimb", 0.5f)));
        // The controller goes in twice: inside antAnimator and again as waitAnimatorController.
        // The clip list holds one 3 second clip per upper-left idle, in idleUL order; the downward
        // scratch idle has a trigger but no clip.
        With(ant.AddComponent<PlayerWaitAnimation>(), ("antSprite", antSprite), ("antAnimator", antAnimator), ("waitAnimatorController", antController),
            ("triggersNamesIdleD", new List<string> { "AntIdleD_Scratch" }), ("triggersNamesIdleUL", idleUL.ToList()), ("audioSource", Sound("AntIdleSound")),
            ("audioClips", idleUL.Select(t => Clip(t, 3)).ToList()));

        // All five inventory scripts share one GameObject. The single
        // SendMessage("PlayInventorySound", 0) in the TakeKuchka2 step is therefore offered to
        // each of them.
        GameObject inventory = Obj("Inventory", null, typeof(ShowInventoryHelper), typeof(InventoryItemHelper), typeof(InventorySounds), typeof(HighlightCraftingInventoryItem), typeof(HintBugFix));
        Set(inventory.GetComponent<ShowInventoryHelper>(), "audioSource", Audio("InventoryOpenSound", inventory.transform, Clip("InventoryOpen")));
        // The clip list order is ItemPick, ItemCombine, ItemWrong, each clip 1 second by default.
        With(inventory.GetComponent<InventorySounds>(), ("audioSource", Audio("InventorySound", inventory.transform)),
            ("audioClips", new List<AudioClip> { Clip("ItemPick"), Clip("ItemCombine"), Clip("ItemWrong") }));
        // Texture is passed as a method group, giving five 32x32 textures named after the
        // highlighted cursors.
        Set(inventory.GetComponent<HighlightCraftingInventoryItem>(), "highlightedCursors",
            new[] { "Palka", "PugovkaBrown", "PugovkaRed", "Vetka", "KrukNitka" }.Select(Texture).ToList());

        // Hotspots are built with Obj rather than Ui, so their collider is sized here to 2 by 2
        // units around (x, y). The use argument becomes the hotspot's click interaction.
        GameObject Hotspot(string name, float x, float y, ActionList use)
        {
            GameObject go = Obj(name, null, typeof(Hotspot), typeof(Collider2D));
            go.transform.position = new Vector3(x, y, 0);
            go.GetComponent<Collider2D>().size = new Vector2(2, 2);
            go.GetComponent<Hotspot>().useInteraction = use;
            return go;
        }
        // When the target field is an enum, Set converts condition with Enum.Parse, so an unknown
        // name throws while the scene loads. conditionObject may be null, as it is for both tachka
        // highlights.
        void Highlight(GameObject hotspot, string cursor, string condition, SpriteRenderer conditionObject) =>
            With(hotspot.AddComponent<HighlightInventoryItem>(), ("targetCursor", Texture(cursor)), ("conditionType", condition), ("conditionObject", conditionObject));

        // The chair at (-6, -2) is referenced only as the NeedChair condition object of the shelf
        // directly above it at (-6, 1).
        SpriteRenderer chair = Renderer("Chair", null, "Chair", -6, -2);
        Highlight(Hotspot("Shelf", -6, 1, List("LookAtShelf", null, () => ant.SendMessage("ShowSpeech", 1))), "Palka", "NeedChair", chair);
        GameObject tachka = Hotspot("Tachka", 6, -3, List("LookAtTachka", null, () => ant.SendMessage("ShowSpeech", 2)));
        // The tachka gets two HighlightInventoryItem components, one per cursor, each with its own
        // condition.
        Highlight(tachka, "Palka", "NeedTachkaReady", null);
        Highlight(tachka, "Vetka", "None", null);

        // The flea's sprite, hiccup sound and the two scripts that use them all live on one object
        // at (3, 2), the same spot as FleaHotspot.
        GameObject flea = Obj("Flea", null, typeof(SpriteRenderer), typeof(AudioSource), typeof(FleaVolume), typeof(PlayCharacterSound));
        flea.transform.position = new Vector3(3, 2, 0);
        var fleaSprite = flea.GetComponent<SpriteRenderer>();
        fleaSprite.sprite = Sprite("Flea_hiccups_000");
        // Four hiccup frames, Flea_hiccups_000 to Flea_hiccups_003, over 2 seconds.
        Animator(flea, new RuntimeAnimatorController().Add("FleaHiccups", 2f, Sprites("Flea_hiccups_", 0, 3)).Loop("FleaHiccups"));
        var hiccups = flea.GetComponent<AudioSource>();
        // The 0.3 second hiccup source is shared by FleaVolume and PlayCharacterSound.
        // PlayCharacterSound's frameName equals the flea's starting sprite name.
        hiccups.clip = Clip("FleaHiccups", 0.3f);
        hiccups.volume = 0.8f;
        Highlight(Hotspot("FleaHotspot", 3, 2, List("LookAtFlea", null, () => ant.SendMessage("ShowSpeech", 3))), "Vetka", "FleaStopHiccups", fleaSprite);
        // A child of the flea holding a Sound with a 1 second AntVata clip. FleaVolume receives it
        // together with an action list that fires the ant's AntVata trigger.
        GameObject vata = Obj("VataSound", flea.transform, typeof(AudioSource), typeof(Sound));
        vata.GetComponent<AudioSource>().clip = Clip("AntVata", 1);
        // Names such as hleaHiccupsAS must match the script's declared field names exactly, since
        // Set looks them up by string. delayInSeconds is 120.
        With(flea.GetComponent<FleaVolume>(), ("hleaHiccupsAS", hiccups), ("delayInSeconds", 120f), ("antVataSound", vata.GetComponent<Sound>()),
            ("antVataInteraction", List("AntVataInEars", flea.transform, () => antAnimator.SetTrigger("AntVata"))));
        With(flea.GetComponent<PlayCharacterSound>(), ("character", fleaSprite), ("characterSound", hiccups), ("frameName", "Flea_hiccups_000"));

        // One 30 second clip, with Sound and StopSoundWhileAntWalking on the same object.
        GameObject crickets = Obj("Crickets", null, typeof(AudioSource), typeof(Sound), typeof(StopSoundWhileAntWalking));
        crickets.GetComponent<AudioSource>().clip = Clip("Crickets", 30);

        GameObject fatAnt = Obj("FatAnt", null, typeof(SpriteRenderer), typeof(FatAntController));
        fatAnt.transform.position = new Vector3(-3, 3, 0);
        fatAnt.GetComponent<SpriteRenderer>().sprite = Sprite("FatAnt_000");
        // SetSleep uses frames 180 to 299 (120 sprites over 8 s) and SetWakeUp uses frames 300 to
        // 329 (30 sprites over 2 s). The starting sprite FatAnt_000 is outside both ranges.
        Set(fatAnt.GetComponent<FatAntController>(), "animator",
            Animator(fatAnt, new RuntimeAnimatorController().Add("SetSleep", 8f, Sprites("FatAnt_", 180, 299)).Add("SetWakeUp", 2f, Sprites("FatAnt_", 300, 329))));
        GameObject snore = Obj("FatAntSnore", fatAnt.transform, typeof(AudioSource), typeof(PlayCharacterSound));
        snore.GetComponent<AudioSource>().clip = Clip("FatAntSnore", 0.5f);
        // frameName FatAnt_200 lies inside the SetSleep range of 180 to 299. The character is the
        // fat ant's renderer, not the snore object's own.
        With(snore.GetComponent<PlayCharacterSound>(), ("character", fatAnt.GetComponent<SpriteRenderer>()), ("characterSound", snore.GetComponent<AudioSource>()), ("frameName", "FatAnt_200"));
        GameObject kuchka = Hotspot("Kuchka2", -3, 1, List("LookAtKuchka", null, () => ant.SendMessage("ShowSpeech", 4)));
        // The Kuchka2 hotspot at (-3, 1) sits two units below the fat ant at (-3, 3). Its
        // TakeKuchka2WhileAntSleep gets the fat ant's renderer as sleepedAnt.
        kuchka.AddComponent<TakeKuchka2WhileAntSleep>();
        Set(kuchka.GetComponent<TakeKuchka2WhileAntSleep>(), "sleepedAnt", fatAnt.GetComponent<SpriteRenderer>());
        // The inventory interaction for invID 0 runs two steps in order: PlayInventorySound with 0
        // to the inventory object, then RemoveKuchkaHint with 2 to the ant.
        kuchka.GetComponent<Hotspot>().invButtons.Add(new InvInteraction { invID = 0, interaction = List("TakeKuchka2", null, () =>
        {
            inventory.SendMessage("PlayInventorySound", 0);
            ant.SendMessage("RemoveKuchkaHint", 2);
        }) });

        // SpiderDropSync gets the spider's renderer and animator plus the drop's animator, which
        // has three 12-frame, one-second states.
        GameObject spider = Obj("Spider", null, typeof(SpriteRenderer), typeof(SpiderDropSync));
        spider.GetComponent<SpriteRenderer>().sprite = Sprite("SPIDER_Idle_000");
        GameObject drop = Obj("SpiderDrop", null, typeof(SpriteRenderer));
        // Loop receives the four spider states in the order idle, dance 1, idle again, dance 3.
        // SpiderIdle and SpiderIdleAgain use the same 24 frames under two names.
        With(spider.GetComponent<SpiderDropSync>(), ("spiderSprite", spider.GetComponent<SpriteRenderer>()),
            ("spiderAnimator", Animator(spider, new RuntimeAnimatorController().Add("SpiderIdle", 2f, Sprites("SPIDER_Idle_", 0, 23)).Add("SpiderIdleAgain", 2f, Sprites("SPIDER_Idle_", 0, 23))
                .Add("SpiderDance1", 2f, Sprites("SpiderDance1_", 0, 23)).Add("SpiderDance3", 2f, Sprites("SpiderDance3_", 0, 23)).Loop("SpiderIdle", "SpiderDance1", "SpiderIdleAgain", "SpiderDance3"))),
            ("dropAnimator", Animator(drop, new RuntimeAnimatorController().Add("DropSpider0", 1f, Sprites("Drop0_", 0, 11)).Add("DropSpider1", 1f, Sprites("Drop1_", 0, 11)).Add("DropSpider3", 1f, Sprites("Drop3_", 0, 11)))));

        // The video object starts inactive. CustomVideoPlayer receives it as videoplayerObject.
        GameObject cutscene = Obj("CutsceneVideo", null, typeof(VideoPlayer));
        var wardenVideo = new VideoClip("WardenCutscene", 10);
        cutscene.GetComponent<VideoPlayer>().clip = wardenVideo;
        cutscene.SetActive(false);
        GameObject cutscenePlayer = Obj("CutscenePlayer", null, typeof(CustomVideoPlayer));
        With(cutscenePlayer.GetComponent<CustomVideoPlayer>(), ("videoplayerObject", cutscene), ("offWhileVideoPlaying", background.gameObject));
        // The cutscene runs three steps: PlayVideo, a wait as long as the clip (10 seconds here),
        // then StopVideo. The wait reads wardenVideo.length, so changing the clip length changes
        // the wait with it.
        ActionList wardenCutscene = List("WardenCutscene", null, () => cutscenePlayer.SendMessage("PlayVideo"), ActionList.Wait((float)wardenVideo.length), () => cutscenePlayer.SendMessage("StopVideo"));
        wardenCutscene.isCutscene = true;
        GameObject warden = Hotspot("Warden", 8, 0, wardenCutscene);
        warden.AddComponent<WardenDistracted>();
        // The scene change is wrapped in one action list, so the same instance serves both the
        // Exit hotspot's click and its HotspotDoubleClick.
        ActionList toTitles = List("GoToTitles", null, () => KickStarter.sceneChanger.ChangeScene(new SceneInfo("Titles", 4), false, true));
        GameObject exit = Hotspot("Exit", 9, -3, toTitles);
        With(exit.AddComponent<HotspotDoubleClick>(), ("interaction", toTitles));
        // The marker is moved to (9, -3), the exit hotspot's own position.
        exit.GetComponent<Hotspot>().walkToMarker = Obj("ExitMarker", null, typeof(Marker)).GetComponent<Marker>();
        exit.GetComponent<Hotspot>().walkToMarker.transform.position = new Vector3(9, -3, 0);
        // A trigger collider at (4, -3). Its action list sets global booleans 21 and 34 and local
        // variable 8 to 1, which relies on the eleven local variables created at the top.
        GameObject introDone = Obj("IntroDoneTrigger", null, typeof(Collider2D), typeof(AC_Trigger), typeof(TriggerStateController));
        introDone.transform.position = new Vector3(4, -3, 0);
        introDone.GetComponent<Collider2D>().isTrigger = true;
        introDone.GetComponent<AC_Trigger>().interaction = List("IntroductionDone", introDone.transform, () =>
        {
            GlobalVariables.SetBooleanValue(21, true);
            GlobalVariables.SetBooleanValue(34, true);
            KickStarter.localVariables.localVars[8].SetValue(1, SetVarMethod.SetValue);
        });

        // The ActiveZone renderer sits at (6, -3), the same position as the Tachka hotspot.
        Set(Obj("ActiveZone", null, typeof(ActiveZone)).GetComponent<ActiveZone>(), "zoneRenderer", Renderer("ZoneLight", null, "ActiveZoneLight", 6, -3));
        Obj("WalkCursor", null, typeof(WalkCursorManager));
        // Runs last and leaves the tutorial panel it builds inactive.
        Tutorial(ant);
    }

    // The ant's hint, speech and thought bubbles, its hotspot, and its reactions.
    private static void Ant(GameObject ant, SpriteRenderer antSprite, Animator antAnimator, Func<string, AudioClip, AudioSource> sound)
    {
        // Two parts: AntHotspot on the ant itself, and a child object with its own Hotspot and
        // collider whose click sends ShowHint to the ant. AntHotspot receives both transforms.
        ant.AddComponent<AntHotspot>();
        GameObject hotspot = Obj("AntHotspot", ant.transform, typeof(Hotspot), typeof(Collider2D));
        hotspot.GetComponent<Hotspot>().useInteraction = List("AntClick", hotspot.transform, () => ant.SendMessage("ShowHint"));
        With(ant.GetComponent<AntHotspot>(), ("antTransform", ant.transform), ("antHotspotTransform", hotspot.transform));

        // The hint renderer sits 2 units above the ant at sorting order 5. It starts inactive with
        // no sprite.
        GameObject hintParent = Obj("HintParent", ant.transform);
        SpriteRenderer hintContent = Renderer("HintContent", hintParent.transform, null, 0, 2);
        hintContent.sortingOrder = 5;
        hintContent.gameObject.SetActive(false);
        // The TextMesh starts at alpha 0, fully transparent. SpriteText is given this same
        // TextMesh.
        GameObject timer = Obj("HintTimer", hintContent.transform, typeof(TextMesh), typeof(Renderer), typeof(SpriteText));
        var textMesh = timer.GetComponent<TextMesh>();
        textMesh.color = new Color(1, 1, 1, 0);
        timer.GetComponent<SpriteText>().textMesh = textMesh;
        // One start clip and one stop clip, 0.3 s each, shared by the hint manager and the speech
        // component.
        AudioClip start = Clip("BubbleStart", 0.3f), stop = Clip("BubbleStop", 0.3f);
        // Builds 24 hints in a fixed order. Indices 0 to 5 are Hint01 to Hint06; 6 to 16 are
        // Hint08 to Hint18, since Range(8, 11) counts eleven numbers; 17 to 23 are Hint07, Hint07,
        // Hint19, Hint07, Hint33, Hint33, Hint20. Repeated names still get separate Hint objects
        // and sprites.
        var hints = Enumerable.Range(1, 6).Concat(Enumerable.Range(8, 11)).Select(n => n.ToString("00"))
            .Concat(new[] { "07", "07", "19", "07", "33", "33", "20" }).Select(n => new Hint { hintSprite = Sprite("Hint" + n) }).ToList();
        // Two action-list assets. Each fires an animator trigger, then sends a sound message to
        // the ant.
        var reactions = new List<ScriptableObject>
        {
            Asset("ReactionThink", () => antAnimator.SetTrigger("AntThink"), () => ant.SendMessage("PlayAudioAntThink")),
            Asset("ReactionFacepalm", () => antAnimator.SetTrigger("AntFacepalm"), () => ant.SendMessage("PlayAudioAntFacepalm")),
        };

        // The speech renderer sits 2 units above the ant, inactive and with no sprite.
        GameObject speechParent = Obj("SpeechParent", ant.transform);
        SpriteRenderer speechContent = Renderer("SpeechContent", speechParent.transform, null, 0, 2);
        speechContent.gameObject.SetActive(false);
        // The thought renderer is parented directly to the ant, unlike the hint and speech
        // renderers, which have their own parent objects.
        SpriteRenderer thought = Renderer("ThoughtContent", ant.transform, "Thought00", 0, 2);
        thought.gameObject.SetActive(false);
        // With returns its argument, so bubble keeps the AntBubble type for the fields below.
        var bubble = With(ant.AddComponent<AntBubble>(), ("thoughtContent", thought));
        // AntSpeech is added before the manager but filled after it, because each holds a
        // reference to the other.
        var speech = ant.AddComponent<AntSpeech>();
        // hintAnimator is a new Animator on the hint renderer with no controller. The two
        // controllers given to the manager are empty, and timeBeforeNextHint is 3.
        var manager = With(ant.AddComponent<AntHintsManager>(), ("antTransform", ant.transform), ("hintParent", hintParent.transform), ("hintContent", hintContent),
            ("hintHotspot", hotspot.GetComponent<Hotspot>()), ("allHints", hints), ("hintAnimator", Animator(hintContent.gameObject, null)),
            ("hintAnimatorController", new RuntimeAnimatorController()), ("hintTimeAnimatorController", new RuntimeAnimatorController()),
            ("timeBackground", Sprite("HintTimeBackground")), ("timeBeforeNextHint", 3f), ("spriteText", timer.GetComponent<SpriteText>()),
            ("audioSource", sound("HintSound", null)), ("startAudioClip", start), ("stopAudioClip", stop), ("antReactions", reactions), ("antSpeech", speech), ("antBubble", bubble));
        // Five speech sprites, Speech00 to Speech04. The speech component shares the hint
        // manager's start and stop clips and its bubble.
        With(speech, ("antTransform", ant.transform), ("speechContent", speechContent), ("speechParent", speechParent.transform),
            ("allSpeeches", Enumerable.Range(0, 5).Select(i => Sprite("Speech0" + i)).ToList()), ("audioSource", sound("SpeechSound", null)),
            ("startAudioClip", start), ("stopAudioClip", stop), ("antBubble", bubble), ("antHintsManager", manager));
        // Nine 1 second reaction clips, each named "Ant" plus the word, kept in the listed order.
        With(ant.AddComponent<AntReactions>(), ("audioSource", sound("AntReactionSound", null)), ("antSpriteRenderer", antSprite),
            ("audioClips", new[] { "Clapping", "Coocoo", "EyeBrow", "Eye", "Face", "RolledEyes", "Think", "Facepalm", "Suka" }.Select(n => Clip("Ant" + n)).ToList()));
    }

    // The first-run tutorial panel with its help pages and their animations.
    private static void Tutorial(GameObject ant)
    {
        // A full 1920x1080 canvas centred at (960, 540) at sorting order 30. That is above the
        // menu canvas's 20 and below the gamepad cursor's 100.
        GameObject canvas = Ui("TutorialCanvas", null, 960, 540, 1920, 1080, typeof(Canvas), typeof(TutorialController));
        canvas.GetComponent<Canvas>().sortingOrder = 30;
        GameObject panel = Ui("TutorialPanel", canvas.transform, 960, 540, 1400, 900, typeof(Image), typeof(HelpMessageController));
        Set(canvas.GetComponent<TutorialController>(), "panel", panel);
        var pages = new List<Image>();
        var points = new List<Image>();
        var pointButtons = new List<Button>();
        // Builds three pages and three points; only page 0 and point 0's fill start active. The
        // points sit at x = 860, 960 and 1060, 100 apart.
        for (int i = 0; i < 3; i++)
        {
            pages.Add(Ui("Page" + i, panel.transform, 960, 560, 1200, 600, typeof(Image)).GetComponent<Image>());
            pages[i].sprite = Sprite("TutorialPage" + i);
            pages[i].gameObject.SetActive(i == 0);
            // Each point gets a Button and a 40x40 collider sized by Ui. Its fill image is a
            // separate 30x30 child at the same centre.
            GameObject point = Ui("Point" + i, panel.transform, 860 + i * 100, 200, 40, 40, typeof(Image), typeof(Button), typeof(Collider2D));
            pointButtons.Add(point.GetComponent<Button>());
            points.Add(Ui("Fill" + i, point.transform, 860 + i * 100, 200, 30, 30, typeof(Image)).GetComponent<Image>());
            points[i].gameObject.SetActive(i == 0);
        }
        // Button already adds an EventTrigger, so On attaches the hover entries to it instead of
        // adding another.
        Button next = Button("NextButton", panel.transform, "Continue", 1500, 140, 200, 80);
        Button close = Button("CloseButton", panel.transform, "Back", 1600, 940, 120, 80);
        foreach (Button button in new[] { next, close })
        {
            var scale = button.gameObject.AddComponent<ButtonScale>();
            On(button.gameObject, EventTriggerType.PointerEnter, _ => scale.OnMouseEnterScale());
            On(button.gameObject, EventTriggerType.PointerExit, _ => scale.OnMouseExitScale());
        }
        // pages, points and pointButtons are filled in the same loop, so index i refers to the
        // same step in all three lists.
        With(panel.GetComponent<HelpMessageController>(), ("tutorialPanel", panel), ("tutorialContents", pages), ("tutorialFillPoints", points),
            ("tutorialPointsButton", pointButtons), ("nextButton", next), ("closeButton", close));

        // The first page's animation has one 4.5 second StartTutorial state, its speech image and
        // the two cursor sprites.
        GameObject first = Ui("TutorialAnt", pages[0].transform, 960, 560, 400, 400, typeof(Image), typeof(TutorialAnimationFirst));
        GameObject firstSpeech = Ui("TutorialSpeech", first.transform, 1100, 700, 300, 150, typeof(Image));
        firstSpeech.GetComponent<Image>().sprite = Sprite("TutorialSpeech");
        With(first.GetComponent<TutorialAnimationFirst>(), ("helpController", panel.GetComponent<HelpMessageController>()),
            ("animator", Animator(first, new RuntimeAnimatorController().Add("StartTutorial", 4.5f))), ("speech", firstSpeech),
            ("cursorHandSprite", Sprite("CursorHand")), ("cursorQuestionSprite", Sprite("CursorQuestion")));
        // On the second page the speech starts hidden, and the animator has two 1.2 second states.
        GameObject second = Ui("TutorialAnt2", pages[1].transform, 960, 560, 400, 400, typeof(Image), typeof(TutorialAnimationFirst2));
        GameObject secondSpeech = Ui("TutorialSpeech2", second.transform, 1100, 700, 300, 150, typeof(Image));
        secondSpeech.GetComponent<Image>().sprite = Sprite("TutorialSpeech2");
        secondSpeech.SetActive(false);
        With(second.GetComponent<TutorialAnimationFirst2>(), ("speech", secondSpeech),
            ("animator", Animator(second, new RuntimeAnimatorController().Add("StartTutorial", 1.2f).Add("StartTutorialShield", 1.2f))));
        // The panel ends inactive; TutorialController holds it in its panel field.
        panel.SetActive(false);
    }
}
