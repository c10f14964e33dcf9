/*
 * Drives the whole game through one main state machine and four mini-game state machines, all
 * advanced every frame in Update. Awake picks the starting states from the build index of the
 * loaded scene. Start looks up tagged scene objects, and their flags end the Jormungandr and Hel
 * rounds. Each mini-game moves from Initialized through Setup, Playing and Win to Exit, and pauses
 * with Time.timeScale while an instruction or result panel waits for the E key. Scene changes go
 * through the SceneManager component on the same GameObject, and completion flags record which
 * mini-games have been finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	//A list of all the different states that my game can be in at the moment
	public enum MainGameState {Initialized, Splash, InMainMenu, InGame, Reset};
	//All the different states a game can be in at a given time
	
	public enum FenrirMiniGameState {InFenriUninitialized, InFenrirInitialized, InFenrirSetup, InFenrirPlaying, InFenrirLose, InFenrirWin, 
		InFenrirExit};
	
	public enum JormungandrMiniGameState {InJormungandrUninitialized, InJormungandrInitialized, InJormungandrSetup, InJormungandrPlaying, InJormungandrLose, InJormungandrWin, 
		InJormungandrExit};
	
	public enum HelMiniGameState {InHelUninitialized, InHelInitialized, InHelSetup, InHelPlaying, InHelLose, InHelWin, 
		InHelExit};
	
	public enum LokiMiniGameState {InLokiUnitialized, InLokiInitialized, InLokiSetup, InLokiPlaying, InLokiLose, InLokiWin, 
		InLokiExit};
	
	//A variable that holds the current state of my game
	
	[Header ("State Machines")]
	public MainGameState currentMainGameState;
	/// <summary>
	/// Seconds that Splash waits before loading the main menu, compared against splashDelayTimer,
	/// which adds up Time.deltaTime each frame.
	/// </summary>
	public float splashDelayTime = 5f;
	float splashDelayTimer;
	
	public JormungandrMiniGameState currentJormungandrMiniGameState;
	public HelMiniGameState currentHelMiniGameState;
	public LokiMiniGameState currentLokiMiniGameState;
	public FenrirMiniGameState currentFenrirMiniGameState;
	
	[Header ("Critical Systems")]
	public GameObject uI;
	public GameObject audio;
    public GameObject player;

    [Header ("CriticalBoxes")]
    public GameObject boxFenrir;
    public GameObject boxJormungandr;
    public GameObject boxHel;
    public GameObject boxLoki;

    [Header ("NarrativeBoxes")]
    public GameObject boxSet01;
    public GameObject boxSet02;
    public GameObject boxSet03;

    [Header ("Lights")]
    public GameObject lightSet01;
    public GameObject lightSet02;
    public GameObject lightSet03;

    /// <summary>
    /// Set true by the Jormungandr, Hel and Loki exit states, and set back to false when the main
    /// machine sees build index 1 while InGame.
    /// </summary>
    [HideInInspector]
    public bool hasSceneBeenReloaded;
	/// <summary>
	/// Each completion flag is set when the matching Exit state runs; nothing in this class clears
	/// them.
	/// </summary>
	[HideInInspector]
	public bool fenrirCompleted;
	[HideInInspector]
	public bool jormungandrCompleted;
	[HideInInspector]
	public bool helCompleted;
	[HideInInspector]
	public bool lokiCompleted;

    
	public GameObject messageText;
	AudioManager audioManager;
	UIManager uiManager;
	UIPanels uiPanels;
	PauseManager pauseManager;
	SceneManager sceneManager;
	OdinTrigger odinTrigger;
	MainJormungandrController mainJormungandrController;
	HelPortalTrigger helPortalTrigger;
	//Sets the current states of the state machines
	
	public void SetMainGameState (MainGameState mainGameStates)
	{
		// The setters only store the value; the new state takes effect the next time Update
		// reaches the matching switch.
		currentMainGameState = mainGameStates;
	}
	
	public void SetFenrirGameState (FenrirMiniGameState fenrirMiniGameStates)
	{
		currentFenrirMiniGameState = fenrirMiniGameStates;
	}
	
	public void SetJormungandrGameState (JormungandrMiniGameState jormungandrMiniGameStates)
	{
		currentJormungandrMiniGameState = jormungandrMiniGameStates;
	}
	
	public void SetHelGameState (HelMiniGameState helMiniGameStates)
	{
		currentHelMiniGameState = helMiniGameStates;
	}
	
	public void SetLokiGameState (LokiMiniGameState lokiMiniGameStates)
	{
		currentLokiMiniGameState = lokiMiniGameStates;
	}
	
	//Lets the game manager find some glocal references and set the current state
	void Awake () {
		
		// These four components are fetched from the same GameObject as this manager.
		uiManager = GetComponent<UIManager>();
		uiPanels = GetComponent<UIPanels>();
		pauseManager = GetComponent<PauseManager>();
		sceneManager = GetComponent<SceneManager>();

	
		
		// Application.loadedLevel is the build index of the current scene. The checks are separate
		// ifs, not else-ifs, so a mini-game scene sets both machines; index 5, for example, sets
		// InGame and also JormungandrInitialized.
		if(Application.loadedLevel == 0) {
			SetMainGameState(MainGameState.Initialized);
		}
		
		if (Application.loadedLevel == 1) {
			SetMainGameState(MainGameState.InMainMenu);
		}
		
		if (Application.loadedLevel >= 2) {
			SetMainGameState(MainGameState.InGame);
		}
		
		// Update treats indices 3, 5, 7 and 9 as the scenes it loads by the names 3_Fenrir,
		// 5_Jormungandr, 7_Hel and 9_Loki. Indices 4, 6, 8 and 10 set only InGame here.
		if (Application.loadedLevel == 3) {
			SetFenrirGameState(FenrirMiniGameState.InFenrirInitialized);
		}
		
		if (Application.loadedLevel == 5) {
			SetJormungandrGameState(JormungandrMiniGameState.InJormungandrInitialized);
		}
		
		if (Application.loadedLevel == 7) {
			SetHelGameState(HelMiniGameState.InHelInitialized);
			// Start repeats this lookup in every scene.
			helPortalTrigger = GameObject.FindGameObjectWithTag("HelPortal").GetComponent<HelPortalTrigger>();
		}
		
		if (Application.loadedLevel == 9) {
			SetLokiGameState(LokiMiniGameState.InLokiInitialized);
		}
		
	}
	
	void Start () {
		
		// These tag lookups run in every scene that holds this manager. Jormungandr Playing reads
		// mainJormungandrController each frame, and Hel Playing reads helPortalTrigger each frame.
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		mainJormungandrController = GameObject.FindGameObjectWithTag("JormungandrHead").GetComponent<MainJormungandrController>();
		helPortalTrigger = GameObject.FindGameObjectWithTag("HelPortal").GetComponent<HelPortalTrigger>();
	}
	
	void Update () {
		
		//MAIN GAME MANAGER
		switch (currentMainGameState) {
			
		case MainGameState.Initialized:
			// The state moves to Splash at once, so Initialized lasts a single frame.
			SetMainGameState(MainGameState.Splash);
			
			print("Game State: " + currentMainGameState);
			break;
			
		case MainGameState.Splash:
			
			// At 60 fps deltaTime is about 0.0167, so the 5 second default is passed after roughly
			// 300 frames. The state then changes in the same step, so the menu load is requested
			// only once.
			splashDelayTimer += Time.deltaTime;
			
			print("Game State: " + currentMainGameState);
			if (splashDelayTimer > splashDelayTime) {
				sceneManager.LoadScene ("1_MainMenu");
				SetMainGameState(MainGameState.InMainMenu);
			}
			break;
			
		case MainGameState.InMainMenu:
			
			// The panel is shown on every menu frame. Once a scene above index 1 is loaded, the
			// state becomes InGame, and the InGame case hides the panel on the next frame.
			uiPanels.ShowMainMenuPanel();
			
			print("Game State: " + currentMainGameState);
			
			if (Application.loadedLevel > 1) {
				SetMainGameState(MainGameState.InGame);
			}
			break;
			
		case MainGameState.InGame:
			
			print("Game State: " + currentMainGameState);
			uiPanels.HideMainMenuPanel();
			
			
			// Going back to scene 1 from any game scene clears hasSceneBeenReloaded before
			// returning to the menu state.
			if (Application.loadedLevel == 1) {
				hasSceneBeenReloaded = false;
				SetMainGameState(MainGameState.InMainMenu);
			}
			break;
			
		case MainGameState.Reset:
			
			// This case does not change the state, so the main menu load is requested every frame
			// while the state stays Reset.
			print("Game State: " + currentMainGameState);
			sceneManager.LoadScene ("1_MainMenu");
			break;
			
		default:
			print ("MainGameState is currently not set to a state");
			break;
			
		}

		//JORMUNGANDR_MINIGAME;
		switch (currentJormungandrMiniGameState) {
			
		// If the current scene is not index 5, Initialized loads it. It moves to Setup only once
		// loadedLevel reports 5. The Hel, Loki and Fenrir machines follow the same pattern with
		// indices 7, 9 and 3.
		case JormungandrMiniGameState.InJormungandrInitialized:
			print("Jormungandr State: " + currentJormungandrMiniGameState);

			if (Application.loadedLevel != 5) {
				sceneManager.LoadScene("5_Jormungandr");
			}

			if (Application.loadedLevel == 5) {
				SetJormungandrGameState(JormungandrMiniGameState.InJormungandrSetup);
			}

			break;

		case JormungandrMiniGameState.InJormungandrSetup:
			print("Jormungandr State: " + currentJormungandrMiniGameState);
			// timeScale 0 freezes physics and scaled time while the instructions are shown. Update
			// still runs, so GetKeyDown can catch E. The Lose and Win cases use the same
			// pause-and-wait pattern.
			Time.timeScale = 0;
			uiManager.jormungandrInstructions.SetActive(true);

			if (Input.GetKeyDown(KeyCode.E)) 
			{
				uiManager.jormungandrInstructions.SetActive(false);
				Time.timeScale = 1;
				SetJormungandrGameState(JormungandrMiniGameState.InJormungandrPlaying);
			}
			break;
			
		case JormungandrMiniGameState.InJormungandrPlaying:
			
			print("Jormungandr State: " + currentJormungandrMiniGameState);
			
			// The round is won when the controller on the JormungandrHead object sets
			// tailDefeated, which it does when its food counter reaches 10.
			if (mainJormungandrController.tailDefeated)
			{
				SetJormungandrGameState(JormungandrMiniGameState.InJormungandrWin);
			}
			break;
			
		case JormungandrMiniGameState.InJormungandrLose:
			
			print("Jormungandr State: " + currentJormungandrMiniGameState);
			Time.timeScale = 0;
			uiManager.jormungandrLoseTex.SetActive(true);
			if (Input.GetKeyDown(KeyCode.E)) 
			{
				Time.timeScale = 1;
				uiManager.jormungandrLoseTex.SetActive(false);
				// Lose reloads the scene and goes straight to Playing, so the Setup instructions
				// are not shown again on a retry.
				sceneManager.LoadScene("5_Jormungandr");
				SetJormungandrGameState(JormungandrMiniGameState.InJormungandrPlaying);
			}
			break;
			
		case JormungandrMiniGameState.InJormungandrWin:

			print("Jormungandr State: " + currentJormungandrMiniGameState);
			Time.timeScale = 0;
			uiManager.jormungandrWinText.SetActive(true);
			if (Input.GetKeyDown(KeyCode.E)) 
			{
				Time.timeScale = 1;
				uiManager.jormungandrWinText.SetActive(false);
				SetJormungandrGameState(JormungandrMiniGameState.InJormungandrExit);
			}
			break;
			
		case JormungandrMiniGameState.InJormungandrExit:
			print ("Jormungandr State: " + currentJormungandrMiniGameState);
			
			// Exit lasts one frame: it requests the next door scene, records completion, then
			// drops to Uninitialized so the load is not requested again.
			sceneManager.LoadScene("6_DoorBargaining");
			hasSceneBeenReloaded = true;
			jormungandrCompleted = true;
			SetJormungandrGameState(JormungandrMiniGameState.InJormungandrUninitialized);
			break;
			
		default:
			print("JormungandrMiniGameState currently not set to a state");
			break;
			
		}

		//HEL_MINIGAME
		switch (currentHelMiniGameState) {
			
		case HelMiniGameState.InHelInitialized:
			print("Hel State: " + currentHelMiniGameState);

			if (Application.loadedLevel != 7) {
				sceneManager.LoadScene("7_Hel");
			}

			if (Application.loadedLevel == 7) {
				SetHelGameState(HelMiniGameState.InHelSetup);
			}

			break;

		case HelMiniGameState.InHelSetup:
			print("Hel State: " + currentHelMiniGameState);
			Time.timeScale = 0;
			uiManager.helInstructions.SetActive(true);

			if (Input.GetKeyDown(KeyCode.E)) 
			{
				uiManager.helInstructions.SetActive(false);
				Time.timeScale = 1;
				SetHelGameState(HelMiniGameState.InHelPlaying);
			}
			break;
			
		case HelMiniGameState.InHelPlaying:
			
			print("Hel State: " + currentHelMiniGameState);


			// Hel is won when the HelPortalTrigger found by tag reports isHelPortalEntered.
			if (helPortalTrigger.isHelPortalEntered)
			{
				SetHelGameState(HelMiniGameState.InHelWin);
			}
			break;
			
		case HelMiniGameState.InHelLose:
			
			print("Hel State: " + currentHelMiniGameState);
			Time.timeScale = 0;
			uiManager.helLoseText.SetActive(true);
			if (Input.GetKeyDown(KeyCode.E)) 
			{
				Time.timeScale = 1;
				uiManager.helLoseText.SetActive(false);
				sceneManager.LoadScene("7_Hel");
				SetHelGameState(HelMiniGameState.InHelPlaying);
			}
			break;
			
		case HelMiniGameState.InHelWin:
			
			print("Hel State: " + currentHelMiniGameState);
			Time.timeScale = 0;
			uiManager.helWinText.SetActive(true);
			if (Input.GetKeyDown(KeyCode.E)) 
			{
				Time.timeScale = 1;
				uiManager.helWinText.SetActive(false);
				SetHelGameState(HelMiniGameState.InHelExit);
			}
			break;
			
		case HelMiniGameState.InHelExit:
			print ("Hel State: " + currentHelMiniGameState);
			
			sceneManager.LoadScene("8_DoorDesperation");
			hasSceneBeenReloaded = true;
			helCompleted = true;
			SetHelGameState(HelMiniGameState.InHelUninitialized);
			break;
			
		default:
			print("HelMiniGameState currently not set to a state");
			break;
		
		}

		//LOKI_MINIGAME
		switch (currentLokiMiniGameState) {
			
		case LokiMiniGameState.InLokiInitialized:
			print("Loki State: " + currentLokiMiniGameState);

			if (Application.loadedLevel != 9) {
				sceneManager.LoadScene("9_Loki");
			}

			if (Application.loadedLevel == 9) {
				SetLokiGameState(LokiMiniGameState.InLokiSetup);
			}

			break;

		case LokiMiniGameState.InLokiSetup:
			print("Loki State: " + currentLokiMiniGameState);
			Time.timeScale = 0;
			uiManager.lokiInstructions.SetActive(true);

			if (Input.GetKeyDown(KeyCode.E)) 
			{
				uiManager.lokiInstructions.SetActive(false);
				Time.timeScale = 1;
				SetLokiGameState(LokiMiniGameState.InLokiPlaying);
			}
			break;
			
		case LokiMiniGameState.InLokiPlaying:
			
			print("Loki State: " + currentLokiMiniGameState);
			
			// Loki is won when FindGameObjectWithTag finds no active object tagged BaldrTrigger,
			// which happens once the last one is destroyed or deactivated.
			if (GameObject.FindGameObjectWithTag("BaldrTrigger")== null)
			{
				SetLokiGameState(LokiMiniGameState.InLokiWin);
			}
			break;
			
		case LokiMiniGameState.InLokiLose:
			
			print("Loki State: " + currentLokiMiniGameState);
			Time.timeScale = 0;
			uiManager.lokiLoseText.SetActive(true);
			if (Input.GetKeyDown(KeyCode.E)) 
			{
                Time.timeScale = 1;
                uiManager.lokiLoseText.SetActive(false);
                sceneManager.LoadScene("9_Loki");
                SetLokiGameState(LokiMiniGameState.InLokiPlaying);
			}
			break;
			
		case LokiMiniGameState.InLokiWin:
			
			print("Loki State: " + currentLokiMiniGameState);
			Time.timeScale = 0;
			uiManager.lokiWinText.SetActive(true);
			if (Input.GetKeyDown(KeyCode.E)) 
			{
				Time.timeScale = 1;
				uiManager.lokiWinText.SetActive(false);
				SetLokiGameState(LokiMiniGameState.InLokiExit);
			}
			break;
			
		case LokiMiniGameState.InLokiExit:
			print ("Loki State: " + currentLokiMiniGameState);
			
			sceneManager.LoadScene("10_DoorDefeat");
			hasSceneBeenReloaded = true;
			lokiCompleted = true;
			SetLokiGameState(LokiMiniGameState.InLokiUnitialized);
			break;
			
		default:
			print("LokiMiniGameState currently not set to a state");
			break;
		
		}

		//FENRIR_MINIGAME
		switch (currentFenrirMiniGameState) {
		
		case FenrirMiniGameState.InFenrirInitialized:
				print("Fenrir State: " + currentFenrirMiniGameState);
				
				if (Application.loadedLevel != 3) {
				sceneManager.LoadScene("3_Fenrir");
				}

				if (Application.loadedLevel == 3) {
					SetFenrirGameState(FenrirMiniGameState.InFenrirSetup);
				}

				break;

		case FenrirMiniGameState.InFenrirSetup:
				print("Fenrir State: " + currentFenrirMiniGameState);
				Time.timeScale = 0;
				uiManager.fenrirInstructions.SetActive(true);

				if (Input.GetKeyDown(KeyCode.E)) 
				{
					uiManager.fenrirInstructions.SetActive(false);
					Time.timeScale = 1;
					SetFenrirGameState(FenrirMiniGameState.InFenrirPlaying);
				}
				break;
				
		case FenrirMiniGameState.InFenrirPlaying:
				
				print("Fenrir State: " + currentFenrirMiniGameState);
				
				// Fenrir is won the same way, once no active object tagged OdinTrigger is left.
				if (GameObject.FindGameObjectWithTag("OdinTrigger")== null)
				{
					SetFenrirGameState(FenrirMiniGameState.InFenrirWin);
				}
				break;
				
		case FenrirMiniGameState.InFenrirLose:
				
				print("Fenrir State: " + currentFenrirMiniGameState);
				Time.timeScale = 0;
				uiManager.fenrirLoseText.SetActive(true);
				if (Input.GetKeyDown(KeyCode.E)) 
				{
					Time.timeScale = 1;
					uiManager.fenrirLoseText.SetActive(false);
					sceneManager.LoadScene("3_Fenrir");
					SetFenrirGameState(FenrirMiniGameState.InFenrirPlaying);
				}
				break;
				
		case FenrirMiniGameState.InFenrirWin:
				
				print("Fenrir State: " + currentFenrirMiniGameState);
				Time.timeScale = 0;
				uiManager.fenrirWinText.SetActive(true);
				if (Input.GetKeyDown(KeyCode.E)) 
				{
					Time.timeScale = 1;
					uiManager.fenrirWinText.SetActive(false);
					SetFenrirGameState(FenrirMiniGameState.InFenrirExit);
				}
				break;
				
		case FenrirMiniGameState.InFenrirExit:
				print ("Fenrir State: " + currentFenrirMiniGameState);

				// This exit does not touch hasSceneBeenReloaded, unlike the other three exits.
				sceneManager.LoadScene("4_DoorExcitement");
				fenrirCompleted = true;
				SetFenrirGameState(FenrirMiniGameState.InFenriUninitialized);
				break;
				
		default:
				print("FenrirMiniGameState currently not set to a state");
				break;
				
		}
		
	}	
}
