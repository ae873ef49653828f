using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: builds in code the objects, components and values that the
/// scenes Logo and Game hold, as Unity would load them. Clips and sprites are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The buttons of the loaded Game scene by name: the button, the canvas group it sits in and
	/// the handler it was wired to.
	/// </summary>
	public static Dictionary<string, (Button button, CanvasGroup group, Action onClick)> _buttons = new Dictionary<string, (Button, CanvasGroup, Action)> ();

	public static void Register ()
	{
		LayerMask.names[8] = "Circle";
		SceneManager.Register ("Logo", BuildLogo);
		SceneManager.Register ("Game", BuildGame);
	}

	static void BuildLogo ()
	{
		var logo = new GameObject ("Logo").AddComponent<Wellalin.LogoScreenScript> ();
		logo._nextSceneName = "Game";
		logo._audioSource = logo.gameObject.AddComponent<AudioSource> ();
		logo._logoJingle = new AudioClip { name = "jingle" };
	}

	static void BuildGame ()
	{
		var cameraObject = new GameObject ("Main Camera") { tag = "MainCamera" };
		cameraObject.transform.position = new Vector3 (0f, 0f, -10f);
		cameraObject.AddComponent<Camera> ();
		cameraObject.AddComponent<Rigidbody2D> ();
		var cameraScript = cameraObject.AddComponent<CameraScript> ();
		cameraScript._camera = cameraObject;
		cameraScript._mSpeed = 10f;

		var game = new GameObject ("Game").AddComponent<GameScript> ();
		game._playerPrefab = Actor<PlayerScript> ("Player", 4f).gameObject;
		game._enemyPrefab = Actor<EnemyScript> ("Enemy", 2f).gameObject;
		game._coinPrefab = Actor<CoinScript> ("Coin", 0f).gameObject;
		var player = game._playerPrefab.GetComponent<PlayerScript> ();
		player._checkpointCount = 3;
		player._sprite = Child (player.gameObject, "Sprite").AddComponent<SpriteRenderer> ();
		player._animator = player.gameObject.AddComponent<Animator> ();

		var circle = Prefab ("Circle", "Circle").AddComponent<CircleScript> ();
		circle.gameObject.layer = LayerMask.NameToLayer ("Circle");
		circle._scaleDuration = 0.5f;
		circle._actors = new List<ActorScript> ();
		circle.gameObject.AddComponent<Renderer> ();
		circle.gameObject.AddComponent<CircleCollider2D> ();
		circle.gameObject.AddComponent<Rigidbody2D> ();
		circle.gameObject.AddComponent<DistanceJoint2D> ();
		game._circlePrefab = circle.gameObject;

		var inner = Prefab ("InnerCircle", "Untagged").AddComponent<InnerCircleScript> ();
		inner._expandSpeed = 0.2f;
		inner._shrinkDuration = 0.5f;
		inner._startScale = 0.3f;
		inner._thisCircle = Child (inner.gameObject, "Circle");
		inner._thisCircle.tag = "Circle";
		inner._thisCircle.AddComponent<Renderer> ();
		inner._thisCircle.AddComponent<CircleCollider2D> ();
		inner._thisText = Child (inner.gameObject, "Text").AddComponent<TextMesh> ();
		game._innerCirclePrefab = inner.gameObject;

		game._playerLayer = new GameObject ("Player Layer");
		game._enemyLayer = new GameObject ("Enemy Layer");
		game._circleLayer = new GameObject ("Circle Layer");
		game._coinLayer = new GameObject ("Coin Layer");

		var audio = new GameObject ("Audio").AddComponent<AudioManager> ();
		audio._bgmSource = audio.gameObject.AddComponent<AudioSource> ();
		audio._sfxSource = audio.gameObject.AddComponent<AudioSource> ();
		audio._bgm = new AudioClip { name = "bgm" };
		audio._sfx_flip = new AudioClip { name = "flip" };
		audio._sfx_getCoin = new AudioClip { name = "coin" };
		audio._sfx_die = new AudioClip { name = "die" };
		audio._sfx_button = new AudioClip { name = "button" };
		audio._sfx_checkpoint = new AudioClip { name = "checkpoint" };

		var ui = new GameObject ("UI").AddComponent<GameUIScript> ();
		ui._titleCanvas = Child (ui.gameObject, "Title").AddComponent<CanvasGroup> ();
		ui._resultCanvas = Child (ui.gameObject, "Result").AddComponent<CanvasGroup> ();
		ui._resultCanvas.alpha = 0f;
		ui._resultCanvas.interactable = ui._resultCanvas.blocksRaycasts = false;
		ui._continueText = Child (ui._resultCanvas.gameObject, "Continue Text").AddComponent<Text> ();
		ui._continueCoinButton = Child (ui._resultCanvas.gameObject, "Continue Coin");
		ui._continueVideoButton = Child (ui._resultCanvas.gameObject, "Continue Video");
		ui._coinText = Child (ui.gameObject, "Coin Text").AddComponent<Text> ();
		GameObject pause = Child (ui.gameObject, "Pause");
		ui._pauseButtonAnim = pause.AddComponent<Animator> ();

		_buttons.Clear ();
		Wire ("Title", Child (ui._titleCanvas.gameObject, "Title Button"), ui._titleCanvas, ui.OnClickTitleScreen);
		Wire ("ContinueCoin", ui._continueCoinButton, ui._resultCanvas, ui.OnClickContinueCoin);
		Wire ("ContinueVideo", ui._continueVideoButton, ui._resultCanvas, ui.OnClickContinueVideo);
		Wire ("Restart", Child (ui._resultCanvas.gameObject, "Restart"), ui._resultCanvas, ui.OnClickRestart);
		Wire ("Pause", pause, null, ui.OnClickPauseButton);
	}

	/// <summary>
	/// An actor prefab: its tag is its name, a 0.25 trigger circle, and the rim displacement that
	/// puts player, enemies and coins on one path.
	/// </summary>
	static T Actor<T> (string name, float speed) where T : ActorScript, new ()
	{
		T actor = Prefab (name, name).AddComponent<T> ();
		actor._speed = speed;
		actor._displace = 0.8f;
		actor.gameObject.AddComponent<CircleCollider2D> ().radius = 0.25f;
		return actor;
	}

	// A prefab is built inactive, so it never wakes, updates or collides.
	static GameObject Prefab (string name, string tag)
	{
		var go = new GameObject (name) { tag = tag };
		go.SetActive (false);
		return go;
	}

	static GameObject Child (GameObject parent, string name)
	{
		var go = new GameObject (name);
		go.transform.SetParent (parent.transform, false);
		return go;
	}

	static void Wire (string name, GameObject buttonObject, CanvasGroup group, Action onClick)
	{
		_buttons[name] = (buttonObject.AddComponent<Button> (), group, onClick);
	}
}
