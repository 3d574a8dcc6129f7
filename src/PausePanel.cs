using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using AC;
using UnityEngine.SceneManagement;

public class PausePanel : MonoBehaviour
{
    private enum Languages
    {
        English,
        Ukrainian,   
        Russian,  
        German,
        Italian,  
        French,
        Spanish,
        SimplifiedChinese,   
        TraditionalChinese,    
        Japanese, 
        Korean,   
        BrazilianPortugese,
        Finnish
    }

    [SerializeField] private GameObject pausePanel;
    [SerializeField] private Image logo;
    [SerializeField] private Image savingLogo;
    [Header("Audio")]
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioSource audioSourceMusic;
    [SerializeField] private AudioClip openSound;
    [SerializeField] private AudioClip errorSound;
    [SerializeField] private List<AudioClip> clickSounds;
    [SerializeField] private List<AudioClip> antSounds;
    [Header("Panels")]
    [SerializeField] private GameObject buttonsPanel;
    [SerializeField] private GameObject settingsPanel;
    [SerializeField] private GameObject aboutPanel;
    [SerializeField] private GameObject gamepadSettingsPanel;
    [SerializeField] private GameObject newGamePanel;
    [SerializeField] private GameObject exitGamePanel;
    [SerializeField] private ConfirmControllerPanel confirmControllerPanel;
    [Header("Buttons")]
    [SerializeField] private Button continueButton;
    [SerializeField] private Button newGameButton;
    [SerializeField] private Button confirmNewGameButton;
    [SerializeField] private Button cancelNewGameButton;
    [SerializeField] private Button settingsButton;
    [SerializeField] private Button aboutButton;
    [SerializeField] private Button exitButton;
    [SerializeField] private Button confirmExitButton;
    [SerializeField] private Button cancelExitButton;
    [SerializeField] private Button closeSettingsButton;
    [SerializeField] private Button closeAboutButton;
    [SerializeField] private Button closeGamepadSettingsButton;
    [SerializeField] private Button gamepadSettingsButton;
    [Header("Texts")]
    [SerializeField] private Text languageName;
    [SerializeField] private Text newGameButtonText;
    [Header("Sprites")]
    [SerializeField] private List<Sprite> cursors;
    [Header("Toggles")]
    [SerializeField] private List<Toggle> togglesCursor;
    [SerializeField] private Toggle toggleWindowed;
    [SerializeField] public List<Toggle> togglesInput;
    [SerializeField] private Toggle toggleLightUp;
    [Header("Drop Down")]
    [SerializeField] public Dropdown resolutionsDropDown;
    [Header("Sliders")]
    [SerializeField] private Slider musicSlider;
    [SerializeField] private Slider sfxSlider;
    [SerializeField] private Slider cursorSpeedSlider;
    [Header("Ant")]
    [SerializeField] private List<Image> antParts;
    private List<Sound> sounds = new List<Sound>();
    private bool initialization;
    private bool processing;
    private Texture2D cursorTexture;
    public static PausePanel instance;

    private void Awake()
    {
        instance = this;
        initialization = true;

        DontDestroyOnLoad(pausePanel);

        FadeUI(false);

        continueButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            StartCoroutine(SetPausePanelState(false));
        });

        newGameButton.onClick.AddListener(() =>
        {
            if (!AutoSave.HasSavedGame())
                confirmNewGameButton.onClick.Invoke();
            else
            {
                PlayOnClickSound(false, 0);
                exitGamePanel.SetActive(false);
                newGamePanel.SetActive(true);
            }
        });

        confirmNewGameButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            StartCoroutine(SetPausePanelState(false));
            KickStarter.TurnOnAC();
            MainMenuController.shouldStartNewGame = true;
            // clear
            KickStarter.ResetPlayer(KickStarter.settingsManager.GetDefaultPlayer(), KickStarter.settingsManager.GetDefaultPlayerID());
            KickStarter.saveSystem.ClearAllData();
            KickStarter.levelStorage.ClearAllLevelData();
            KickStarter.runtimeInventory.OnStart();
            KickStarter.runtimeVariables.OnStart();
            // restart
            KickStarter.stateHandler.CanGlobalOnStart();
            DeletePlayerPrefs();
            AutoSave.StartNewGame();
        });

        cancelNewGameButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
        });

        settingsButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            StartCoroutine(ShowSettingsPanel(settingsPanel, buttonsPanel));
            exitGamePanel.SetActive(false);
            newGamePanel.SetActive(false);
        });

        closeSettingsButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            StartCoroutine(ShowSettingsPanel(buttonsPanel, settingsPanel));
        });

        closeAboutButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            StartCoroutine(ShowSettingsPanel(buttonsPanel, aboutPanel));
        });

        aboutButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            exitGamePanel.SetActive(false);
            newGamePanel.SetActive(false);
            StartCoroutine(ShowSettingsPanel(aboutPanel, buttonsPanel));
        });

        closeGamepadSettingsButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            StartCoroutine(ShowSettingsPanel(settingsPanel, gamepadSettingsPanel));
        });

        gamepadSettingsButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            StartCoroutine(ShowSettingsPanel(gamepadSettingsPanel, settingsPanel));
        });

        exitButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            exitGamePanel.SetActive(true);
            newGamePanel.SetActive(false);
        });

        confirmExitButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
            Application.Quit();
        });

        cancelExitButton.onClick.AddListener(() =>
        {
            PlayOnClickSound(false, 0);
        });

        musicSlider.value = MusicVolume;
        sfxSlider.value = SFXVolume;

        if (LanguageIndex == -1)
            LanguageIndex = LocalizationManager.GetLanguageIndex();

        languageName.text = ((Languages)LanguageIndex).ToString();

        foreach (var toggleCursor in togglesCursor)
            toggleCursor.onValueChanged.AddListener((isOn) =>
            {
                var cursorsSizes = new List<float>()
                {
                    0.025f, //1
                    0.033f, //2
                    0.05f //3
                };

                if (isOn)
                {
                    PlayOnClickSound(false, 0);
                    CursorSizeIndex = togglesCursor.IndexOf(toggleCursor);
                    foreach (var item in KickStarter.cursorManager.cursorIcons)
                        item.size = cursorsSizes[CursorSizeIndex];

                    KickStarter.cursorManager.walkIcon.size = cursorsSizes[CursorSizeIndex];
                    KickStarter.cursorManager.pointerIcon.size = cursorsSizes[CursorSizeIndex];
                    KickStarter.cursorManager.waitIcon.size = cursorsSizes[CursorSizeIndex];

                    if (KickStarter.settingsManager.inputMethod == InputMethod.MouseAndKeyboard)
                        CreateCursor();
                    else
                        Singleton<CustomGamepadController>.Instance.CreateCursor();
                }
            });

        togglesCursor[CursorSizeIndex].isOn = true;
        togglesCursor[CursorSizeIndex].onValueChanged.Invoke(true);


        toggleWindowed.onValueChanged.AddListener((isOn) =>
        {
            PlayOnClickSound(false, 0);
            Screen.fullScreen = !isOn;
        });

        toggleWindowed.isOn = !Screen.fullScreen;
        toggleWindowed.onValueChanged.Invoke(!Screen.fullScreen);

        toggleLightUp.onValueChanged.AddListener((isOn) =>
            ActiveZone.ActiveZoneEnabled = isOn
        );
        toggleLightUp.isOn = ActiveZone.ActiveZoneEnabled;
        toggleLightUp.onValueChanged.Invoke(ActiveZone.ActiveZoneEnabled);

        foreach (var item in togglesInput)
        {
            item.onValueChanged.AddListener((isOn) =>
            {
                if (!isOn)
                    return;

                CursorInputMethod = togglesInput.IndexOf(item);
                if (CursorInputMethod == 0)
                {
                    PlayOnClickSound(false, 0);
                    KickStarter.settingsManager.inputMethod = InputMethod.MouseAndKeyboard;
                    gamepadSettingsButton.gameObject.SetActive(false);
                    Singleton<CustomGamepadController>.Instance.Hide();
                    CreateCursor();
                }
                else if (CursorInputMethod == 1)
                {
                    PlayOnClickSound(false, 0);
                    if (!initialization)
                    {
                        if (KickStarter.settingsManager.inputMethod == InputMethod.MouseAndKeyboard)
                            confirmControllerPanel.Show();
                        else
                            gamepadSettingsButton.onClick.Invoke();
                    }

                    KickStarter.settingsManager.inputMethod = InputMethod.KeyboardOrController;
                    gamepadSettingsButton.gameObject.SetActive(true);
                    Singleton<CustomGamepadController>.Instance.Show();
                    Cursor.visible = false;
                }
            });
        }
        togglesInput[CursorInputMethod].isOn = true;
        togglesInput[CursorInputMethod].onValueChanged.Invoke(true);

        var resolutions = Screen.resolutions;
        resolutionsDropDown.ClearOptions();
        var stringResolutions = new List<string>();
        foreach (var resolution in resolutions)
        {
            if (resolution.width <= 1000 || resolution.height/(resolution.width/4) == 3) continue;

            var item = resolution.width + " x " + resolution.height;
            if (stringResolutions.Contains(item))
                continue;

            stringResolutions.Add(item);
            resolutionsDropDown.AddOptions(new List<string>() { item });

            if (resolution.width == Screen.width && resolution.height == Screen.height)
                resolutionsDropDown.value = resolutionsDropDown.options.Count() - 1;
        }

        resolutionsDropDown.onValueChanged.AddListener((index) =>
        {
            var parts = resolutionsDropDown.options[index].text.Replace(" x ", ",").Split(',');
            int width = 0;
            int height = 0;
            if (int.TryParse(parts[0], out width) && int.TryParse(parts[1], out height))
            {
                PlayOnClickSound(false, 0);
                Screen.SetResolution(width, height, Screen.fullScreen);
            }
        });

        cursorSpeedSlider.onValueChanged.AddListener((value) =>
        {
            KickStarter.playerInput.cursorMoveSpeed = value;
            CursorSpeedValue = value;
        });
        cursorSpeedSlider.value = CursorSpeedValue;

        //find new scene
        SceneManager.activeSceneChanged += (_, _) =>
        {
            sounds = FindObjectsOfType<Sound>().ToList();
            StartCoroutine(SetPausePanelState(false));
        };

        //finish initialization
        initialization = false;
    }

    private bool IsValidScene(Scene _scene) =>
        _scene.name != "Titles" && _scene.name != "MainMenu";

    private void DeletePlayerPrefs()
    {
        int languageIndex = LanguageIndex;
        float cursorSpeedValue = CursorSpeedValue;
        int cursorSizeIndex = CursorSizeIndex;
        int cursorInputMethod = CursorInputMethod;
        float musicVolume = MusicVolume;
        float sfxVolume = SFXVolume;
        PlayerPrefs.DeleteAll();
        LanguageIndex = languageIndex;
        CursorSpeedValue = cursorSpeedValue;
        CursorSizeIndex = cursorSizeIndex;
        CursorInputMethod = cursorInputMethod;
        MusicVolume = musicVolume;
        SFXVolume = sfxVolume;
    }

    private void Update()
    {
        //patch with shid
        if (nVidiaShieldManager.Instance != null && nVidiaShieldManager.Instance.activated)
            Cursor.visible = false;

        audioSource.volume = SFXVolume;
        audioSourceMusic.volume = MusicVolume;
        KickStarter.playerInput.cursorMoveSpeed = CursorSpeedValue;

        //patch with shid
        if (nVidiaShieldManager.Instance == null || !nVidiaShieldManager.Instance.activated)
            if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController &&
                Input.GetJoystickNames().Length == 0 && !confirmControllerPanel.gameObject.activeInHierarchy)
            {
                togglesInput[0].isOn = true;
                togglesInput[0].onValueChanged.Invoke(true);
                togglesInput[1].isOn = false;
                togglesInput[1].onValueChanged.Invoke(false);
            }

        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Menu"))
        {
            if (confirmControllerPanel.gameObject.activeInHierarchy ||
                GlobalVariables.GetBooleanValue(36) ||
                SceneManager.GetActiveScene().name == "Titles" ||
                PlayerClimbingAnimation.IsClimbing() ||
                ((SceneManager.GetActiveScene().name == "1_LOCATION") && (!GlobalVariables.GetBooleanValue(21) || !GlobalVariables.GetBooleanValue(34) || KickStarter.localVariables.localVars[8].val == 0)))
            {
                audioSource.clip = errorSound;
                audioSource.Play();
                return;
            }

            if (SceneManager.GetActiveScene().name != "MainMenu" &&
                KickStarter.stateHandler.gameState != GameState.Cutscene &&
                IntroVideoPlayerController.IntroWasShowed)
            {
                StartCoroutine(SetPausePanelState(!pausePanel.activeInHierarchy));
            }
            else
            {
                audioSource.clip = errorSound;
                audioSource.Play();
            }
        }

        if (PanelEnabled() && Input.GetButtonDown("InteractionB") && !processing)
        {
            if (aboutPanel.activeSelf)
                StartCoroutine(ShowSettingsPanel(buttonsPanel, aboutPanel));
            if (settingsPanel.activeSelf)
                StartCoroutine(ShowSettingsPanel(buttonsPanel, settingsPanel));
            if (gamepadSettingsPanel.activeSelf)
                StartCoroutine(ShowSettingsPanel(settingsPanel, gamepadSettingsPanel));
            if (buttonsPanel.activeSelf && IntroVideoPlayerController.IntroWasShowed)
                StartCoroutine(SetPausePanelState(false));
        }
    }
    
    private bool busy;
    public IEnumerator SetPausePanelState(bool isVisible, bool saveGame = true, bool showSaveLogo = true)
    {
        if (busy)
            yield break;

        busy = true;

        KickStarter.runtimeInventory.selectedItem = null;
        continueButton.gameObject.SetActive(IsValidScene(SceneManager.GetActiveScene()));
        newGameButtonText.color = continueButton.gameObject.activeSelf ? Color.grey : Color.white;
        if (isVisible)
        {
            audioSource.clip = openSound;
            audioSource.Play();

            //Custom event
            CustomEventManager.OnPause.Invoke();

            yield return null;
            EventManager.OnFinishSaving += _TurnOffAC;
            if (saveGame)
                AutoSave.SaveGame();
            else
                EventManager.OnFinishSaving();
            

            //Show Panel Pause
            pausePanel.SetActive(true);
            FadeUI(true);
            StartCoroutine(ShowSaveLogo(showSaveLogo));
            if (SceneManager.GetActiveScene().name == "MainMenu")
                audioSourceMusic.Play();
            ShowCursor();
        }
        else
        {
            //Set default menu visibility
            audioSourceMusic.Stop();
            EventManager.OnFinishSaving -= _TurnOffAC;
            if (!GlobalVariables.GetBooleanValue(20))
                KickStarter.TurnOnAC();

            pausePanel.SetActive(false);
            Cursor.visible = true;
            FadeUI(false);
            settingsPanel.SetActive(false);
            aboutPanel.SetActive(false);
            gamepadSettingsPanel.SetActive(false);
            buttonsPanel.transform.localScale = Vector3.one;
            buttonsPanel.SetActive(true);
            newGamePanel.SetActive(false);
            exitGamePanel.SetActive(false);
            Singleton<CustomGamepadController>.Instance.Hide();

            StopAllCoroutines();
            // A panel swap stopped halfway leaves the panels ready for the next one.
            processing = false;
            Cursor.lockState = CursorLockMode.None;
        }

        busy = false;
    }

    private void _TurnOffAC()
    {
        KickStarter.TurnOffAC();
    }
    
    private IEnumerator ShowSettingsPanel(GameObject goIn, GameObject goOut)
    {
        processing = true;
        var coef = 0.1f;

        goOut.transform.localScale = Vector3.one;
        while (goOut.transform.localScale.x > 0)
        {
            goOut.transform.localScale -= Vector3.one * coef;
            yield return null;
        }

        goOut.gameObject.SetActive(false);

        goIn.transform.localScale = Vector3.zero;
        goIn.gameObject.SetActive(true);

        while (goIn.transform.localScale.x < 1)
        {
            goIn.transform.localScale += Vector3.one * coef;
            yield return null;
        }
        processing = false;
    }

    public void CreateCursor()
    {
        var sprite = cursors[CursorSizeIndex];
        Texture2D tex = new Texture2D((int)sprite.textureRect.width, (int)sprite.textureRect.height);
        var pixels = sprite.texture.GetPixels((int)sprite.textureRect.x, (int)sprite.textureRect.y, (int)sprite.textureRect.width, (int)sprite.textureRect.height);
        tex.SetPixels(pixels);
        tex.Apply();

        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        Cursor.SetCursor(tex, Vector2.zero, CursorMode.Auto);
        // The texture made for the cursor before is shown no more.
        if (cursorTexture != null)
            Destroy(cursorTexture);
        cursorTexture = tex;
    }

    public bool TryToSaveGame()
    {
        Debug.Log("TryToSaveGame");
        //Check block hidding
        if (confirmControllerPanel.gameObject.activeInHierarchy ||
            GlobalVariables.GetBooleanValue(36) ||
            SceneManager.GetActiveScene().name == "Titles" ||
            PlayerClimbingAnimation.IsClimbing() ||
            ((SceneManager.GetActiveScene().name == "1_LOCATION") && (!GlobalVariables.GetBooleanValue(21) || !GlobalVariables.GetBooleanValue(34) || KickStarter.localVariables.localVars[8].val == 0)))
            return false;

        if (SceneManager.GetActiveScene().name != "MainMenu" &&
            KickStarter.stateHandler.gameState != GameState.Cutscene &&
            IntroVideoPlayerController.IntroWasShowed)
        {
            AutoSave.SaveGame();
            return true;
        }
        return false;
    }

    public static float MusicVolume
    {
        get => PlayerPrefs.GetFloat("PlayerMusicVolume", 0.6f);
        set => PlayerPrefs.SetFloat("PlayerMusicVolume", value);
    }

    public static float SFXVolume
    {
        get => PlayerPrefs.GetFloat("PlayerSFXVolume", 0.9f);
        set => PlayerPrefs.SetFloat("PlayerSFXVolume", value);
    }

    public void OnMusicVolumeChanged()
    {
        //music
        MusicVolume = musicSlider.value;
        try
        {
            foreach (var item in sounds)
            {
                if (item.soundType == SoundType.Music)
                {
                    item.GetComponent<AudioSource>().volume = item.relativeVolume * musicSlider.value;
                    item.maxVolume = item.relativeVolume * musicSlider.value;
                }
            }
            KickStarter.options.SetVolume(SoundType.Music, musicSlider.value);
        }
        catch
        {
            Debug.Log("KickStarter not initiaized");
        }
    }

    public void OnSFXVolumeChanged()
    {
        //sfx 
        SFXVolume = sfxSlider.value;

        //sound
        foreach (var item in FindObjectsOfType<PlayCharacterSound>())
            item.OnSFXVolumeChanged();
        
        //sound
        try
        {
            foreach (var item in sounds)
            {
                if (item.soundType == SoundType.SFX || item.soundType == SoundType.Other || item.soundType == SoundType.Speech)
                {
                    item.GetComponent<AudioSource>().volume = item.relativeVolume * sfxSlider.value;
                    item.maxVolume = item.relativeVolume * sfxSlider.value;
                }
            }
            KickStarter.options.SetVolume(SoundType.SFX, SFXVolume);
        }
        catch
        {
            Debug.Log("KickStarter not initiaized");
        }
    }

    public void OnLanguageChanged(bool next)
    {
        PlayOnClickSound(false, 0);

        LanguageIndex += next ? 1 : -1;

        LanguageIndex = LanguageIndex < 0 ? 12 : LanguageIndex > 12 ? 0 : LanguageIndex;
        languageName.text = ((Languages)LanguageIndex).ToString();

        LocalizationManager.instance.onLocalizationChanged.Invoke();
    }

    public static int LanguageIndex
    {
        get => PlayerPrefs.GetInt("LanguageIndex", -1);
        set => PlayerPrefs.SetInt("LanguageIndex", value);
    }

    public static int CursorSizeIndex
    {
        get => PlayerPrefs.GetInt("CursorSize", 1);
        set => PlayerPrefs.SetInt("CursorSize", value);
    }

    // A first run starts with the gamepad; a saved choice is kept.
    public static int CursorInputMethod
    {
        get => PlayerPrefs.GetInt("CursorInputMethod", 1);
        set => PlayerPrefs.SetInt("CursorInputMethod", value);
    }

    public static float CursorSpeedValue
    {
        get => PlayerPrefs.GetFloat("CursorSpeedValue", 4f);
        set => PlayerPrefs.SetFloat("CursorSpeedValue", value);
    }

    public bool PanelEnabled()
    {
        return pausePanel.activeInHierarchy;
    }

    private void FadeUI(bool state)
    {
        logo.CrossFadeAlpha(state ? 1 : 0, state ? 1 : 0.001f, false);
        foreach (var item in buttonsPanel.GetComponentsInChildren<Text>())
            item.CrossFadeAlpha(state ? 1 : 0, state ? 1 : 0.001f, false);
        foreach (var item in antParts)
            item.CrossFadeAlpha(state ? 1 : 0, state ? 1 : 0.001f, false);

        if (!state)
        {
            // savingLogo
            savingLogo.CrossFadeAlpha(state ? 1 : 0, state ? 1 : 0.001f, false);
            savingLogo.gameObject.SetActive(false);
        }
    }

    private IEnumerator ShowSaveLogo(bool show)
    {
        if (!show)
            yield break;

        yield return new WaitForSeconds(1f);
        savingLogo.gameObject.SetActive(true);
        savingLogo.CrossFadeAlpha(1f, 1f, false);
    }

    public void PlayOnClickSound(bool isAntSound, int soundIndex, bool forcePlaying = false)
    {
        if (!forcePlaying)
            if (!pausePanel.activeInHierarchy) return;

        audioSource.clip = isAntSound ? antSounds[soundIndex] : clickSounds[soundIndex];
        audioSource.Play();
    }

    public void PlayOnEnterSound(AudioClip audioClip)
    {
        if (buttonsPanel.transform.localScale.x < 1)
            return;
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    public void ShowOnTitlesScreen()
    {
        StartCoroutine(SetPausePanelState(true));
    }

    private void ShowCursor()
    {
        if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
            Singleton<CustomGamepadController>.Instance.Show();
        else
            CreateCursor();
    }

    public void OnApplicationFocus(bool focus)
    {
        if (focus)
            ShowCursor();
    }
}
