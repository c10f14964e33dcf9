/*
 * Runs the door's dialogue as a per-frame state machine. Start picks an entry state from the
 * loaded level, and Update acts on the current state each frame, calling AudioManager methods and
 * reading two trigger flags. In each chapter's main state, pressing E while both flags are set
 * plays the next line. Losing attention mid-line enters the interrupt state; losing it in silence
 * enters the idle state. Once the chapter list is empty and nothing is playing, the transition
 * clip plays, a GameManager box is enabled and the state drops to Unitialized. Defeat counts time
 * toward a message and a game reset.
 */
using UnityEngine;

public class MainDoorController : MonoBehaviour
{
	/// <summary>
	/// Unitialized is the first member, so it is the field's default. No case handles it, so Update
	/// falls to the default branch.
	/// </summary>
	public enum DoorStates
	{
		Unitialized,
		Initialized,
		Intro,
		Curiosity,
		CuriosityInterrupt,
		CuriosityIdle,
		Excitement,
		ExcitementInterrupt,
		ExcitementIdle,
		Bargaining,
		BargainingInterrupt,
		BargainingIdle,
		Desperation,
		DesperationInterrupt,
		DesperationIdle,
		Defeat,
	}
	
	[Header ("Door States")]
	public DoorStates 				currentDoorState;
	
	[Header ("Door Variables")]
	public GameObject				door;
	public Animator					doorAnimation;
	
	private GameManager				gameManager;
	private AudioManager			audioManager;
	private DoorInteractionTrigger	doorInteractionTrigger;
	private DoorAttentionTrigger	doorAttentionTrigger;
	/// <summary>
	/// Grows only while the state is Defeat and is never reset in this script.
	/// </summary>
	private float					endingTimer;
	private int 					narrativeIncrement;
	
	[Header ("Ending Variables")]
	public float					endingTimerMax = 5.0f;
	
	void Awake ()
	{
		//cache main gameObjects
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		// Awake needs GameManager, AudioManager and both door triggers to exist by tag, or these
		// lookups throw.
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
		doorInteractionTrigger = GameObject.FindGameObjectWithTag("InteractionDoorTrigger").GetComponent<DoorInteractionTrigger>();
		doorAttentionTrigger = GameObject.FindGameObjectWithTag("AttentionTrigger").GetComponent<DoorAttentionTrigger>();
		
		//door cache
		doorAnimation = door.GetComponent<Animator>();
	}
	
	void Start ()
	{
		// The entry state is chosen by build index. Index 2 starts the intro path. Indices 4, 6, 8
		// and 10 jump straight to Excitement, Bargaining, Desperation and Defeat. Any other index
		// leaves Unitialized, and Update only prints.
		if (Application.loadedLevel == 2)
		{
			SetDoorState(DoorStates.Initialized);
		}
		
		if (Application.loadedLevel == 4)
		{
			SetDoorState(DoorStates.Excitement);
		}
		
		if (Application.loadedLevel == 6)
		{
			SetDoorState(DoorStates.Bargaining);
		}
		
		if (Application.loadedLevel == 8)
		{
			SetDoorState(DoorStates.Desperation);
		}
		
		if (Application.loadedLevel == 10)
		{
			SetDoorState(DoorStates.Defeat);
		}
	}

	void Update ()
	{
		switch (currentDoorState)
		{
			case DoorStates.Initialized:
				
				print("Door State: " + currentDoorState);
				
				SetDoorState(DoorStates.Intro); //initialized to INTRO
			
			break;
				
			case DoorStates.Intro:
				
				print("Door State: " + currentDoorState);
				
				// Called every frame. PlayRandomIntroAudio handles its own timing, so this state
				// only keeps calling it until the interaction flag turns true.
				audioManager.PlayRandomIntroAudio();
				
				if (doorInteractionTrigger.isPlayerInteracting)
				{
					SetDoorState(DoorStates.Curiosity); //INTRO to CURIOSITY
				}
					
			break;
				
			case DoorStates.Curiosity:
				
				print("Door State: " + currentDoorState);
			
				//listen for interact key
				if (Input.GetKeyDown(KeyCode.E) && doorInteractionTrigger.isPlayerInteracting && doorAttentionTrigger.isPlayerAttentive)
				{
					// Plays nothing when a line is still playing or the list is empty.
					audioManager.PlayCuriosityAudio();
					// The click plays on every accepted press, even when the line above was
					// declined. It needs inOverworldSoundEffects to hold at least one clip.
					audioManager.soundEffectsPlayer.clip = audioManager.inOverworldSoundEffects[0];
					audioManager.soundEffectsPlayer.Play();
				}
				
				//state reset logic
				if (!doorAttentionTrigger.isPlayerAttentive && audioManager.dialoguePlayer.isPlaying)
				{
					// Losing attention mid-line goes to the interrupt state, and losing it in
					// silence goes to idle. The two checks test opposite isPlaying values, so only
					// one of them can fire.
					SetDoorState(DoorStates.CuriosityInterrupt); //CURIOSITY to CURIOSITY INTERRUPT -- reset case
				}
				
				if (!doorAttentionTrigger.isPlayerAttentive && !audioManager.dialoguePlayer.isPlaying)
				{
					SetDoorState(DoorStates.CuriosityIdle); //CURIOSITY to CURIOSITY IDLE -- player still interacting case
				}
					
				//state transition
				if (!audioManager.dialoguePlayer.isPlaying && audioManager.chapter01CuriosityDialogue.Count == 0)
				{
					// This runs after the checks above, so if attention is lost in silence while
					// the list is empty, the idle state set above is overwritten and the
					// transition wins. Nothing in this script moves on from Unitialized; Start
					// sets the next chapter by level index.
					audioManager.PlayCuriosityTransition();
					
					gameManager.boxFenrir.SetActive(true);
					SetDoorState(DoorStates.Unitialized); //to EXCITEMENT
				}
					
			break;
				
			case DoorStates.CuriosityInterrupt:
				
				print("Door State: " + currentDoorState);
				// Interrupt lasts one frame. The clip starts once, and the if/else below always
				// leaves this state.
				audioManager.PlayRandomCuriosityInterrupt();
					
				if (doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.Curiosity); //CURIOSITY INTERRUPT to CURIOSITY -- reset case
				}
				else if (!doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.CuriosityIdle); //CURIOSITY INTERRUPT to CURIOSITY IDLE -- player still interacting case
				}
					
			break;
				
			case DoorStates.CuriosityIdle:
				
				print("Door State: " + currentDoorState);
				// Stays in idle until attention returns, playing idle lines on AudioManager's
				// timer.
				audioManager.PlayRandomCuriosityIdle();
					
				if (doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.Curiosity); //CURIOSITY IDLE to CURIOSITY -- reset case
				}
					
			break;
				
			case DoorStates.Excitement:
				
				print("Door State: " + currentDoorState);
				
				//listen for interact key
				if (Input.GetKeyDown(KeyCode.E) && doorInteractionTrigger.isPlayerInteracting && doorAttentionTrigger.isPlayerAttentive)
				{
					audioManager.PlayExcitementAudio();
					audioManager.soundEffectsPlayer.clip = audioManager.inOverworldSoundEffects[0];
					audioManager.soundEffectsPlayer.Play();
				}
				
				//state reset logic
				if (!doorAttentionTrigger.isPlayerAttentive && audioManager.dialoguePlayer.isPlaying)
				{
					SetDoorState(DoorStates.ExcitementInterrupt); //EXCITEMENT to EXCITEMENT INTERRUPT -- reset case
				}
				
				if (!doorAttentionTrigger.isPlayerAttentive && !audioManager.dialoguePlayer.isPlaying)
				{
					SetDoorState(DoorStates.ExcitementIdle); //EXCITEMENT to EXCITEMENT IDLE -- player still interacting case
				}
					
				//state transition
				if (!audioManager.dialoguePlayer.isPlaying && audioManager.chapter02ExcitementDialogue.Count == 0)
				{
					audioManager.PlayExcitementTransition();
					
					gameManager.boxJormungandr.SetActive(true);
					SetDoorState(DoorStates.Unitialized); //to BARGAINING
				}
					
			break;
				
			case DoorStates.ExcitementInterrupt:
				
				print("Door State: " + currentDoorState);
				audioManager.PlayRandomExcitementInterrupt();
					
				if (doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.Excitement); //EXCITEMENT INTERRUPT to EXCITEMENT -- reset case
				}
				else if (!doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.ExcitementIdle); //EXCITEMENT INTERRUPT to EXCITEMENT IDLE -- player still interacting case
				}
					
			break;
				
			case DoorStates.ExcitementIdle:
				
				print("Door State: " + currentDoorState);
				audioManager.PlayRandomExcitementIdle();
					
				if (doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.Excitement); //EXCITEMENT IDLE to EXCITEMENT -- reset case
				}
					
			break;
				
			case DoorStates.Bargaining:
				
				print("Door State: " + currentDoorState);
			
				//listen for interact key
				if (Input.GetKeyDown(KeyCode.E) && doorInteractionTrigger.isPlayerInteracting && doorAttentionTrigger.isPlayerAttentive)
				{
					audioManager.PlayBargainingAudio();
					audioManager.soundEffectsPlayer.clip = audioManager.inOverworldSoundEffects[0];
					audioManager.soundEffectsPlayer.Play();
				}
				
				//state reset logic
				if (!doorAttentionTrigger.isPlayerAttentive && audioManager.dialoguePlayer.isPlaying)
				{
					SetDoorState(DoorStates.BargainingInterrupt); //BARGAINING to BARGAINING INTERRUPT -- reset case
				}
				
				if (!doorAttentionTrigger.isPlayerAttentive && !audioManager.dialoguePlayer.isPlaying)
				{
					SetDoorState(DoorStates.BargainingIdle); //BARGAINING to BARGAINING IDLE -- player still interacting case
				}
					
				//state transition
				if (!audioManager.dialoguePlayer.isPlaying && audioManager.chapter03BargainingDialogue.Count == 0)
				{
					audioManager.PlayBargainingTransition();
					
					gameManager.boxHel.SetActive(true);
					SetDoorState(DoorStates.Unitialized); //to DESPERATION
				}
					
			break;
				
			case DoorStates.BargainingInterrupt:
				
				print("Door State: " + currentDoorState);
				audioManager.PlayRandomBargainingInterrupt();
					
				if (doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.Bargaining); //BARGAINING INTERRUPT to BARGAINING -- reset case
				}
				else if (!doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.BargainingIdle); //BARGAINING INTERRUPT to BARGAINING IDLE -- player still interacting case
				}
					
			break;
				
			case DoorStates.BargainingIdle:
				
				print("Door State: " + currentDoorState);
				audioManager.PlayRandomBargainingIdle();
					
				if (doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.Bargaining); //BARGAINING IDLE to BARGAINING -- reset case
				}
					
			break;
				
			case DoorStates.Desperation:
				
				print("Door State: " + currentDoorState);
				
				//listen for interact key
				if (Input.GetKeyDown(KeyCode.E) && doorInteractionTrigger.isPlayerInteracting && doorAttentionTrigger.isPlayerAttentive)
				{
					audioManager.PlayDesperationAudio();
					audioManager.soundEffectsPlayer.clip = audioManager.inOverworldSoundEffects[0];
					audioManager.soundEffectsPlayer.Play();
				}
				
				//state reset logic
				if (!doorAttentionTrigger.isPlayerAttentive && audioManager.dialoguePlayer.isPlaying)
				{
					SetDoorState(DoorStates.DesperationInterrupt); //DESPERATION to DESPERATION INTERRUPT -- reset case
				}
				
				if (!doorAttentionTrigger.isPlayerAttentive && !audioManager.dialoguePlayer.isPlaying)
				{
					SetDoorState(DoorStates.DesperationIdle); //DESPERATION to DESPERATION IDLE -- player still interacting case
				}
					
				//state transition
				if (!audioManager.dialoguePlayer.isPlaying && audioManager.chapter04DesperationDialogue.Count == 0)
				{
					audioManager.PlayDesperationTransition();
					
					gameManager.boxLoki.SetActive(true);
					SetDoorState(DoorStates.Unitialized); //to DEFEAT
				}
					
			break;
				
			case DoorStates.DesperationInterrupt:
				
				print("Door State: " + currentDoorState);
				audioManager.PlayRandomDesperationInterrupt();
					
				if (doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.Desperation); //DESPERATION INTERRUPT to DESPERATION -- reset case
				}
				else if (!doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.DesperationIdle); //DESPERATION INTERRUPT to DESPERATION IDLE -- player still interacting case
				}
					
			break;
				
			case DoorStates.DesperationIdle:
				
				print("Door State: " + currentDoorState);
				audioManager.PlayRandomDesperationIdle();
					
				if (doorAttentionTrigger.isPlayerAttentive)
				{
					SetDoorState(DoorStates.Desperation); //DESPERATION IDLE to DESPERATION -- reset case
				}
					
			break;
				
			case DoorStates.Defeat:
				
				print("Door State: " + currentDoorState);
				// Seconds since Defeat was entered.
				endingTimer += Time.deltaTime;
				print(endingTimer);
				
				//listen for interact key
				if (Input.GetKeyDown(KeyCode.E) && !audioManager.dialoguePlayer.isPlaying && doorInteractionTrigger.isPlayerInteracting)
				{
					// Each accepted press plays the next defeat line. Both this check and the one
					// below need silence.
					audioManager.PlayDefeatAudio();
					audioManager.soundEffectsPlayer.clip = audioManager.inOverworldSoundEffects[0];
					audioManager.soundEffectsPlayer.Play();
				}

				if (Input.GetKeyDown(KeyCode.E) && audioManager.chapter05DefeatDialogue.Count == 0 && !audioManager.dialoguePlayer.isPlaying)
				{
					// After the last line is played, isPlaying is true for that frame. Hiding the
					// door therefore takes a later press, once the line has ended.
					door.SetActive(false);
					//end game logic
				}

				if (endingTimer >= 60f)
				{
					// The message and the reset use separate thresholds. With the default
					// endingTimerMax of 5 s, the reset request comes long before the 60 s mark.
					gameManager.messageText.SetActive(true);
				}
				
				if (endingTimer >= endingTimerMax)
				{
					// Sent again every frame for as long as the state stays Defeat.
					gameManager.SetMainGameState(GameManager.MainGameState.Reset);
				}

			break;
				
			default:

				print("Door is currently not set to a State");

			break;
		}
	}
	
	public void SetDoorState (DoorStates doorState)
	{
		// Only assigns the field. The new state acts on the next Update, and if several calls
		// happen in one frame the last one wins.
		currentDoorState = doorState;
	}
}
