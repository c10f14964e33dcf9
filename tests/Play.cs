using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The stand-in keeps its state in statics, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host's own scenes through its commands and the stand-in's frame loop, and keeps the log.
/// </summary>
static class Play
{
	public static readonly List<string> Log = new List<string>();

	public static void Scene (int index)
	{
		EngineHost.Reset();
		UnityEngine.Random.InitState(7);
		Log.Clear();
		EngineHost.Output = Log.Add;
		Scenes.Register();
		EngineHost.Load(index);
		Run("wait 0.1");
	}

	public static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	public static T Get<T> (string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static bool Shown (string name)
	{
		return GameObject.Find(name) != null;
	}

	public static bool Logged (string start)
	{
		return Log.Any(line => line.StartsWith(start));
	}

	public static AudioManager Audio { get { return Get<AudioManager>("AudioManager"); } }

	public static void Until (Func<bool> done, float seconds = 10f)
	{
		for (float t = 0f; t < seconds && !done(); t += EngineHost.FrameTime)
			Run("wait 0.02");
	}

	public static void Silence ()
	{
		Until(() => !Audio.dialoguePlayer.isPlaying);
	}

	// Into the attention zone in front of the door, right after a line ends: the next intro or
	// idle line waits at least a second, and the range is only offered in silence.
	public static void WalkToDoor ()
	{
		Until(() => Audio.dialoguePlayer.isPlaying, 6f);
		Silence();
		Run("hold W 1.6", "wait 0.4");
	}

	public static void TellAll (List<AudioClip> lines)
	{
		for (int i = 0; i < 10 && lines.Count > 0; i++)
		{
			Silence();
			Run("press E");
		}
		Silence();
		Run("wait 0.1");
	}

	// Tells a door chapter's lines, then steps to its box and presses E there.
	public static void OpenBox (int scene, string box, Func<AudioManager, List<AudioClip>> lines)
	{
		Scene(scene);
		WalkToDoor();
		TellAll(lines(Audio));
		Run("hold D 0.6", "wait 0.5", "press E", "wait 0.1");
	}

	public static GameObject[] Named (string start)
	{
		return EngineHost.Live().Where(o => o.name.StartsWith(start)).ToArray();
	}
}
