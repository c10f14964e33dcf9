/*
 * Plays voice lines on one shared dialogue AudioSource and sound effects on a second source, and
 * passes volume values to an audio mixer. The door state machine calls one method per frame for
 * the current chapter. Intro and idle methods wait a random delay, counted only while the source
 * is silent, before picking a random clip. Chapter methods play and remove one clip per call, so
 * an empty list marks the end of the chapter, while interrupt and transition methods replace
 * whatever is playing. Because every path checks or sets the same dialoguePlayer, any line blocks
 * the others until it ends.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	public AudioSource dialoguePlayer, musicPlayer, soundEffectsPlayer;
	public AudioMixer	masterMixer;
	
	private GameManager gameManager;
	/// <summary>
	/// These two are looked up only in scenes whose name contains "Door". Elsewhere they stay null,
	/// so the chapter methods that read their flags need a door scene.
	/// </summary>
	private DoorAttentionTrigger doorAttentionTrigger;
	private DoorInteractionTrigger doorInteractionTrigger;
	private PauseManager pauseManager;
	/// <summary>
	/// Seconds of silence collected for each pool. Each timer grows only on frames where
	/// dialoguePlayer is not playing, and drops to zero when that pool starts a line.
	/// </summary>
	private float randomIntroDelayTimer, randomCuriosityIdleDelayTimer, randomExcitementIdleDelayTimer, randomBargainingIdleDelayTimer, randomDesperationIdleDelayTimer;
	/// <summary>
	/// The wait each pool's timer must reach, drawn in Awake and again after each line it plays.
	/// </summary>
	private float randomIntroDelay, randomCuriosityIdleDelay, randomExcitementIdleDelay, randomBargainingIdleDelay, randomDesperationIdleDelay;
	/// <summary>
	/// Goes from 0 to 1 on the first intro call and never back, so the fixed opening clip plays
	/// once for the life of this component.
	/// </summary>
	private int firstDialogueIncrement;
	
	/// <summary>
	/// Float Random.Range can return either bound, so with 1 and 5 each wait is any value from 1.0
	/// to 5.0 seconds.
	/// </summary>
	[Header ("Critical Dialogue")]
	public float minIntroDelay = 1.0f;
	public float maxIntroDelay = 5.0f;
	/// <summary>
	/// The chapter lists shrink at runtime: each clip that plays is removed. MainDoorController
	/// reads Count == 0 as that chapter being finished.
	/// </summary>
	public List<AudioClip> chapter00IntroDialogue = new List<AudioClip>();
	public List<AudioClip> chapter01CuriosityDialogue = new List<AudioClip>();
	public List<AudioClip> chapter02ExcitementDialogue = new List<AudioClip>();
	public List<AudioClip> chapter03BargainingDialogue = new List<AudioClip>();
	public List<AudioClip> chapter04DesperationDialogue = new List<AudioClip>();
	public List<AudioClip> chapter05DefeatDialogue = new List<AudioClip>();
	
	[Header ("Idle Dialogue")]
	public float minCuriosityIdleDelay = 1.0f;
	public float maxCuriosityIdleDelay = 5.0f;
	public List<AudioClip> chapter01IdleDialogue = new List<AudioClip>();
	public float minExcitementIdleDelay = 1.0f;
	public float maxExcitementIdleDelay = 5.0f;
	public List<AudioClip> chapter02IdleDialogue = new List<AudioClip>();
	public float minBargainingIdleDelay = 1.0f;
	public float maxBargainingIdleDelay = 5.0f;
	public List<AudioClip> chapter03IdleDialogue = new List<AudioClip>();
	public float minDesperationIdleDelay = 1.0f;
	public float maxDesperationIdleDelay = 5.0f;
	public List<AudioClip> chapter04IdleDialogue = new List<AudioClip>();
	
	[Header ("Interrupt Dialogue")]
	public List<AudioClip> chapter01InterruptDialogue = new List<AudioClip>();
	public List<AudioClip> chapter02InterruptDialogue = new List<AudioClip>();
	public List<AudioClip> chapter03InterruptDialogue = new List<AudioClip>();
	public List<AudioClip> chapter04InterruptDialogue = new List<AudioClip>();
	
	[Header ("Transition Dialogue")]
	public AudioClip chapter01_02Dialogue, chapter02_03Dialogue, chapter03_04Dialogue, chapter04_05Dialogue;
	
	public AudioClip jormungandrMusic, helMusic, fenrirMusic, lokiMusic;
	[Header ("Music")]
	public List<AudioClip> inOverworldMusic = new List<AudioClip>();
	
	[Header ("SoundEffects")]
	
	public List<AudioClip> inOverworldSoundEffects = new List<AudioClip>();
	public List<AudioClip> jormungandrSoundEffects = new List<AudioClip>();
	public List<AudioClip> helSoundEffects = new List<AudioClip>();
	public List<AudioClip> fenrirSoundEffects = new List<AudioClip>();
	public List<AudioClip> lokiSoundEffects = new List<AudioClip>();

	void Awake ()
	{
		//cache GameObjects
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		// Both managers come from the same GameManager-tagged object. If no object has that tag,
		// the lookup returns null and these lines throw.
		pauseManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<PauseManager>();
		
		// The first wait for each pool is drawn here from the Inspector bounds. A later change to
		// min or max takes effect only at that pool's next redraw.
		randomIntroDelay = Random.Range(minIntroDelay, maxIntroDelay);
		randomCuriosityIdleDelay = Random.Range(minCuriosityIdleDelay, maxCuriosityIdleDelay);
		randomExcitementIdleDelay = Random.Range(minExcitementIdleDelay, maxExcitementIdleDelay);
		randomBargainingIdleDelay = Random.Range(minBargainingIdleDelay, maxBargainingIdleDelay);
		randomDesperationIdleDelay = Random.Range(minDesperationIdleDelay, maxDesperationIdleDelay);
		
		//cache door interactions
		if (Application.loadedLevelName.Contains("Door"))
		{
			doorAttentionTrigger = GameObject.FindGameObjectWithTag("AttentionTrigger").GetComponent<DoorAttentionTrigger>();
			doorInteractionTrigger = GameObject.FindGameObjectWithTag("InteractionDoorTrigger").GetComponent<DoorInteractionTrigger>();
		}
	}
	
	void Update ()
	{
		#region Pausing
		// Writes the global AudioListener.pause every frame. This pauses or resumes all
		// AudioSources together, except those set to ignore listener pause, rather than each
		// player separately.
		if (pauseManager.isPaused)
		{
			AudioListener.pause = true;
		}
		
		if (!pauseManager.isPaused)
		{
			AudioListener.pause = false;
		}
		#endregion
	}
	
	public void PlayRandomIntroAudio ()
	{
		// The first call plays element 1, not 0, so it needs at least two intro clips. While that
		// clip plays, the timer below does not advance.
		if (firstDialogueIncrement < 1)
		{
			dialoguePlayer.clip = chapter00IntroDialogue[1];
			dialoguePlayer.Play();
			firstDialogueIncrement += 1;
		}
		
		// Int Random.Range excludes the upper bound, so with 4 clips the index is 0 to 3.
		int randomInt = Random.Range(0, chapter00IntroDialogue.Count);
		
		if (!dialoguePlayer.isPlaying)
		{
			randomIntroDelayTimer += Time.deltaTime;
		}
		
		// Example: with a delay of 3.2 s at 60 fps, about 192 silent frames pass before the next
		// random intro line starts. The delay is then redrawn.
		if (chapter00IntroDialogue.Count > 0 && !dialoguePlayer.isPlaying && chapter00IntroDialogue != null && randomIntroDelayTimer >= randomIntroDelay)
		{
			dialoguePlayer.clip = chapter00IntroDialogue[randomInt];
			dialoguePlayer.Play();
			randomIntroDelayTimer = 0f;
			randomIntroDelay = Random.Range(minIntroDelay, maxIntroDelay);
		}
	}

	public void PlayCuriosityAudio ()
	{
		int randomInt = Random.Range(0, chapter01CuriosityDialogue.Count);

		// Plays at most one clip per call and removes it, so no line repeats. With N clips the
		// list is empty after N accepted calls. With Count 0 the index is 0, but the Count check
		// stops it from being used.
		if (chapter01CuriosityDialogue.Count > 0 && !dialoguePlayer.isPlaying && chapter01CuriosityDialogue != null && doorInteractionTrigger.isPlayerInteracting && doorAttentionTrigger.isPlayerAttentive)
		{
			dialoguePlayer.clip = chapter01CuriosityDialogue[randomInt];
			dialoguePlayer.Play();
			chapter01CuriosityDialogue.RemoveAt(randomInt);
		}
	}
	
	public void PlayRandomCuriosityInterrupt ()
	{
		int randomInt = Random.Range(0, chapter01InterruptDialogue.Count);
		// Pausing, then assigning a new clip and calling Play, starts the interrupt clip from its
		// beginning and cuts off the line in progress. There is no Count check here, so the
		// interrupt list must hold at least one clip.
		dialoguePlayer.Pause();

		dialoguePlayer.clip = chapter01InterruptDialogue[randomInt];
		dialoguePlayer.Play();
	}
	
	public void PlayRandomCuriosityIdle ()
	{
		int randomInt = Random.Range(0, chapter01IdleDialogue.Count);
		
		if (!dialoguePlayer.isPlaying)
		{
			randomCuriosityIdleDelayTimer += Time.deltaTime;
		}

		// There is no Count check here, so the idle list must hold at least one clip by the time
		// the delay runs out. Otherwise Range(0,0) returns 0, which is out of range.
		if (!dialoguePlayer.isPlaying && chapter01IdleDialogue != null && randomCuriosityIdleDelayTimer >= randomCuriosityIdleDelay)
		{
			dialoguePlayer.clip = chapter01IdleDialogue[randomInt];
			dialoguePlayer.Play();
			randomCuriosityIdleDelayTimer = 0f;
			randomCuriosityIdleDelay = Random.Range(minCuriosityIdleDelay, maxCuriosityIdleDelay);
		}
	}
	
	public void PlayCuriosityTransition ()
	{
		// Plays the bridge clip without checking isPlaying, so it replaces whatever is on the
		// dialogue source.
		dialoguePlayer.clip = chapter01_02Dialogue;
		dialoguePlayer.Play();
	}
	
	public void PlayExcitementAudio ()
	{
		int randomInt = Random.Range(0, chapter02ExcitementDialogue.Count);
		
		if (chapter02ExcitementDialogue.Count > 0 && !dialoguePlayer.isPlaying && chapter02ExcitementDialogue != null && doorInteractionTrigger.isPlayerInteracting && doorAttentionTrigger.isPlayerAttentive)
		{
			dialoguePlayer.clip = chapter02ExcitementDialogue[randomInt];
			dialoguePlayer.Play();
			chapter02ExcitementDialogue.RemoveAt(randomInt);
		}
	}
	
	public void PlayRandomExcitementInterrupt ()
	{
		int randomInt = Random.Range(0, chapter02InterruptDialogue.Count);
		dialoguePlayer.Pause();

		dialoguePlayer.clip = chapter02InterruptDialogue[randomInt];
		dialoguePlayer.Play();
	}
	
	public void PlayRandomExcitementIdle ()
	{
		int randomInt = Random.Range(0, chapter02IdleDialogue.Count);
		
		if (!dialoguePlayer.isPlaying)
		{
			randomExcitementIdleDelayTimer += Time.deltaTime;
		}

		if (!dialoguePlayer.isPlaying && chapter02IdleDialogue != null && randomExcitementIdleDelayTimer >= randomExcitementIdleDelay)
		{
			dialoguePlayer.clip = chapter02IdleDialogue[randomInt];
			dialoguePlayer.Play();
			randomExcitementIdleDelayTimer = 0f;
			randomExcitementIdleDelay = Random.Range(minExcitementIdleDelay, maxExcitementIdleDelay);
		}
	}
	
	public void PlayExcitementTransition ()
	{
		dialoguePlayer.clip = chapter02_03Dialogue;
		dialoguePlayer.Play();
	}
	
	public void PlayBargainingAudio ()
	{
		int randomInt = Random.Range(0, chapter03BargainingDialogue.Count);

		if (chapter03BargainingDialogue.Count > 0 && !dialoguePlayer.isPlaying && chapter03BargainingDialogue != null && doorInteractionTrigger.isPlayerInteracting && doorAttentionTrigger.isPlayerAttentive)
		{
			dialoguePlayer.clip = chapter03BargainingDialogue[randomInt];
			dialoguePlayer.Play();
			chapter03BargainingDialogue.RemoveAt(randomInt);
		}
	}
	
	public void PlayRandomBargainingInterrupt ()
	{
		int randomInt = Random.Range(0, chapter03InterruptDialogue.Count);
		dialoguePlayer.Pause();

		dialoguePlayer.clip = chapter03InterruptDialogue[randomInt];
		dialoguePlayer.Play();
	}
	
	public void PlayRandomBargainingIdle ()
	{
		int randomInt = Random.Range(0, chapter03IdleDialogue.Count);
		
		if (!dialoguePlayer.isPlaying)
		{
			randomBargainingIdleDelayTimer += Time.deltaTime;
		}

		if (!dialoguePlayer.isPlaying && chapter03IdleDialogue != null && randomBargainingIdleDelayTimer >= randomBargainingIdleDelay)
		{
			dialoguePlayer.clip = chapter03IdleDialogue[randomInt];
			dialoguePlayer.Play();
			randomBargainingIdleDelayTimer = 0f;
			randomBargainingIdleDelay = Random.Range(minBargainingIdleDelay, maxBargainingIdleDelay);
		}
	}
	
	public void PlayBargainingTransition ()
	{
		dialoguePlayer.clip = chapter03_04Dialogue;
		dialoguePlayer.Play();
	}
	
	public void PlayDesperationAudio ()
	{
		int randomInt = Random.Range(0, chapter04DesperationDialogue.Count);
		
		if (chapter04DesperationDialogue.Count > 0 && !dialoguePlayer.isPlaying && chapter04DesperationDialogue != null && doorInteractionTrigger.isPlayerInteracting && doorAttentionTrigger.isPlayerAttentive)
		{
			dialoguePlayer.clip = chapter04DesperationDialogue[randomInt];
			dialoguePlayer.Play();
			chapter04DesperationDialogue.RemoveAt(randomInt);
		}
	}
	
	public void PlayRandomDesperationInterrupt ()
	{
		int randomInt = Random.Range(0, chapter04InterruptDialogue.Count);
		dialoguePlayer.Pause();

		dialoguePlayer.clip = chapter04InterruptDialogue[randomInt];
		dialoguePlayer.Play();
	}
	
	public void PlayRandomDesperationIdle ()
	{
		int randomInt = Random.Range(0, chapter04IdleDialogue.Count);
		
		if (!dialoguePlayer.isPlaying)
		{
			randomDesperationIdleDelayTimer += Time.deltaTime;
		}

		if (!dialoguePlayer.isPlaying && chapter04IdleDialogue != null && randomDesperationIdleDelayTimer >= randomDesperationIdleDelay)
		{
			dialoguePlayer.clip = chapter04IdleDialogue[randomInt];
			dialoguePlayer.Play();
			randomDesperationIdleDelayTimer = 0f;
			randomDesperationIdleDelay = Random.Range(minDesperationIdleDelay, maxDesperationIdleDelay);
		}
	}
	
	public void PlayDesperationTransition ()
	{
		dialoguePlayer.clip = chapter04_05Dialogue;
		dialoguePlayer.Play();
	}
	
	public void PlayDefeatAudio ()
	{
		// Defeat lines play in list order from index 0, one per call. The isPlaying guard is left
		// to the caller.
		if (chapter05DefeatDialogue.Count > 0)
		{
			dialoguePlayer.clip = chapter05DefeatDialogue[0];
			dialoguePlayer.Play();
			chapter05DefeatDialogue.RemoveAt(0);
		}
	}

	public void SetMasterVolume (float masterLevel)
	{
		// Passes the value unchanged to the exposed mixer parameter of this name.
		// AudioMixer.SetFloat returns false when no exposed parameter matches, and that result is
		// ignored here.
		masterMixer.SetFloat("masterVolume", masterLevel);
	}

	public void SetDialogueVolume (float dialogueLevel)
	{
		masterMixer.SetFloat("dialogueVolume", dialogueLevel);
	}

	public void SetMusicVolume (float musicLevel)
	{
		masterMixer.SetFloat("musicVolume", musicLevel);
	}
	
	public void SetEffectVolume (float effectLevel)
	{
		masterMixer.SetFloat("soundVolume", effectLevel);
	}
}
