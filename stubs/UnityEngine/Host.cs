// Stand-in for the Unity engine (no registry serves one that runs outside Unity): the frame loop,
// the messages Awake, Start and Update, coroutines, scene loading, time, input and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: the start runs frames, holds keys and resets the world.
	/// </summary>
	public static class Host
	{
		internal static List<Component> _all = new List<Component> ();
		internal static bool _loading;
		internal static int _frame;
		internal static float _time;
		internal static string _nextScene;
		static List<Routine> _routines = new List<Routine> ();

		/// <summary>
		/// Set by Application.Quit: the run ends after that frame.
		/// </summary>
		public static bool quit;

		class Routine
		{
			public MonoBehaviour _owner;
			public IEnumerator _body;
			public float _resumeAt;
			public int _frame;
		}

		/// <summary>
		/// One frame: keys, physics, Start and Update, coroutines, then a pending scene load.
		/// </summary>
		public static void Frame ()
		{
			_frame++;
			_time += Time.deltaTime;
			Input.Step ();
			Physics2D.Step ();
			MonoBehaviour[] now = _all.OfType<MonoBehaviour> ().ToArray ();
			foreach (MonoBehaviour m in now) {
				if (!m._started && Runs (m)) {
					m._started = true;
					m.Send ("Start");
				}
			}
			foreach (MonoBehaviour m in now) {
				if (m._started && Runs (m)) m.Send ("Update");
			}
			foreach (Routine r in _routines.ToArray ()) {
				bool alive = !r._owner._destroyed && r._owner.gameObject.activeInHierarchy;
				if (alive && (r._frame == _frame || _time < r._resumeAt - 0.0001f)) continue;
				if (!alive || !Resume (r)) _routines.Remove (r);
			}
			if (_nextScene != null) LoadScene ();
		}

		public static void SetKey (KeyCode key, bool held)
		{
			if (held) {
				Input._held.Add (key);
			} else {
				// Released at once, so a press right after counts again.
				Input._held.Remove (key);
				Input._last.Remove (key);
			}
		}

		/// <summary>
		/// Destroys every object, kept ones too, and clears time, keys and coroutines.
		/// </summary>
		public static void Reset ()
		{
			foreach (Component c in _all) c._destroyed = c.gameObject._destroyed = true;
			_all.Clear ();
			_routines.Clear ();
			Input._held.Clear ();
			_nextScene = null;
			quit = false;
			PlayerPrefs._values = null;
		}

		static bool Runs (MonoBehaviour m)
		{
			return !m._destroyed && m.enabled && m.gameObject.activeInHierarchy;
		}

		internal static void Awake (MonoBehaviour m)
		{
			if (_loading || m._awoken) return;
			m._awoken = true;
			m.Send ("Awake");
		}

		internal static void Wake (GameObject go)
		{
			foreach (MonoBehaviour m in go.transform.GetComponentsInChildren<MonoBehaviour> ()) {
				if (m.gameObject.activeInHierarchy) Awake (m);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { _owner = owner, _body = body };
			if (Resume (r)) _routines.Add (r);
		}

		static bool Resume (Routine r)
		{
			if (!r._body.MoveNext ()) return false;
			r._frame = _frame;
			r._resumeAt = _time + (r._body.Current is WaitForSeconds w ? w._seconds : 0f);
			return true;
		}

		static void LoadScene ()
		{
			string name = _nextScene;
			_nextScene = null;
			foreach (Transform t in _all.OfType<Transform> ().Where (t => t._parent == null && !t.gameObject._keep).ToList ()) {
				Object.Destroy (t.gameObject);
			}
			Application.loadedLevelName = name;
			_loading = true;
			SceneManager._scenes[name] ();
			_loading = false;
			foreach (MonoBehaviour m in _all.OfType<MonoBehaviour> ().ToList ()) {
				if (m.gameObject.activeInHierarchy) Awake (m);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float _seconds;

		public WaitForSeconds (float seconds)
		{
			_seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> _held = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> _last = new HashSet<KeyCode> ();
		static HashSet<KeyCode> _down = new HashSet<KeyCode> ();

		public static Vector3 mousePosition;
		public static bool anyKeyDown { get { return _down.Count > 0; } }

		public static bool GetKey (KeyCode key)
		{
			return _held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return _down.Contains (key);
		}

		internal static void Step ()
		{
			_down = new HashSet<KeyCode> (_held.Except (_last));
			_last = new HashSet<KeyCode> (_held);
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The scene is built at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name)
		{
			Host._nextScene = name;
		}

		public static void Quit ()
		{
			PlayerPrefs.Save ();
			Host.quit = true;
		}
	}

	/// <summary>
	/// Kept in a small file of key=value lines: the first read loads it, Application.Quit writes it.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		internal static Dictionary<string, int> _values;

		static Dictionary<string, int> Values {
			get {
				if (_values == null) {
					_values = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (kv => kv[0], kv => int.Parse (kv[1])) : new Dictionary<string, int> ();
				}
				return _values;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			return Values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values[key] = value;
		}

		internal static void Save ()
		{
			File.WriteAllLines (path, Values.Select (kv => kv.Key + "=" + kv.Value));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// The scene list: the start registers each scene by name with the code that builds its objects.
	/// </summary>
	public static class SceneManager
	{
		internal static Dictionary<string, Action> _scenes = new Dictionary<string, Action> ();

		public static void Register (string name, Action build)
		{
			_scenes[name] = build;
		}
	}
}
