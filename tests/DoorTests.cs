/*
 * Drives the door scenes through the Play helpers and checks the results. Scene loads a level by
 * number, Run feeds scripted key, mouse, wait and click steps, and Until waits on a condition. The
 * tests then read the door controller's state, the "plays" lines that audio sources write to the
 * log, which objects are shown, and the cursor, pause and player transforms. The dialogue lists on
 * Audio are counted as lines are told, so a count that drops by one shows that exactly one line
 * was used.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;
using State = MainDoorController.DoorStates;

public class DoorTests
{
	/// <summary>
	/// Read fresh on each use from the MainDoorController on the object named DoorController, so
	/// every assertion sees the current state.
	/// </summary>
	static State Door { get { return Get<MainDoorController>("DoorController").currentDoorState; } }

	[Fact]
	public void CuriosityTellsEachLineOnceThenOpensTheFenrirBox ()
	{
		Scene(2);
		Assert.Equal(State.Intro, Door);
		Assert.True(Logged("DialoguePlayer plays intro_2"));
		WalkToDoor();
		Assert.Equal(State.Curiosity, Door);
		Silence();
		Run("press E");
		Assert.Equal(2, Audio.chapter01CuriosityDialogue.Count);
		Assert.True(Logged("SoundEffectsPlayer plays door_sound"));
		TellAll(Audio.chapter01CuriosityDialogue);
		// The regex anchors one digit after curiosity_, so interrupt, idle and transition clips
		// are not counted; three matches means each of the three lines played once.
		Assert.Equal(3, Log.FindAll(l => Regex.IsMatch(l, "^DialoguePlayer plays curiosity_\\d$")).Count);
		Assert.True(Logged("DialoguePlayer plays curiosity_to_excitement"));
		Assert.True(Shown("FenrirBox"));
		// Unitialized is the enum member's own spelling; the door returns to it once the box is
		// shown.
		Assert.Equal(State.Unitialized, Door);
	}

	[Fact]
	public void IntroWaitsADelayDrawnOnceFromItsRange ()
	{
		Scene(2);
		List<float> waits = new List<float>();
		// Each pass measures from the moment the player goes quiet until the dialogue source plays
		// again, six samples in all.
		for (int i = 0; i < 6; i++)
		{
			Silence();
			float quiet = Time.time;
			Until(() => Audio.dialoguePlayer.isPlaying);
			waits.Add(Time.time - quiet);
		}
		// Every wait must fall between 1 and 5.05 seconds, and at least one must exceed 3, so a
		// delay that stays at the low end fails.
		Assert.All(waits, wait => Assert.InRange(wait, 1f, 5.05f));
		Assert.Contains(waits, wait => wait > 3f);
	}

	[Theory]
	[InlineData(4, "excitement", "JormungandrBox")]
	[InlineData(6, "bargaining", "HelBox")]
	[InlineData(8, "desperation", "LokiBox")]
	public void ChapterTellsItsLinesThenOpensItsBox (int scene, string chapter, string box)
	{
		Scene(scene);
		Assert.False(Shown(box));
		WalkToDoor();
		// Picks the dialogue list that belongs to the scene: 4 excitement, 6 bargaining, any other
		// bargaining-free case desperation.
		List<AudioClip> lines = scene == 4 ? Audio.chapter02ExcitementDialogue : scene == 6 ? Audio.chapter03BargainingDialogue : Audio.chapter04DesperationDialogue;
		TellAll(lines);
		Assert.Empty(lines);
		// Three numbered lines, then a clip whose name continues with _to_, before the box
		// appears.
		Assert.Equal(3, Log.FindAll(l => Regex.IsMatch(l, "^DialoguePlayer plays " + chapter + "_\\d$")).Count);
		Assert.True(Logged("DialoguePlayer plays " + chapter + "_to_"));
		Assert.True(Shown(box));
	}

	[Fact]
	public void LeavingMidLineInterruptsThenIdlesUntilAttentionReturns ()
	{
		Scene(2);
		WalkToDoor();
		Silence();
		// The player presses E, walks left for half a second while the line is still playing, then
		// waits 0.3 seconds.
		Run("press E", "wait 0.5", "hold A 0.5", "wait 0.3");
		Assert.True(Logged("DialoguePlayer plays curiosity_interrupt_"));
		Assert.Equal(State.CuriosityIdle, Door);
		Assert.True(Get<DoorInteractionTrigger>("InteractionZone").isPlayerInteracting);
		Until(() => Logged("DialoguePlayer plays curiosity_idle_"));
		Assert.Equal(State.CuriosityIdle, Door);
		Run("hold D 0.5");
		Assert.Equal(State.Curiosity, Door);
		// The list stays at 2, as it is right after one completed press in the first test, so the
		// interrupted line is not put back.
		Assert.Equal(2, Audio.chapter01CuriosityDialogue.Count);
	}

	[Fact]
	public void ELinesNeedTheDoorsRangeAttentionAndSilence ()
	{
		Scene(4);
		Until(() => Audio.dialoguePlayer.isPlaying);
		// Walking forward 1.6 seconds reaches the attention zone but not the interaction zone, and
		// E there leaves all three excitement lines unused.
		Run("hold W 1.6", "wait 0.4");
		Assert.True(Get<DoorAttentionTrigger>("AttentionZone").isPlayerAttentive);
		Assert.False(Get<DoorInteractionTrigger>("InteractionZone").isPlayerInteracting);
		Assert.False(Shown("DoorInteractionText"));
		Silence();
		Run("press E");
		Assert.Equal(3, Audio.chapter02ExcitementDialogue.Count);

		Run("hold S 1.5", "wait 0.5");
		WalkToDoor();
		Silence();
		// The second E comes while the first line is still playing, so the count drops only from 3
		// to 2.
		Run("press E", "wait 0.5", "press E");
		Assert.Equal(2, Audio.chapter02ExcitementDialogue.Count);
		Silence();
		// After walking left, E in silence still uses no line, so attention is needed as well as
		// range.
		Run("hold A 0.5", "wait 0.3", "press E");
		Assert.Equal(2, Audio.chapter02ExcitementDialogue.Count);
	}

	[Fact]
	public void BoxIgnoresEUntilTheLinesAreTold ()
	{
		Scene(2);
		// Turns the Fenrir box on before any line is told; E beside it must neither show its
		// prompt nor leave scene 2.
		GameObject.Find("GameManager").GetComponent<GameManager>().boxFenrir.SetActive(true);
		WalkToDoor();
		Run("hold D 0.6", "wait 0.5", "press E", "wait 0.1");
		Assert.False(Shown("BoxInteractionText"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void DefeatTellsItsLinesHidesTheDoorAndResets ()
	{
		Scene(10);
		Assert.Equal(State.Defeat, Door);
		WalkToDoor();
		TellAll(Audio.chapter05DefeatDialogue);
		// Defeat lines must play in order 1, 2, 3, with nothing else logged under that prefix.
		Assert.Equal(new[] { "DialoguePlayer plays defeat_1", "DialoguePlayer plays defeat_2", "DialoguePlayer plays defeat_3" },
			Log.FindAll(l => l.StartsWith("DialoguePlayer plays defeat")));
		Assert.True(Shown("Door"));
		Run("press E");
		Assert.False(Shown("Door"));
		// The message shows 60 seconds into the scene and the menu loads 30 seconds after that, at
		// 90 seconds.
		Until(() => Shown("MessageText"), 60f);
		Assert.Equal(60f, Time.time, 0.05f);
		Until(() => Application.loadedLevel == 1, 40f);
		Assert.Equal(90f, Time.time, 0.05f);
		Run("wait 0.02");
		Assert.True(Shown("MainMenuPanel"));
	}

	[Fact]
	public void EscapePausesAndResumesInGameButNotInTheMenu ()
	{
		Scene(2);
		Run("press Escape", "wait 0.02");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("PausePanel") && AudioListener.pause && Cursor.visible);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		float heard = Audio.dialoguePlayer.time;
		Run("wait 1", "click GameManager ShowOptionsPanel", "click GameManager OptionsMenuSwitch");
		// With time scale 0 and the listener paused, a one-second wait and a trip through the
		// options panel leave the dialogue time unchanged.
		Assert.Equal(heard, Audio.dialoguePlayer.time);
		Assert.True(Shown("PausePanel"));
		Run("press Escape", "wait 0.02");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("PausePanel") || AudioListener.pause);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

		// In the main menu, scene 1, Escape must not pause.
		Scene(1);
		Run("press Escape");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("PausePanel"));
	}

	[Fact]
	public void CursorIsLockedInGameScenesAndFreeInMenus ()
	{
		Scene(5);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.False(Cursor.visible);
		Scene(0);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.True(Cursor.visible);
	}

	[Fact]
	public void PlayerTurnsWalksAndJumpsOnlyFromTheGround ()
	{
		Scene(2);
		Transform player = GameObject.Find("Player").transform;
		// These mouse steps should leave a 50 degree yaw on the player and a camera pitch of -40,
		// which eulerAngles reports wrapped into 0..360 as 320.
		Run("mouse 1 0 0.2", "mouse 0 10 1");
		Assert.Equal(50f, player.eulerAngles.y, 0.1f);
		Assert.Equal(320f, GameObject.Find("PlayerCamera").transform.localEulerAngles.x, 0.1f);
		Run("hold W 0.5", "wait 0.5");
		// Distance walked from the starting position (0, 1, -12), which must be 2 to 4 units along
		// a 50 degree heading, matching the yaw.
		Vector3 walked = player.position - new Vector3(0f, 1f, -12f);
		Assert.InRange(walked.magnitude, 2f, 4f);
		Assert.Equal(50f, Mathf.Atan2(walked.x, walked.z) * Mathf.Rad2Deg, 0.5f);
		Assert.Equal(1f, player.position.y, 0.01f);

		Run("press Space", "wait 0.2");
		Assert.True(player.position.y > 1.5f);
		float rising = player.GetComponent<Rigidbody>().velocity.y;
		// A second Space in the air must not push the player up again, so the vertical velocity
		// keeps falling below the first reading.
		Run("press Space", "wait 0.02");
		Assert.True(player.GetComponent<Rigidbody>().velocity.y < rising);
		Run("wait 1");
		// After a second the player has landed back at height 1.
		Assert.Equal(1f, player.position.y, 0.01f);
	}

	[Fact]
	public void DoorEyeFacesThePlayer ()
	{
		Scene(2);
		Transform eye = GameObject.Find("DoorEye").transform, player = GameObject.Find("Player").transform;
		Run("hold A+W 0.8");
		// The eye's forward vector must match the unit direction to the player to within 0.01.
		Vector3 toPlayer = (player.position - eye.position).normalized, facing = eye.rotation * Vector3.forward;
		Assert.True((toPlayer - facing).magnitude < 0.01f);
	}
}
