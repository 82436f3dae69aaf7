/*
 * Drives the main menu as a state machine over its panels. Awake loads the localisation
 * dictionary, then Start runs Loading, which shows the init panel. Loading either stops there with
 * a notice, when internet is required but missing or energy is used up, or calls BackButton to
 * move from Init to Menu. PlayButton leads through an optional tutorial to the level list, or
 * straight into level 1. LoadLevel hands the chosen level to LevelsInfo behind a loading panel.
 * BackButton, also bound to Escape, steps each state back toward Menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public static MainMenu Instance;
    
    public enum State
    {
        Init,
        Menu,
        Tutorial,
        Settings,
        Levels,
        Loading,
        Exit
    }

    // Panels
    public GameObject initPanel;
    public GameObject mainPanel;
    public GameObject settingsPanel;
    public GameObject levelsPanel;
    public GameObject exitPanel;
    public GameObject loadingPanel;
    public GameObject tutorialPanel;

    // Settings
    public bool tutorial;
    public bool requireInternet;
    public bool useEnergy;

    public Text notify;
    public GameObject confirmButton;

    // Energy
    public GameObject energyBar;

    public State state = State.Init;

    void Awake()
    {
        Instance = this;

        Localization.setDictionary("xml/localisation");
        Localization.setLanguage("language");
    }

    void Start()
    {
        // Preload
        Loading();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackButton();
        }
    }

    void Loading()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
        Time.timeScale = 1;

        initPanel.SetActive(true);
        mainPanel.SetActive(false);
        settingsPanel.SetActive(false);
        levelsPanel.SetActive(false);
        exitPanel.SetActive(false);

        notify.text = "Loading...";
        confirmButton.SetActive(false);
        energyBar.SetActive(useEnergy);
        // Disabling the Energy component stops its Update when energy is not in use.
        Energy.Instance.enabled = useEnergy;

        if (requireInternet && Application.internetReachability == NetworkReachability.NotReachable)
        {
            notify.text = "For full functionality need internet connection.";
            confirmButton.SetActive(true);
        }
        else
        {
            // A count of 0 keeps the player on the init panel with no confirm button shown.
            if (useEnergy && Energy.Instance.count <= 0)
            {
                notify.text = "Low energy. Please wait...";
                confirmButton.SetActive(false);
            }
            else
            {
                BackButton();
            }
        }
    }

    // Button
    public void PlayButton()
    {
        // With the tutorial enabled, the first press only opens the tutorial. The next press, made
        // while in Tutorial, continues to the level list or, when there are no levels, loads level
        // 1.
        if (tutorial && state != State.Tutorial)
        {
            tutorialPanel.SetActive(true);
            mainPanel.SetActive(false);
            state = State.Tutorial;
            if (AdsManager.Instance != null)
            {
                AdsManager.Instance.ShowInterstitial();
            }
        }
        else
        {
            if (!tutorial && LevelsInfo.HasLevels)
            {
                state = State.Levels;
                LevelsButton();
            }
            else if (LevelsInfo.HasLevels && state == State.Tutorial)
            {
                state = State.Levels;
                tutorialPanel.SetActive(false);
                LevelsButton();
            }
            else if (!LevelsInfo.HasLevels)
                LoadLevel(1);
        }

        // This runs after every branch. With the tutorial on, the two presses that pass through it
        // to the level list therefore spend 2 energy.
        if (useEnergy && Energy.Instance != null)
        {
            Energy.Instance.ChangeEnergy(-1);
        }
    }

    public void LoadLevel(int id)
    {
        // Hides every menu panel behind the loading panel before LevelsInfo switches scene. The
        // Loading state makes BackButton ignore further presses.
        state = State.Loading;
        loadingPanel.SetActive(true);
        mainPanel.SetActive(false);
        levelsPanel.SetActive(false);
        tutorialPanel.SetActive(false);
        LevelsInfo.LoadLevel(id);
    }

    public void LevelsButton()
    {
        mainPanel.SetActive(false);
        levelsPanel.SetActive(true);
        state = State.Levels;
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.ShowInterstitial();
        }
    }

    public void SettingsButton()
    {
        mainPanel.SetActive(false);
        settingsPanel.SetActive(true);
        state = State.Settings;
    }


    public void ExitButton()
    {
        Application.Quit();
    }

    public void BackButton()
    {
        switch (state)
        {
            case State.Init:
                mainPanel.SetActive(true);
                initPanel.SetActive(false);
                state = State.Menu;
                break;
            case State.Menu:
                // Back from Menu opens the exit confirmation rather than quitting, and back again
                // from Exit returns to Menu.
                if (AdsManager.Instance != null)
                {
                    AdsManager.Instance.ShowInterstitial();
                }
                mainPanel.SetActive(false);
                exitPanel.SetActive(true);
                state = State.Exit;
                break;
            case State.Levels:
                mainPanel.SetActive(true);
                levelsPanel.SetActive(false);
                state = State.Menu;
                break;
            case State.Settings:
                mainPanel.SetActive(true);
                settingsPanel.SetActive(false);
                state = State.Menu;
                break;
            case State.Exit:
                mainPanel.SetActive(true);
                exitPanel.SetActive(false);
                state = State.Menu;
                break;
            // Tutorial and Loading fall through to here, so back does nothing in those states.
            default:
                break;
        }
    }
}
