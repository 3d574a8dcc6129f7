/*
 * Tests the pause panel's settings, reached after 12 seconds from the start scene: volumes,
 * language cycle, cursor size, windowed mode, zone light, cursor speed, resolutions, and the input
 * method with its confirmation timer. It also checks what survives a new game and a restart. A
 * second test looks strings up in LocalizationManager, picks fonts per language index, and picks
 * the language from the system culture. The third moves the gamepad Cursor image with axes and
 * presses controls under its tip with InteractionA.
 */
using System.Linq;
using AC;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : World
{
    /// <summary>
    /// The gamepad cursor image, which is why the system cursor is written out in full as
    /// UnityEngine.Cursor below.
    /// </summary>
    private static Image Cursor => Get<Image>("Cursor");

    // Puts the gamepad cursor's tip, its top left corner, on a screen point.
    private static void PointAt(float x, float y)
    {
        Vector2 size = Cursor.rectTransform.sizeDelta;
        // With a 40 by 40 cursor, PointAt(960, 560) puts its centre at (980, 540), which puts the
        // top left corner at (960, 560).
        Cursor.transform.position = new Vector3(x + size.x / 2, y - size.y / 2, 0);
        Host.Frame();
    }

    private static void OpenSettings()
    {
        Run(12f);
        Get<Button>("SettingsButton").onClick.Invoke();
        Run(1f);
    }

    [Fact]
    public void SettingsKeepVolumesLanguageCursorScreenAndInput()
    {
        OpenSettings();
        Get<Slider>("MusicSlider").value = 0.3f;
        Get<Slider>("SFXSlider").value = 0.5f;
        // Both values must appear on PausePanel and in the toolkit's Options, which is read by
        // reflection.
        Assert.Equal((0.3f, 0.5f), (PausePanel.MusicVolume, PausePanel.SFXVolume));
        Assert.Equal((0.3f, 0.5f), (Volume(SoundType.Music), Volume(SoundType.SFX)));

        // The cycle wraps. One step from English reaches Ukrainian, and six more reach a language
        // drawn with CJKFont. Eight back lands on Finnish, and one forward from Finnish returns to
        // English.
        Get<Button>("LanguageNext").onClick.Invoke();
        Assert.Equal("Ukrainian", Get<Text>("LanguageName").text);
        Assert.Equal("Налаштування", Get<Text>("Settings Text").text);
        for (int i = 0; i < 6; i++) Get<Button>("LanguageNext").onClick.Invoke();
        Assert.Equal("设置", Get<Text>("Settings Text").text);
        Assert.Equal("CJKFont", Get<Text>("Settings Text").font.name);
        for (int i = 0; i < 8; i++) Get<Button>("LanguagePrevious").onClick.Invoke();
        Assert.Equal("Finnish", Get<Text>("LanguageName").text);
        Get<Button>("LanguageNext").onClick.Invoke();
        Assert.Equal("English", Get<Text>("LanguageName").text);

        Get<Toggle>("CursorSize3").isOn = true;
        Assert.Equal(2, PausePanel.CursorSizeIndex);
        Assert.False(Get<Toggle>("CursorSize1").isOn || Get<Toggle>("CursorSize2").isOn);
        // Unchecking the chosen size is refused, so the toggles behave as a group. The third
        // toggle gives index 2, walk icon size 0.05 and a cursor width of 38.4.
        Get<Toggle>("CursorSize3").isOn = false;
        Assert.True(Get<Toggle>("CursorSize3").isOn);
        Assert.Equal(0.05f, KickStarter.cursorManager.walkIcon.size);
        Assert.Equal(38.4f, Cursor.rectTransform.sizeDelta.x, 3);
        Get<Toggle>("WindowedToggle").isOn = true;
        Assert.False(Screen.fullScreen);
        Get<Toggle>("LightUpToggle").isOn = false;
        Assert.False(ActiveZone.ActiveZoneEnabled);
        Get<Slider>("CursorSpeedSlider").value = 7f;
        Assert.Equal(7f, KickStarter.playerInput.cursorMoveSpeed);

        var resolutions = Get<Dropdown>("ResolutionDropdown");
        Assert.Equal(new[] { "1024 x 576", "1280 x 720", "1280 x 800", "1366 x 768", "1440 x 900", "1600 x 900", "1680 x 1050", "1920 x 1080" }, resolutions.options.Select(o => o.text));
        // Index 3 of the eight listed entries must set the screen to 1366 x 768.
        resolutions.value = 3;
        Assert.Equal((1366, 768), (Screen.width, Screen.height));

        PausePanel.instance.togglesInput[0].isOn = true;
        Assert.Equal((InputMethod.MouseAndKeyboard, 0), (KickStarter.settingsManager.inputMethod, PausePanel.CursorInputMethod));
        Assert.False(Active("Cursor"));
        // The second input toggle opens a confirmation panel whose timer reads 5 at 5.1 seconds.
        // Left unanswered, the panel closes by 10.6 seconds and the choice reverts to mouse and
        // keyboard.
        PausePanel.instance.togglesInput[1].isOn = true;
        Assert.True(Active("ConfirmControllerPanel"));
        Run(5.1f);
        Assert.Equal("5", Get<Text>("Timer").text);
        Run(5.5f);
        Assert.False(Active("ConfirmControllerPanel"));
        Assert.True(PausePanel.instance.togglesInput[0].isOn);
        Assert.Equal(InputMethod.MouseAndKeyboard, KickStarter.settingsManager.inputMethod);

        // Three Space presses must get through to 1_LOCATION, where the zone light must stay off
        // as set.
        Get<Button>("NewGameButton").onClick.Invoke();
        Run(5.2f);
        for (int i = 0; i < 3; i++)
        {
            Host.Press("Space");
            Run(0.5f);
        }
        Assert.Equal("1_LOCATION", Scene);
        Assert.False(Get<SpriteRenderer>("ZoneLight").enabled);
        Assert.False(Get<Toggle>("LightUpToggle").isOn);

        Restart();
        Run(1f);
        Assert.Equal(InputMethod.MouseAndKeyboard, KickStarter.settingsManager.inputMethod);
        // No KickStarter initialisation message may have been logged during the restart.
        Assert.False(Logged("KickStarter not initiaized"));
    }

    [Fact]
    public void TheTableIsLookedUpIgnoringCaseAndPunctuationWithFallbacks()
    {
        Host.Frame();
        LocalizationManager table = LocalizationManager.instance;
        Assert.Equal("Somewhere under an old oak lives a small ant.", table.GetLocalizedString("Subtitles1"));
        PausePanel.LanguageIndex = 4;
        // "NEW GAME!" must match its key at index 4 despite differing in case and punctuation.
        Assert.Equal("Nuova partita", table.GetLocalizedString("NEW GAME!"));
        PausePanel.LanguageIndex = 1;
        // At index 1, Subtitles2 must come back as the English line.
        Assert.Equal("Every ant in the colony carries, digs and builds.", table.GetLocalizedString("Subtitles2"));
        // Strings not in the table, and punctuation alone, come back unchanged.
        Assert.Equal("Not in the table", table.GetLocalizedString("Not in the table"));
        Assert.Equal("...", table.GetLocalizedString("..."));
        // Index 0 and index 12 give AntFont, index 6 with true gives MyriadPro, and indexes 7 and
        // 10 give CJKFont.
        Assert.Equal(new[] { "AntFont", "MyriadPro", "CJKFont", "CJKFont", "AntFont" },
            new[] { table.GetFont(0, false), table.GetFont(6, true), table.GetFont(7, true), table.GetFont(10, false), table.GetFont(12, false) }.Select(f => f.name));

        // With no saved language and the culture set to de-DE, reloading must pick index 3,
        // German.
        PlayerPrefs.DeleteKey("LanguageIndex");
        System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
        Scenes.Load(data);
        Host.Frame();
        Assert.Equal(3, PausePanel.LanguageIndex);
        Assert.Equal("German", Get<Text>("LanguageName").text);
    }

    [Fact]
    public void TheGamepadCursorMovesHoversAndUsesTheControlsAtItsTip()
    {
        Run(12f);
        Assert.True(Active("Cursor"));
        Assert.False(UnityEngine.Cursor.visible);
        Vector3 start = Cursor.transform.localPosition;
        Host.Axis("CursorVertical", 1);
        Host.Frame();
        // One frame at full vertical axis moves the cursor 4 / 1080 * 5000, about 18.52 units. The
        // fine horizontal axis moves it 0.4 / 1920 * 5000, about 1.04 units.
        Assert.Equal(4f / 1080 * 5000, Cursor.transform.localPosition.y - start.y, 2);
        Host.Axis("CursorVertical", 0);
        Host.Axis("CursorBitHorizontal", 1);
        Host.Frame();
        Assert.Equal(0.4f / 1920 * 5000, Cursor.transform.localPosition.x - start.x, 2);
        Host.Axis("CursorBitHorizontal", 0);
        Host.Axis("CursorHorizontal", -1);
        Run(4f);
        Host.Axis("CursorHorizontal", 0);
        // Four seconds of full left axis must leave the cursor stopped at x -960.
        Assert.Equal(-960f, Cursor.transform.localPosition.x);

        PointAt(960, 560);
        // Hovering must play the Hover clip and scale the settings button to 1.5.
        Assert.Equal("Hover", Get<AudioSource>("UISound").clip.name);
        Assert.Equal(1.5f, Get<Button>("SettingsButton").transform.localScale.x);
        Host.Press("InteractionA");
        Run(1f);
        Assert.True(Active("SettingsPanel"));
        PointAt(1380, 920);
        Assert.Equal(1f, Get<Button>("CloseSettingsButton").colors.normalColor.a);
        PointAt(860, 520);
        Host.Press("InteractionA");
        Assert.True(Get<Toggle>("WindowedToggle").isOn);
        PointAt(1060, 730);
        Host.Press("InteractionA");
        Assert.Equal(0.55f, Get<Slider>("SFXSlider").value, 2);
        PointAt(1060, 320);
        Host.Press("InteractionA");
        // The opened list must sort at 50, above its blocker at 19.
        Assert.Equal(50, Get<Canvas>("Dropdown List").sortingOrder);
        Assert.Equal(19, Get<Canvas>("Blocker").sortingOrder);
        Host.Axis("ScrollUp", -1);
        Run(0.5f);
        // Half a second of scrolling moves the list to the middle. Picking the entry at (1060,
        // 220) then closes the list and applies 1366 x 768.
        Assert.Equal(0.5f, Get<ScrollRect>("Dropdown List").normalizedPosition.y, 1);
        Host.Axis("ScrollUp", 0);
        PointAt(1060, 220);
        Host.Press("InteractionA");
        Assert.False(Active("Dropdown List"));
        Assert.Equal((1366, 768), (Screen.width, Screen.height));
        Host.Press("InteractionB");
        // After InteractionB, the control at (960, 160) must open the gamepad settings panel.
        PointAt(960, 160);
        Host.Press("InteractionA");
        Run(1f);
        Assert.True(Active("GamepadSettingsPanel"));
    }
}
