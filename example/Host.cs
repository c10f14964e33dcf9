using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// An example host in the engine's place: it loads scene 0, then plays frames of 0.02 s from the
/// commands read one a line until the input ends or the game quits. The log is the game's own
/// prints; a message that repeats frame after frame shows once, as the console's Collapse does.
/// </summary>
public static class Host
{
	static HashSet<string> lastFrame = new HashSet<string>(), thisFrame = new HashSet<string>();

	public static void Main ()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		EngineHost.Output = Collapse;
		EngineHost.Load(0);
		for (string line; !EngineHost.QuitRequested && (line = Console.ReadLine()) != null; )
		{
			Console.WriteLine("> " + line);
			try
			{
				Run(line);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? wait S | press KEY | hold KEY[+KEY] S | mouse DX DY S | click OBJECT METHOD [ARG] | look");
			}
		}
	}

	static void Collapse (string message)
	{
		string shape = Regex.Replace(message, @"\d+(\.\d+)?(E-?\d+)?", "#");
		if (!lastFrame.Contains(shape))
			Console.WriteLine(message);
		thisFrame.Add(shape);
	}

	public static void Run (string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null: break;
			case "wait": Frames(Number(words[1])); break;
			case "press": Hold(words[1], EngineHost.FrameTime); break;
			case "hold": Hold(words[1], Number(words[2])); break;
			case "mouse":
				EngineHost.Mouse = new Vector2(Number(words[1]), Number(words[2]));
				Frames(Number(words[3]));
				EngineHost.Mouse = Vector2.zero;
				break;
			case "click": Click(words[1], words[2], words.Length > 3 ? words[3] : null); break;
			case "look": Console.Write(Look()); break;
			default: throw new FormatException(line);
		}
	}

	static float Number (string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Frames (float seconds)
	{
		for (int i = Math.Max(1, (int)Math.Round(seconds / EngineHost.FrameTime)); i > 0 && !EngineHost.QuitRequested; i--)
		{
			EngineHost.Step();
			lastFrame = thisFrame;
			thisFrame = new HashSet<string>();
		}
	}

	static void Hold (string keys, float seconds)
	{
		KeyCode[] held = keys.Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
		EngineHost.Held.UnionWith(held);
		Frames(seconds);
		EngineHost.Held.ExceptWith(held);
	}

	// What a UI button or slider does: a public method of a component on the named active object.
	static void Click (string objectName, string methodName, string argument)
	{
		GameObject target = GameObject.Find(objectName);
		MethodInfo method = null;
		Component owner = target == null ? null : EngineHost.Components(target).FirstOrDefault(c =>
			(method = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance)) != null
			&& method.GetParameters().Length == (argument == null ? 0 : 1));
		if (owner == null)
		{
			Console.WriteLine("no active object " + objectName + " with a method " + methodName);
			return;
		}
		object[] arguments = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
		try
		{
			method.Invoke(owner, arguments);
		}
		catch (TargetInvocationException e)
		{
			Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
	}

	// The screen as text.
	public static string Look ()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendLine(string.Format("scene {0} {1}, time {2:F2} s, timeScale {3}", Application.loadedLevel, Application.loadedLevelName, Time.time, Time.timeScale));
		screen.AppendLine(string.Format("cursor {0}{1}, fade alpha {2:F2}, audio {3}", Cursor.lockState, Cursor.visible ? "" : " hidden", GUI.color.a, AudioListener.pause ? "paused" : "on"));
		foreach (GameObject go in EngineHost.Live())
		{
			Vector3 angles = go.transform.eulerAngles;
			screen.Append("  " + go.name + (go.tag == "Untagged" ? "" : " [" + go.tag + "]") + " " + go.transform.position);
			screen.Append(angles.magnitude > 0.01f ? " rot " + angles : "");
			foreach (AudioSource source in EngineHost.Components(go).OfType<AudioSource>().Where(s => s.isPlaying))
				screen.Append(string.Format(" playing {0} ({1:F1}/{2:F1} s)", source.clip.name, source.time, source.clip.length));
			screen.AppendLine();
		}
		return screen.ToString();
	}
}
