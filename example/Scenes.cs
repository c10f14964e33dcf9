using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// The build's scenes, made in code in the editor's place: each scene's objects with their
/// components and the field values an editor would set. Art is absent and every clip is silence
/// with a length.
/// </summary>
public static class Scenes
{
	public static readonly string[] Names = { "0_Splash", "1_MainMenu", "2_DoorCuriosity", "3_Fenrir", "4_DoorExcitement", "5_Jormungandr",
		"6_DoorBargaining", "7_Hel", "8_DoorDesperation", "9_Loki", "10_DoorDefeat" };

	const int GroundLayer = 8;

	public static void Register ()
	{
		EngineHost.Scenes.Clear();
		for (int i = 0; i < Names.Length; i++)
		{
			int index = i;
			EngineHost.Scenes.Add(new Scene(Names[i], () => Build(index)));
		}
	}

	static void Build (int index)
	{
		GameManager gameManager = Managers(out AudioManager audioManager);
		switch (index)
		{
			case 0:
				GameObject fader = Make("SceneFader");
				fader.AddComponent<DontDestroyOnLoad>();
				fader.AddComponent<SceneFader>().fadeOutTexture = new Texture2D(1, 1);
				break;
			case 1:
				GameObject menuCamera = Make("MenuCamera", 0f, 1f, -10f, "MainCamera");
				menuCamera.AddComponent<Camera>();
				menuCamera.AddComponent<MainFirstPersonControllerDemo>();
				break;
			case 3: Fenrir(); break;
			case 5: Jormungandr(); break;
			case 7: Hel(); break;
			case 9: Loki(); break;
			default: Door(index, gameManager, audioManager); break;
		}
		// GameManager.Start looks both tags up in every scene.
		if (GameObject.FindGameObjectWithTag("JormungandrHead") == null)
			Make("JormungandrHead", 0f, 0f, 0f, "JormungandrHead");
		if (GameObject.FindGameObjectWithTag("HelPortal") == null)
			Make("HelPortal", 0f, 0f, 0f, "HelPortal");
	}

	static GameObject Make (string name, float x = 0f, float y = 0f, float z = 0f, string tag = "Untagged", bool active = true)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static T Box<T> (GameObject go, float w, float h, float d = 1f, bool trigger = false) where T : Collider, new()
	{
		T box = go.AddComponent<T>();
		box.isTrigger = trigger;
		if (box is BoxCollider box3)
			box3.size = new Vector3(w, h, d);
		else
			((Collider2D)(Collider)box).size = new Vector2(w, h);
		return box;
	}

	static AudioClip Clip (string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 1000f), 1, 1000, false);
	}

	static void Clips (List<AudioClip> list, string name, int count, float seconds)
	{
		for (int i = 1; i <= count; i++)
			list.Add(Clip(name + "_" + i, seconds));
	}

	// A chapter's story, idle and interrupt lines; returns its transition line.
	static AudioClip Chapter (string name, string next, List<AudioClip> story, List<AudioClip> idle, List<AudioClip> interrupt)
	{
		Clips(story, name, 3, 2.5f);
		Clips(idle, name + "_idle", 2, 1.5f);
		Clips(interrupt, name + "_interrupt", 2, 1f);
		return Clip(name + "_to_" + next, 3f);
	}

	static GameManager Managers (out AudioManager audioManager)
	{
		GameObject managers = Make("GameManager", 0f, 0f, 0f, "GameManager");
		GameManager gameManager = managers.AddComponent<GameManager>();
		UIManager ui = managers.AddComponent<UIManager>();
		managers.AddComponent<UIPanels>();
		managers.AddComponent<PauseManager>();
		managers.AddComponent<SceneManager>().delayTimer = 1.5f;
		ui.mainMenu = Make("MainMenuPanel", active: false);
		ui.optionsMenu = Make("OptionsPanel", active: false);
		ui.pauseMenu = Make("PausePanel", active: false);
		ui.warningMenu = Make("WarningPanel", active: false);
		ui.fenrirInstructions = Make("FenrirInstructions", active: false);
		ui.jormungandrInstructions = Make("JormungandrInstructions", active: false);
		ui.helInstructions = Make("HelInstructions", active: false);
		ui.lokiInstructions = Make("LokiInstructions", active: false);
		ui.fenrirWinText = Make("FenrirWinText", active: false);
		ui.jormungandrWinText = Make("JormungandrWinText", active: false);
		ui.helWinText = Make("HelWinText", active: false);
		ui.lokiWinText = Make("LokiWinText", active: false);
		ui.fenrirLoseText = Make("FenrirLoseText", active: false);
		ui.jormungandrLoseTex = Make("JormungandrLoseText", active: false);
		ui.helLoseText = Make("HelLoseText", active: false);
		ui.lokiLoseText = Make("LokiLoseText", active: false);
		gameManager.messageText = Make("MessageText", active: false);

		GameObject audio = Make("AudioManager", 0f, 0f, 0f, "AudioManager");
		audioManager = audio.AddComponent<AudioManager>();
		audioManager.dialoguePlayer = Make("DialoguePlayer").AddComponent<AudioSource>();
		audioManager.musicPlayer = Make("MusicPlayer").AddComponent<AudioSource>();
		audioManager.soundEffectsPlayer = Make("SoundEffectsPlayer").AddComponent<AudioSource>();
		audioManager.masterMixer = new AudioMixer("MasterMixer", "masterVolume", "dialogueVolume", "musicVolume", "soundVolume");
		return gameManager;
	}

	// The door's room: a ground, the player, the door, its range and, inside it, the attention
	// zone in front of the door; and the chapter's box, hidden until the door opens it.
	static void Door (int index, GameManager gameManager, AudioManager audio)
	{
		Box<BoxCollider>(Make("Ground", 0f, -0.5f, 0f), 40f, 1f, 40f).gameObject.layer = GroundLayer;
		GameObject player = Make("Player", 0f, 1f, -12f, "Player");
		player.AddComponent<Rigidbody>();
		Box<BoxCollider>(player, 1f, 2f, 1f);
		MainFirstPersonController controller = player.AddComponent<MainFirstPersonController>();
		controller.ground = 1 << GroundLayer;
		controller.playerMainCamera = Make("PlayerCamera", 0f, 1.8f, -12f, "MainCamera").AddComponent<Camera>();

		GameObject door = Make("Door", 0f, 1.5f, 0f);
		door.AddComponent<Animator>();
		MainDoorController doorController = Make("DoorController", 0f, 1.5f, 0f).AddComponent<MainDoorController>();
		doorController.door = door;
		doorController.endingTimerMax = 90f;
		Make("DoorEye", 0f, 2.5f, 0f).AddComponent<RotateToTarget>().rotateTarget = player.transform;

		Make("DebugInteractionCube", 0f, 0f, -4f).AddComponent<MeshRenderer>();
		DoorInteractionTrigger interaction = Box<BoxCollider>(Make("InteractionZone", 0f, 1f, -4f, "InteractionDoorTrigger"), 10f, 4f, 8f, true)
			.gameObject.AddComponent<DoorInteractionTrigger>();
		interaction.debugInteractionCube = GameObject.Find("DebugInteractionCube");
		interaction.doorInteractionText = Make("DoorInteractionText");
		Make("DebugAttentionCube", 0f, 0f, -3f).AddComponent<MeshRenderer>();
		Box<BoxCollider>(Make("AttentionZone", 0f, 1f, -3f, "AttentionTrigger"), 3f, 4f, 6f, true)
			.gameObject.AddComponent<DoorAttentionTrigger>().debugAttentionCube = GameObject.Find("DebugAttentionCube");

		audio.inOverworldSoundEffects.Add(Clip("door_sound", 0.5f));
		GameObject box = index < 10 ? Box<BoxCollider>(Make("Box", 4f, 0.5f, -2.5f, active: false), 2f, 2f, 3f, true).gameObject : null;
		GameObject prompt = box == null ? null : Make("BoxInteractionText", active: false);
		switch (index)
		{
			case 2:
				Clips(audio.chapter00IntroDialogue, "intro", 3, 2f);
				audio.chapter01_02Dialogue = Chapter("curiosity", "excitement", audio.chapter01CuriosityDialogue, audio.chapter01IdleDialogue, audio.chapter01InterruptDialogue);
				box.name = "FenrirBox";
				box.AddComponent<FenrirInteractionTrigger>().fenrirInteractionText = prompt;
				gameManager.boxFenrir = box;
				break;
			case 4:
				audio.chapter02_03Dialogue = Chapter("excitement", "bargaining", audio.chapter02ExcitementDialogue, audio.chapter02IdleDialogue, audio.chapter02InterruptDialogue);
				box.name = "JormungandrBox";
				box.AddComponent<JormungandrInteractionTrigger>().jormungandrInteractionText = prompt;
				gameManager.boxJormungandr = box;
				break;
			case 6:
				audio.chapter03_04Dialogue = Chapter("bargaining", "desperation", audio.chapter03BargainingDialogue, audio.chapter03IdleDialogue, audio.chapter03InterruptDialogue);
				box.name = "HelBox";
				box.AddComponent<HelInteractionTrigger>().helInteractionText = prompt;
				gameManager.boxHel = box;
				break;
			case 8:
				audio.chapter04_05Dialogue = Chapter("desperation", "defeat", audio.chapter04DesperationDialogue, audio.chapter04IdleDialogue, audio.chapter04InterruptDialogue);
				box.name = "LokiBox";
				box.AddComponent<LokiInteractionTrigger>().lokiInteractionText = prompt;
				gameManager.boxLoki = box;
				break;
			default:
				Clips(audio.chapter05DefeatDialogue, "defeat", 3, 2.5f);
				break;
		}
	}

	static void OrthographicCamera ()
	{
		Make("MainCamera", 0f, 0f, -10f, "MainCamera").AddComponent<Camera>().orthographic = true;
	}

	static void Fenrir ()
	{
		OrthographicCamera();
		GameObject shot = EngineHost.Prefab("FenrirProjectile");
		shot.AddComponent<Projectile>();
		shot.AddComponent<Rigidbody2D>().gravityScale = 0f;
		Box<BoxCollider2D>(shot, 0.2f, 0.5f, trigger: true);
		MainFenrirController fenrir = Make("Fenrir", 0f, -4f).AddComponent<MainFenrirController>();
		fenrir.fenrirProjectile = shot;
		fenrir.fenrirProjectileSpeed = 10f;
		fenrir.projectileFireRate = 0.25f;
		GameObject odin = Make("Odin", 0f, 3.5f, 0f, "OdinTrigger");
		odin.AddComponent<MainOdinController>();
		odin.AddComponent<OdinTrigger>();
		Box<BoxCollider2D>(odin, 2f, 1f);
		Box<BoxCollider2D>(Make("Shredder", 0f, 7f), 30f, 1f, trigger: true).gameObject.AddComponent<Shredder>();
		Make("Raven", -6f, 2f).AddComponent<RotateToTarget2D>().rotateTarget = fenrir.transform;
	}

	static void Jormungandr ()
	{
		OrthographicCamera();
		GameObject head = Make("JormungandrHead", 0f, 0f, 0f, "JormungandrHead");
		head.AddComponent<MainJormungandrController>().jormungandrTail = EngineHost.Prefab("JormungandrTail");
		head.AddComponent<RotateJormungandr>();
		Box<BoxCollider2D>(head, 1f, 1f, trigger: true);
		GameObject food = EngineHost.Prefab("JormungandrFood");
		Box<BoxCollider2D>(food, 1f, 1f);
		SpawnJormungandFood spawner = Make("FoodSpawner").AddComponent<SpawnJormungandFood>();
		spawner.jormungandrFood = food;
		spawner.borderTop = Make("BorderTop", 0f, 4f).transform;
		spawner.borderBottom = Make("BorderBottom", 0f, -4f).transform;
		spawner.borderLeft = Make("BorderLeft", -8f, 0f).transform;
		spawner.borderRight = Make("BorderRight", 8f, 0f).transform;
	}

	static void Hel ()
	{
		OrthographicCamera();
		Box<BoxCollider2D>(Make("Ground", 0f, -0.5f), 30f, 1f).gameObject.layer = GroundLayer;
		GameObject hel = Make("Hel", -6f, 0f, 0f, "Player");
		MainHelController controller = hel.AddComponent<MainHelController>();
		controller.groundLayer = 1 << GroundLayer;
		controller.jumpHeight = 300f;
		hel.AddComponent<Rigidbody2D>();
		Box<BoxCollider2D>(hel, 1f, 1f).offset = new Vector2(0f, 0.5f);
		GameObject portal = Make("HelPortal", 6f, 1f, 0f, "HelPortal");
		portal.AddComponent<HelPortalTrigger>();
		Box<BoxCollider2D>(portal, 1f, 2f, trigger: true);
	}

	static void Loki ()
	{
		OrthographicCamera();
		Make("Loki", 0f, 0f, 0f, "Player").AddComponent<MainLokiController>();
		Box<BoxCollider2D>(GameObject.Find("Loki"), 1f, 1f);
		Baldr("Baldr", 5f, 3f, true, new Vector2(5f, 3f), new Vector2(-5f, 3f));
		Baldr("BaldrTwo", 5f, -3f, false, new Vector2(-5f, -3f));
	}

	static void Baldr (string name, float x, float y, bool patrolling, params Vector2[] waypoints)
	{
		GameObject baldr = Make(name, x, y, 0f, "BaldrTrigger");
		MainBaldrController controller = baldr.AddComponent<MainBaldrController>();
		controller.isPatrolling = patrolling;
		controller.baldrSpeed = 2f;
		controller.baldrWaypoints = new Transform[waypoints.Length];
		for (int i = 0; i < waypoints.Length; i++)
			controller.baldrWaypoints[i] = Make(name + "Waypoint" + (i + 1), waypoints[i].x, waypoints[i].y).transform;
		baldr.AddComponent<BaldrTrigger>();
		baldr.AddComponent<Rigidbody2D>().gravityScale = 0f;
		Box<BoxCollider2D>(baldr, 1f, 1f, trigger: true);
	}
}
