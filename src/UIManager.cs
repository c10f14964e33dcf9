using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Holds references to the menus, instructions, win and lose texts and chapter subtitle lists, and
/// runs a two-state UI machine. Each frame it sets inGame for build index 2 and above and outGame
/// below that. It then locks and hides the cursor in game unless PauseManager reports a pause.
/// PauseManager and UIPanels read currentUIState and the menu fields from here.
/// </summary>
public class UIManager : MonoBehaviour {

    /// <summary>
    /// In inGame the cursor may be captured; in outGame, used for build indexes below 2, it always
    /// stays free.
    /// </summary>
    public enum UIState {
        inGame,
        outGame,
    };

    [Header("UI State Machine")]
    public UIState currentUIState;

    /// <summary>
    /// PauseManager must be on the same GameObject, because Update dereferences it in the inGame
    /// branch.
    /// </summary>
    private PauseManager pauseManager;

    [Header ("Critical UI")]
    public GameObject mainMenu;
    public GameObject optionsMenu;
    public GameObject pauseMenu;
    public GameObject warningMenu;

    [Header ("Instructions")]
    public GameObject fenrirInstructions;
    public GameObject jormungandrInstructions;
    public GameObject helInstructions;
    public GameObject lokiInstructions;

    [Header ("Win Text")]
    public GameObject fenrirWinText;
    public GameObject jormungandrWinText;
    public GameObject helWinText;
    public GameObject lokiWinText;

    [Header ("Lose Text")]
    public GameObject fenrirLoseText;
    public GameObject jormungandrLoseTex;
    public GameObject helLoseText;
    public GameObject lokiLoseText;

    [Header ("Subtitles")]

    [Header ("Critical Subtitles")]
    public List<Text> chapter00IntroSubtitles = new List<Text> ();
    public List<Text> chapter01CuriositySubtitles = new List<Text> ();
    public List<Text> chapter02ExcitementSubtitles = new List<Text> ();
    public List<Text> chapter03BargainingSubtitles = new List<Text> ();
    public List<Text> chapter04DesperationSubtitles = new List<Text> ();
    public List<Text> chapter05DefeatSubtitles = new List<Text> ();

    [Header ("Transition Subtitles")]
    public List<Text> chapter01_02Subtitles = new List<Text> ();
    public List<Text> chapter02_03Subtitles = new List<Text> ();
    public List<Text> chapter03_04Subtitles = new List<Text> ();
    public List<Text> chapter04_05Subtitles = new List<Text> ();

    [Header ("Idle Subtitles")]
    public List<Text> chapter01IdleSubtitles = new List<Text> ();
    public List<Text> chapter02IdleSubtitles = new List<Text> ();
    public List<Text> chapter03IdleSubtitles = new List<Text> ();
    public List<Text> chapter04IdleSubtitles = new List<Text> ();

    [Header ("Interrupt Subtitles")]
    public List<Text> chapter01InterruptSubtitles = new List<Text> ();
    public List<Text> chapter02InterruptSubtitles = new List<Text> ();
    public List<Text> chapter03InterruptSubtitles = new List<Text> ();
    public List<Text> chapter04InterruptSubtitles = new List<Text> ();

    void Awake ()
    {
        // Starts in outGame so the cursor is free before the first Update decides the state from
        // the loaded level.
        SetUIState(UIState.outGame);
        pauseManager = GetComponent<PauseManager>();
    }

    // Update is called once per frame
    void Update () {

        // The state is derived from the build index on every frame, so any value set elsewhere is
        // overwritten. For example, index 1 gives outGame and index 3 gives inGame.
        if (Application.loadedLevel < 2)
        {
            SetUIState(UIState.outGame);
        }

        else if (Application.loadedLevel >= 2)
        {
            SetUIState(UIState.inGame);

        }

        switch (currentUIState)
        {
            case UIState.inGame:
                {
                    // While paused the cursor is unlocked and shown; otherwise it is locked to the
                    // centre of the view and hidden.
                    if (!pauseManager.isPaused)
                    {
                        Cursor.lockState = CursorLockMode.Locked;
                        Cursor.visible = false;
                    }
                    else if (pauseManager.isPaused)
                    {
                        Cursor.lockState = CursorLockMode.None;
                        Cursor.visible = true;
                    }
                    break;
                }
            case UIState.outGame:
                {
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                    break;
                }
            // Reached only if currentUIState holds a value outside the two enum members.
            default:
                {
                    print ("UI FSM is not running");
                    break;
                }
        }

        // Logs the current state on every frame.
        print("UIState: " + currentUIState);
	}

    void SetUIState (UIState uiState)
    {
        currentUIState = uiState;
    }



}
