/*
 * Runs the in-level flow as a state machine of Normal, Pause, Complete and Loading, where
 * ChangeState shows the panels for the current state and starts or stops recording through
 * EveryplayManager. Escape moves between states. Pausing saves the time scale and sets it to zero,
 * and resuming restores it. Each OnEnd overload records score, stars and result, then
 * WaitForEndGame waits endDelay, switches to Complete, freezes time and unlocks the next level on
 * a win that is not the last level. A score of -1 from OnEnd(bool) tells the end screen to hide
 * the score.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;

    public enum State
    {
        Normal,
        Pause,
        Complete,
        Loading,
    }

    private int scores;
    public int Scores { get { return scores; } }

    private int progress;
    public int Progress { get { return progress; } }

    private bool won;
    public bool Won {
        get { return won; }
        private set { won = value; }
    }

    // References
    public GameObject gamePanel;
    public GameObject pausePanel;
    public GameObject endPanel;
    public GameObject userPanel;
    public GameObject loadingPanel;
    public Text finalLabel;

    // Final
    public float endDelay = 3f;

    // Events
    public delegate void StateHandler(State state);
    public event StateHandler OnStateChange;

    public bool debug;

    public State state = State.Normal;
    private float tScale = 1.0f;

    // Singleton
    void Awake()
    {
        Instance = this;
    }

    // Reset Time
    void Start()
    {
        Time.timeScale = 1;
        ChangeState(State.Normal);
    }

    // console input
    void Update()
    {
        // Switching Controls
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Loading has no case, so Escape does nothing while a scene loads.
            switch (state)
            {
                case State.Pause:
                    OnBack();
                    break;
                case State.Normal:
                    OnPause();
                    break;
                case State.Complete:
                    OnMenu();
                    break;
            }
        }

        // Debug
        if (debug)
        {
            if (Input.GetKeyDown(KeyCode.F1))
                OnEnd(true);

            if (Input.GetKeyDown(KeyCode.F2))
                OnEnd(1000);

            if (Input.GetKeyDown(KeyCode.F3))
                OnEnd(10000, 3);

            if (Input.GetKeyDown(KeyCode.F4))
                OnEnd(false);
        }
    }

    // Informer
    public bool isLastLevel
    {
        // Compares the current level number with the static count set by LevelsInfo, so the final
        // level in the list offers no next level.
        get { return LevelsInfo.GetCurrentLevel() == LevelsInfo.LevelsCount; }
    }

    // Buttons
    public void OnPause()
    {
        // The current scale is kept so that OnBack restores it rather than forcing it to 1.
        tScale = Time.timeScale;
        Time.timeScale = 0;
        ChangeState(State.Pause);
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.ShowInterstitial();
        }
        MApplication.instance.pause = true;
    }

    public void OnBack()
    {
        Time.timeScale = tScale;
        ChangeState(State.Normal);
        MApplication.instance.pause = false;
    }

    public void OnRestart()
    {
        LevelsInfo.LoadLevel(LevelsInfo.GetCurrentLevel());
    }

    public void OnNextLevel()
    {
        if (!isLastLevel)
        {
            LevelsInfo.LoadLevel(LevelsInfo.GetCurrentLevel() + 1);
        }
    }

    public void OnMenu()
    {
        // Scene 0 is the main menu, and the Loading state shows the loading panel and stops
        // recording.
        LevelsInfo.LoadLevel(0);
        ChangeState(State.Loading);
    }

    // Game Events
    public void OnEnd(bool _won)
    {
        // Once the state is Complete, later end calls are ignored, so the recorded result and
        // score stay fixed.
        if (state == State.Complete) return;
        
        scores = -1;
        won = _won;
        StartCoroutine(WaitForEndGame(_won));
    }

    public void OnEnd(int scores)
    {
        if (state == State.Complete) return;

        this.scores = scores;
        won = true;
        StartCoroutine(WaitForEndGame(true));
    }

    public void OnEnd(int scores, int progress)
    {
        if (state == State.Complete) return;

        this.scores = scores;
        this.progress = progress;
        won = true;
        StartCoroutine(WaitForEndGame(true));
    }

    void ChangeState(State state)
    {
        this.state = state;
        // Each state shows its own panel, and userPanel appears alongside gamePanel only in
        // Normal.
        gamePanel.SetActive(state == State.Normal);
        pausePanel.SetActive(state == State.Pause);
        endPanel.SetActive(state == State.Complete);
        userPanel.SetActive(state == State.Normal);
        loadingPanel.SetActive(state == State.Loading);

        // Everyplay
        if (EveryplayManager.Instance != null)
        {
            switch (state)
            {
                case State.Normal:
                    EveryplayManager.Instance.StartRecording();
                    break;
                case State.Pause:
                    break;
                case State.Complete:
                    EveryplayManager.Instance.StopRecording();
                    break;
                case State.Loading:
                    EveryplayManager.Instance.StopRecording();
                    break;
            }
        }
    }

    IEnumerator WaitForEndGame(bool won)
    {
        // WaitForSeconds runs on scaled time, so while the game is paused at time scale 0 the
        // delay does not advance.
        yield return new WaitForSeconds(endDelay);

        ChangeState(State.Complete);
        Time.timeScale = 0;

        // Banners, Interstitial
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.ShowInterstitial();
        }

        // Unlock Next Level
        if (won && !isLastLevel)
        {
            // The unlock is saved through PlayerPrefs, so the next level's button is open on the
            // next visit to the menu.
            LevelsInfo.SetStatus(LevelsInfo.GetCurrentLevel() + 1, true);
        }
    }
}
