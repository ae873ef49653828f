using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads the splash scene, then runs the commands read from standard input, one a line,
/// and prints after each one line of what the screen shows.
/// </summary>
public static class Program
{
	const string _buttonNames = "Title ContinueCoin ContinueVideo Restart Pause";
	const string _usage = "commands: wait S | press KEY [S] (KEY: UpArrow DownArrow LeftArrow RightArrow Space Return Escape) | click BUTTON (" + _buttonNames + ")";
	static int _frames;

	public static void Main (string[] args)
	{
		if (args.Length == 2 && args[0] == "--seed") UnityEngine.Random.seed = int.Parse (args[1]);
		Scenes.Register ();
		Application.LoadLevel ("Logo");
		Host.Frame ();
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) Console.WriteLine (Run (line));
		if (!Host.quit) Application.Quit ();
	}

	/// <summary>
	/// Runs one command and answers with the status line, or with what is accepted.
	/// </summary>
	public static string Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0f;
		bool timed = words.Length == 3 || words.Length == 2 && words[0] == "wait";
		if (words.Length < 2 || words.Length > 3 || timed && !float.TryParse (words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return _usage;

		if (words[0] == "wait" && words.Length == 2) {
			Frames (seconds);
		} else if (words[0] == "press" && Enum.TryParse (words[1], out KeyCode key) && Enum.IsDefined (key)) {
			Host.SetKey (key, true);
			Frames (seconds);
			Host.SetKey (key, false);
		} else if (words[0] == "click" && words.Length == 2 && _buttonNames.Split (' ').Contains (words[1])) {
			// A click lands only where its canvas group and the button take it.
			if (Scenes._buttons.TryGetValue (words[1], out var b) && b.button != null && b.button.interactable && (b.group == null || b.group.interactable && b.group.blocksRaycasts)) {
				b.onClick ();
			}
			Frames (0f);
		} else {
			return _usage;
		}
		return Status ();
	}

	// At least one frame.
	static void Frames (float seconds)
	{
		for (int i = Math.Max (1, (int)Math.Round (seconds * 60f)); i > 0 && !Host.quit; i--) {
			Host.Frame ();
			_frames++;
		}
	}

	public static string Status ()
	{
		string status = string.Format (CultureInfo.InvariantCulture, "t={0:0.00} scene={1}", _frames / 60f, Application.loadedLevelName);
		var overlay = UnityEngine.Object.FindObjectOfType<Wellalin.Overlay> ();
		status += string.Format (CultureInfo.InvariantCulture, " fade={0:0.00}", overlay == null ? 0f : overlay.GetComponent<CanvasGroup> ().alpha);

		var sources = new List<AudioSource> ();
		var logo = UnityEngine.Object.FindObjectOfType<Wellalin.LogoScreenScript> ();
		if (logo != null) sources.Add (logo._audioSource);
		GameUIScript ui = GameUIScript._instance;
		if (ui != null) {
			var player = UnityEngine.Object.FindObjectOfType<PlayerScript> ();
			Vector3 cam = Camera.main.transform.position;
			status += string.Format (CultureInfo.InvariantCulture, " score={0} best={1} coins={2} title={3:0.00} result={4:0.00} continue=\"{5}\" coinButton={6} videoButton={7} paused={8} camera={9:0.0},{10:0.0}",
				Reg._score, Reg._hiscore, ui._coinText.text, ui._titleCanvas.alpha, ui._resultCanvas.alpha, ui._continueText.text,
				OnOff (Scenes._buttons["ContinueCoin"].button.interactable), OnOff (Scenes._buttons["ContinueVideo"].button.interactable),
				OnOff (GameScript._instance._isPaused), cam.x, cam.y);
			if (player != null) {
				Vector3 centre = player._circle.transform.position;
				status += string.Format (CultureInfo.InvariantCulture, " player=circle \"{0}\" {1} {2} at {3:0}deg, next circle at {4:0}deg",
					player._circle._innerCircle._thisText.text.Replace ("\n", " "), player._isInside ? "inside" : "outside",
					player._animator.GetBool ("Die") ? "dead" : "alive", (player._angle + 360f) % 360f, (Global.Angle (centre, NextCircle ().transform.position) + 360f) % 360f);
			}
			sources.Add (AudioManager._instance._bgmSource);
			sources.Add (AudioManager._instance._sfxSource);
		}
		status += " sounds=" + string.Join (",", sources.SelectMany (s => s.played).Select (c => c.name));
		sources.ForEach (s => s.played.Clear ());
		return status;
	}

	/// <summary>
	/// The circle built after the player's one: labels count up from the first circle's 0.
	/// </summary>
	public static CircleScript NextCircle ()
	{
		string label = UnityEngine.Object.FindObjectOfType<PlayerScript> ()._circle._innerCircle._thisText.text;
		string next = "" + (label.StartsWith ("Best") ? 1 : int.Parse (label) + 1);
		return GameScript._instance._circleLayer.transform.GetComponentsInChildren<CircleScript> ().First (c => c.gameObject.activeSelf && c._innerCircle._thisText.text == next);
	}

	static string OnOff (bool value)
	{
		return value ? "on" : "off";
	}
}
