// Stand-in for the Unity engine, not Unity itself: camera, GUI, rendering and audio. Nothing is
// drawn and nothing is heard; what would be is kept readable, and a clip that plays is logged.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get { return EngineHost.Live().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// Viewport (0..1 across the screen, z the distance from the camera) to world, for an
		// orthographic camera that looks along +z.
		public Vector3 ViewportToWorldPoint (Vector3 position)
		{
			float halfHeight = orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
			return transform.position + new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * halfHeight, position.z);
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;

		public static void DrawTexture (Rect position, Texture image)
		{
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height)
		{
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material();
	}

	public class Animator : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }

		public float length { get { return (float)samples / frequency; } }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	// A played clip runs for its length in unscaled time and holds while AudioListener.pause is set.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		bool playing, paused;

		public bool isPlaying { get { return playing && !paused; } }

		public void Play ()
		{
			time = 0f;
			playing = clip != null;
			paused = false;
			Debug.Log(name + " plays " + (clip == null ? "nothing" : clip.name));
		}

		public void Pause ()
		{
			paused = true;
		}

		internal void Advance (float seconds)
		{
			if (!isPlaying || AudioListener.pause)
				return;
			time += seconds;
			if (time >= clip.length)
				playing = false;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

		public AudioMixer (string name, params string[] exposedParameters)
		{
			this.name = name;
			foreach (string parameter in exposedParameters)
				exposed[parameter] = 0f;
		}

		public bool SetFloat (string name, float value)
		{
			if (!exposed.ContainsKey(name))
				return false;
			exposed[name] = value;
			Debug.Log(this.name + ": " + name + " = " + value + " dB");
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
	}
}
