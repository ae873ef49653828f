// Stand-in for the Unity engine (no registry serves one that runs outside Unity): renderers,
// text, animator, audio and canvas parts hold plain data that the start prints; nothing is drawn
// or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> _colors = new Dictionary<string, Color> ();

		public Color color {
			get { return _colors.TryGetValue ("_Color", out Color c) ? c : Color.white; }
			set { SetColor ("_Color", value); }
		}

		public void SetColor (string propertyName, Color value)
		{
			_colors[propertyName] = value;
		}

		internal Material Clone ()
		{
			return new Material { name = name, _colors = new Dictionary<string, Color> (_colors) };
		}
	}

	/// <summary>
	/// Each renderer has its own material; Instantiate copies it.
	/// </summary>
	public class Renderer : Component
	{
		Material _material = new Material ();

		public Material material { get { return _material; } }
		public Material[] materials { get { return new[] { _material }; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
		public int fontSize;
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, bool> _bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			_bools[name] = value;
		}

		public bool GetBool (string name)
		{
			return _bools.TryGetValue (name, out bool value) && value;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		/// <summary>
		/// The clips played, in order, for the start to print and clear.
		/// </summary>
		[NonSerialized] public List<AudioClip> played = new List<AudioClip> ();

		public void Play ()
		{
			played.Add (clip);
		}

		public void PlayOneShot (AudioClip clip, float volumeScale = 1f)
		{
			played.Add (clip);
		}
	}

	public enum RenderMode { ScreenSpaceOverlay }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public int sortingOrder;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class CanvasRenderer : Component
	{
	}

	public class Font : Object
	{
	}

	public static class Resources
	{
		public static Object GetBuiltinResource (Type type, string path)
		{
			var resource = (Object)Activator.CreateInstance (type);
			resource.name = path;
			return resource;
		}
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	/// <summary>
	/// Writes to standard error, so standard output keeps the start's status lines.
	/// </summary>
	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.Error.WriteLine ("Warning: " + message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine ("Error: " + message);
		}
	}
}
