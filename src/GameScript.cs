/*
 * Builds and runs a round of the game. Awake sets up ads, the fade-in, the frame rate, the
 * singleton and the object pools, then loads saved data. Start calls RestartGame, which returns
 * pooled objects, calls InitGame, unpauses and fades in the title. InitGame lays out a chain of
 * circles, each beside the one before at a drifting angle and held by a DistanceJoint2D. Each new
 * circle may get an enemy and a ring of coins, and then the player spawns on the first circle.
 * Pausing sets GameTime._gameSpeed to 0, which freezes everything that moves on game time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameScript : MonoBehaviour
{
	public GameObject _playerPrefab;
	public GameObject _circlePrefab;
	public GameObject _innerCirclePrefab;
	public GameObject _enemyPrefab;
	public GameObject _coinPrefab;

	public GameObject _playerLayer;
	public GameObject _enemyLayer;
	public GameObject _circleLayer;
	public GameObject _coinLayer;


	public float _minCircleSize = 3f;
	public float _maxCircleSize = 10f;
	public int _maxCircles = 20;
	public float _angleOffset = 30f;

	public float _coinAppearRate = 0.8f;
	public float _coinAppearDist = 1.0f;
	/// <summary>
	/// Chance passed to Global.TestThreshold once for each generated circle.
	/// </summary>
	private static float _enemyAppearRate = 0.5f;

	private ObjectPool _circlePool;
	private ObjectPool _innerCirclePool;
	private ObjectPool _enemyPool;
	private ObjectPool _coinPool;

	/// <summary>
	/// Static, so the player object survives restarts; InitGame instantiates it only when it is
	/// still null.
	/// </summary>
	private static PlayerScript _player;
	private static CircleScript _firstCircle;
	private static CircleScript _currCircle;
	private static CircleScript _lastCircle;
	/// <summary>
	/// Heading of the chain in degrees, carried from one GenerateNextCircle call to the next.
	/// </summary>
	private static float _lastAngle;
	private static int _circlePoolMax;

	private static List<CircleScript> _circleList;
	/// <summary>
	/// Set to -1 on restart, so the first circle is labelled 0.
	/// </summary>
	private static int _circleCounter;

	//Each level registers its delegate to run when screen is tapped/clicked
	public static Action _onTapScreen;

	//We also create a static reference to this script, so we can call it from any other script.
	//Normally, we access other scripts using this:
	//GameObject.Find("[title of the game object]").GetComponent<[script name]>()
	//...but calling it using Find() can get very slow.
	//If you want to get EVERY FRAME then it is recommended to find it once and store the reference, or use the singleton pattern.
	public static GameScript _instance;

	public bool _isPaused;

	// Use this for initialization
	void Awake ()
	{
		string gameId = "YOUR_IOS_GAME_ID";
		if (Application.platform == RuntimePlatform.Android) {
			gameId = "YOUR_ANDROID_GAME_ID";
		}
		Advertisement.Initialize(gameId, true);


		// Static fields outlive a scene reload, so a tap handler left over from before is cleared
		// here.
		_onTapScreen = null;

		Wellalin.Overlay.FadeIn (0.5f);

		//Setting maximum fps
		//REQUIRED FOR CORRECT PHYSICS CALCULATION
		Application.targetFrameRate = 60;

		if (_instance != null) {
			Destroy(_instance);
		}
		
		_instance = this;

		// For example, _maxCircles 20 gives 40 circles, 40 inner circles and 80 enemies in the
		// pools.
		_circlePoolMax = _maxCircles * 2;

		_circlePool = new ObjectPool (_circlePrefab, _circlePoolMax, _circleLayer);
		_innerCirclePool = new ObjectPool (_innerCirclePrefab, _circlePoolMax, _circleLayer);
		_enemyPool = new ObjectPool (_enemyPrefab, _circlePoolMax * 2, _enemyLayer);
		_coinPool = new ObjectPool (_coinPrefab, 300, _coinLayer);

		_circleList = new List<CircleScript> ();

		Reg.LoadGame ();
	}
	
	public void EndGame ()
	{
		PauseGame ();
		GameUIScript._instance.ShowResultWindow ();
	}
	
	public void ContinueGame ()
	{
		// The circle the player died on becomes the checkpoint, unless it is the first circle.
		CircleScript cs = _player._circle;

		if (cs != _firstCircle) {
			cs.SetAsCheckpoint ();
		}

		_player.Revive ();

		UnpauseGame ();
	}
	
	public void RestartGame ()
	{
		_firstCircle = null;
		_currCircle = null;
		_lastCircle = null;

		_lastAngle = 0f;

		_circleList.Clear ();
		_circleCounter = -1;

		int circleChildCount = _circleLayer.transform.childCount;
		
		// Hands every child of each layer back to its pool before InitGame takes new objects.
		for (int i = 0; i < circleChildCount; i++) {
			_circlePool.FreeObject (_circleLayer.transform.GetChild(i).gameObject);
		}

		for (int i = 0; i < circleChildCount; i++) {
			_innerCirclePool.FreeObject (_circleLayer.transform.GetChild(i).gameObject);
		}

		int enemyChildCount = _enemyLayer.transform.childCount;
		
		for (int i = 0; i < enemyChildCount; i++) {
			_enemyPool.FreeObject (_enemyLayer.transform.GetChild(i).gameObject);
		}
		
		int coinChildCount = _coinLayer.transform.childCount;
		
		for (int i = 0; i < coinChildCount; i++) {
			_coinPool.FreeObject (_coinLayer.transform.GetChild(i).gameObject);
		}
		
		InitGame ();

		UnpauseGame ();
		
		GameUIScript._instance.SwitchState (new TitleStateTransitionIn ());
	}

	void InitGame ()
	{
		Reg.ResetRound ();
		
		// Always 12 units wide and placed at once; the best score is shown on it.
		_firstCircle = GenerateNextCircle (true);
		_firstCircle.ShowScore ("Best\n" + Reg._hiscore);

		//Set up camera
		GameObject.FindObjectOfType<CameraScript> ()._follow = true;
		GameObject.FindObjectOfType<CameraScript> ()._followTarget = _firstCircle.gameObject;
		
		// Starts at 1 because the first circle already exists. For example, with 20 circles this
		// makes 19 more. Enemies and coins go on each new _currCircle, so the first circle never
		// gets any.
		for (int i = 1; i < _maxCircles; i++) {
			GenerateNextCircle (false);
			GenerateEnemy ();
			GenerateCoin ();
		}
		
		if (_player == null) {
			GameObject go = GameObject.Instantiate (_playerPrefab);
			go.transform.SetParent (_playerLayer.transform);
			_player = go.GetComponent<PlayerScript> ();
		}

		_player.Spawn (_firstCircle);
		// The collider stays off for 0.5 s after spawning, until EnablePlayer turns it on.
		_player.GetComponent<Collider2D> ().enabled = false;
		
		StartCoroutine (EnablePlayer ());
		
		AudioManager.PlayBGM ();
	}
	
	void Start ()
	{
		GameUIScript._instance.HideResultWindow ();

		RestartGame ();
	}

	IEnumerator EnablePlayer ()
	{
		yield return new WaitForSeconds (0.5f);
		_player.GetComponent<Collider2D> ().enabled = true;
	}

	public CircleScript GenerateNextCircle (bool instant)
	{
		GameObject go = _circlePool.GetNextObject ();
		GameObject innerGo = _innerCirclePool.GetNextObject ();

		float newSize = UnityEngine.Random.Range (_minCircleSize, _maxCircleSize);
		// Only the first circle keeps the pooled object's current position; later circles are
		// placed beside the previous one.
		Vector3 newPos = go.transform.position;

		_currCircle = go.GetComponent<CircleScript> ();

		if (_lastCircle != null) {
			Vector3 lastPos = _lastCircle.transform.position;
			float lastSize = _lastCircle._finalScale;

			// The heading drifts by a random step each circle and is clamped to ±360. For example,
			// 90 + 25 gives 115.
			_lastAngle += UnityEngine.Random.Range (-_angleOffset, _angleOffset);
			_lastAngle = Mathf.Clamp (_lastAngle, -360f, 360f);
			float angle = _lastAngle * Mathf.Deg2Rad;

			// Leaves a 0.5 gap between the two rims. For example, sizes 12 and 6 give 6 + 3 + 0.5
			// = 9.5.
			float dist = lastSize / 2 + newSize / 2 + 0.5f;
			newPos.x = dist * Mathf.Cos (angle) + lastPos.x;
			newPos.y = dist * Mathf.Sin (angle) + lastPos.y;

			// The joint keeps the new circle at that distance from the previous circle's
			// Rigidbody2D.
			DistanceJoint2D d = _currCircle.GetComponent<DistanceJoint2D> ();
			d.connectedBody = _lastCircle.GetComponent<Rigidbody2D> ();
			d.distance = dist;
		} else {
			newSize = 12f;
			// A heading of 90 degrees points along +y, so the second circle is placed directly
			// above the first.
			_lastAngle = 90f;
		}

		_currCircle.Spawn (newPos, newSize, instant);
		_circleList.Add (_currCircle);
		_circleCounter++;

		InnerCircleScript ics = innerGo.GetComponent<InnerCircleScript> ();
		_currCircle._innerCircle = ics;

		ics.Spawn (_currCircle, "" + _circleCounter);
		
		_lastCircle = _currCircle;
		
		return _currCircle;
	}
	
	public void GenerateEnemy ()
	{
		if (Global.TestThreshold (_enemyAppearRate)) {
			GameObject go = _enemyPool.GetNextObject ();
			EnemyScript es = go.GetComponent<EnemyScript> ();

			es.Spawn (_currCircle);
			// Angle and direction are set after Spawn, so they take effect from the next movement
			// update.
			es._angle = UnityEngine.Random.Range (0f, 360f);
			es._direction = Global.TestThreshold (0.5f) ? -1 : 1;

			_currCircle._actors.Add (es);
		}
	}

	public void GenerateCoin ()
	{
		if (Global.TestThreshold (_coinAppearRate)) {
			// The coin count depends on the circle's size. For example, scale 10 with spacing 1
			// gives a circumference of about 31.4 and max 16, so the integer Random.Range gives 3
			// to 15 coins.
			float r = _currCircle._finalScale / 2f;
			float totalCirc = 2f * Mathf.PI * r;
			float angle = UnityEngine.Random.Range (0f, 360f);
			float numCoins = totalCirc / _coinAppearDist;
			int min = 3;
			int max = Mathf.RoundToInt (numCoins / 2f);

			// Step added to the angle between coins, computed from the spacing and two radii.
			float angleStep = Mathcf.GetTriangleAngle (_coinAppearDist, r, r);
			int iterations = UnityEngine.Random.Range (min, max);
			bool flip = false;

			for (int i = 0; i < iterations; i++) {
				GameObject go = _coinPool.GetNextObject ();
				CoinScript cs = go.GetComponent<CoinScript> ();

				cs.Spawn (_currCircle);
				if (flip) {
					cs.FlipActor ();
				}
				cs._angle = angle;

				angle += angleStep;

				_currCircle._actors.Add (cs);
			}

		}
	}

	public void RemoveCircle (GameObject go)
	{
		_circlePool.FreeObject (go);
	}

	public void RemoveInnerCircle (GameObject go)
	{
		_innerCirclePool.FreeObject (go);
	}

	public void RemoveEnemy (GameObject go)
	{
		_enemyPool.FreeObject (go);
	}

	public void RemoveCoin (GameObject go)
	{
		_coinPool.FreeObject (go);
	}
	





	public void TogglePauseGame ()
	{
		if (_isPaused) {
			UnpauseGame ();	
		} else {
			PauseGame ();
		}
	}

	public void PauseGame ()
	{
		// GameTime._gameSpeed 0 stops everything driven by GameTime.gameDeltaTime; the UI fades
		// use Time.deltaTime and keep running.
		GameTime._gameSpeed = 0f;
		_isPaused = true;
	}
	
	public void UnpauseGame ()
	{
		GameTime._gameSpeed = 1f;
		_isPaused = false;
	}









	public void TapScreen ()
	{
		//If the game is not paused, and if _onTapScreen has something registered to it, then run it.
		if (_isPaused == false && _onTapScreen != null) {
			_onTapScreen ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateDebug ();
	}

	void UpdateDebug ()
	{
		//EXIT GAME HACK
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}

		//Space key
		if (Input.GetKeyDown (KeyCode.Space)) {
			TapScreen ();
		}

		//Enter key
		if (Input.GetKeyDown (KeyCode.Return)) {
			// Reloads the current scene, which runs Awake and Start again.
			Application.LoadLevel (Application.loadedLevelName);
		}
	}
}
