/*
 * Checks the splash, the menu scenes and the scene fader by loading a scene, running Run steps and
 * reading levels, panels, the cursor, GUI.color and the log. Click steps name an object, a method
 * on one of its components and an optional argument. Audio levels are read back from the "dB"
 * lines that AudioMixer.SetFloat logs.
 */
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void SplashGoesToTheMenuAfterItsDelay ()
	{
		Scene(0);
		Assert.Equal(GameManager.MainGameState.Splash, Get<GameManager>("GameManager").currentMainGameState);
		// At 4.8 seconds the splash is still showing and by 5.1 the menu has loaded, so the delay
		// lies between these.
		Run("wait 4.8");
		Assert.Equal(0, Application.loadedLevel);
		Run("wait 0.2", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("MainMenuPanel"));
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.True(Cursor.visible);
	}

	[Fact]
	public void MenuButtonsSwitchThePanels ()
	{
		Scene(1);
		Run("click GameManager ShowOptionsPanel");
		Assert.True(Shown("OptionsPanel"));
		Assert.False(Shown("MainMenuPanel"));
		Run("click GameManager OptionsMenuSwitch");
		Assert.True(Shown("MainMenuPanel"));
		// Returning from options must show only the main menu, with neither the options panel nor
		// the pause panel.
		Assert.False(Shown("OptionsPanel") || Shown("PausePanel"));
		Run("click GameManager ShowWarningPanel");
		Assert.True(Shown("WarningPanel") && Shown("MainMenuPanel"));
		Run("click GameManager HideWarningPanel", "click GameManager ShowPausePanel");
		// The warning panel overlays the main menu, but the pause panel replaces it.
		Assert.False(Shown("WarningPanel") || Shown("MainMenuPanel"));
		Run("click GameManager HidePausePanel", "click GameManager HideMainMenuPanel", "click GameManager ShowOptionsPanel", "click GameManager HideOptionsPanel");
		Assert.False(Shown("PausePanel") || Shown("OptionsPanel") || Shown("MainMenuPanel"));
	}

	[Fact]
	public void SceneButtonsLoadOpenAndQuit ()
	{
		Scene(1);
		Run("click GameManager LoadNextScene", "wait 0.02");
		Assert.Equal("2_DoorCuriosity", Application.loadedLevelName);
		// The delayed load has not happened at 1.4 seconds and has by 1.6.
		Run("click GameManager LoadScene 1_MainMenu", "wait 0.02", "click GameManager LoadNextSceneDelayed", "wait 1.4");
		Assert.Equal(1, Application.loadedLevel);
		Run("wait 0.2");
		Assert.Equal(2, Application.loadedLevel);
		Run("click GameManager OpenURL https://example.org", "click GameManager QuitApplication");
		Assert.True(Logged("OpenURL: https://example.org"));
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void VolumeSlidersSetTheExposedLevels ()
	{
		Scene(1);
		Run("click AudioManager SetMasterVolume -20", "click AudioManager SetDialogueVolume -10",
			"click AudioManager SetMusicVolume -5", "click AudioManager SetEffectVolume 0");
		Assert.Equal(new[] { "MasterMixer: masterVolume = -20 dB", "MasterMixer: dialogueVolume = -10 dB",
			"MasterMixer: musicVolume = -5 dB", "MasterMixer: soundVolume = 0 dB" }, Log.FindAll(l => l.StartsWith("MasterMixer")));

		// With only musicVolume exposed, SetFloat returns false for masterVolume and logs nothing,
		// so one line is left.
		Audio.masterMixer = new AudioMixer("MusicOnly", "musicVolume");
		Run("click AudioManager SetMasterVolume -30", "click AudioManager SetMusicVolume -3");
		Assert.Equal(new[] { "MusicOnly: musicVolume = -3 dB" }, Log.FindAll(l => l.StartsWith("MusicOnly")));
	}

	[Fact]
	public void MenuCameraFollowsTheMouseSmoothly ()
	{
		Scene(1);
		Transform view = GameObject.Find("MenuCamera").transform;
		// After 0.1 seconds the yaw is partway there, between 1 and 10 degrees; after settling it
		// reaches 62.5 and pitch 335.
		Run("mouse 0.5 0.2 0.1");
		Assert.InRange(view.eulerAngles.y, 1f, 10f);
		Run("mouse 0.5 0.2 0.4", "wait 0.6");
		Assert.Equal(62.5f, view.eulerAngles.y, 0.5f);
		Assert.Equal(335f, view.eulerAngles.x, 0.5f);
	}

	[Fact]
	public void SceneFadesInAfterEachLoadAndOutOnRequest ()
	{
		Scene(0);
		// 0.92 just after the load shows a fade-in under way, fully clear by 1.2 seconds.
		Assert.Equal(0.92f, GUI.color.a, 0.01f);
		Run("wait 1.2");
		Assert.Equal(0f, GUI.color.a);
		Run("click SceneFader BeginFade 1", "wait 0.5");
		// 0.4 after half a second of fading out is a rate of 0.8 per second; on the next load the
		// fade-in starts from 1, and the same rate gives 1 - 0.8 × 0.5 = 0.6 half a second later.
		Assert.Equal(0.4f, GUI.color.a, 0.01f);
		Run("wait 1", "click GameManager LoadScene 2_DoorCuriosity", "wait 0.5");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0.6f, GUI.color.a, 0.03f);
	}

	[Fact]
	public void FaderLivesOnThroughLoads ()
	{
		Scene(0);
		GameObject fader = GameObject.Find("SceneFader"), managers = GameObject.Find("GameManager");
		Run("wait 5.5", "click GameManager LoadScene 7_Hel", "wait 0.1");
		// The fader is the same object after two loads, while the old GameManager is destroyed and
		// reads as false.
		Assert.Same(fader, GameObject.Find("SceneFader"));
		Assert.NotSame(managers, GameObject.Find("GameManager"));
		Assert.False(managers);
	}
}
