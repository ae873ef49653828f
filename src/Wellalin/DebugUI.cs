/*
 * An on-screen debug log. The first Log or ToggleDebug call builds a persistent full-screen
 * overlay canvas with one red Arial Text. Log mirrors each message to the Unity console and shows
 * the last 15 lines, Escape clears them, and ToggleDebug shows or hides the overlay through a
 * CanvasGroup. All state is static, so one overlay serves the whole app.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Wellalin {
	public class DebugUI : MonoBehaviour {

		const int _debugStrLineMax = 15;												// макс. количество строк на экране
		static Text _debugText;								// UI Text для вывода
		static string _debugStr;																// строка для вывода
		static List<string> _debugStrings;														// очередь строк
		static bool _init;
		static GameObject _debugCanvasGO = null;
		public static bool _showDebug;

		/// <summary>
		/// Both properties need the overlay built first, since _debugText stays null until
		/// InitDebugCanvas runs.
		/// </summary>
		public static Color _debugTextColor {
			get{ return _debugText.color; }
			set { _debugText.color = value; }
		}

		public static int _debugTextSize {
			get{ return _debugText.fontSize; }
			set { _debugText.fontSize = value; }
		}
		// Use this for initialization
		void Start () {
			// The DebugUI added by InitDebugCanvas applies any _showDebug value set before the
			// overlay existed.
			ToggleDebug(_showDebug);
		}

		void Update () {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				_debugStrings.Clear();
				_debugText.text = string.Empty;
			}
		}

		public static void Log(string msg) {
			UnityEngine.Debug.Log(msg);
			if (!_init) InitDebugCanvas();

			if (_debugText == null) return;

			// The queue keeps at most 15 entries, so the 16th message drops the first; the whole
			// text is rebuilt on each call.
			if (_debugStrings.Count >= _debugStrLineMax) _debugStrings.RemoveAt(0);
			_debugStrings.Add(msg);

			string logStr = string.Empty;
			for(int i=0; i < _debugStrings.Count; i++) {
				logStr += _debugStrings[i] + "\n";
			}
			logStr += "\n===== press ESC to clear debug screen =====";
			_debugText.text = logStr;
		}

		static void InitDebugCanvas() {

			if(_debugCanvasGO == null) {

				_debugStrings = new List<string>();
				// Инициализация компонентов

				_debugCanvasGO = new GameObject("_Debug");
				_debugCanvasGO.layer = LayerMask.NameToLayer("UI");
				_debugCanvasGO.AddComponent<DebugUI>();
				_debugCanvasGO.AddComponent<CanvasGroup>();

				Canvas debugCanvas = _debugCanvasGO.AddComponent<Canvas>();							// создаем слой канвас
				debugCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
				debugCanvas.sortingOrder = 9999; 															// чтобы UI был выше всего

				int screenWidth = Screen.width;
				int screenHeight = Screen.height;
				CanvasScaler debugCanvasScaler = _debugCanvasGO.AddComponent<CanvasScaler>();
				debugCanvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
				// The reference resolution is the screen size at creation, so the scale factor
				// starts at 1.
				debugCanvasScaler.referenceResolution = new Vector2 (screenWidth, screenHeight);
				debugCanvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;

				Object.DontDestroyOnLoad(_debugCanvasGO);


				GameObject debugTextGO = new GameObject("_Debug Text");
				debugTextGO.layer = LayerMask.NameToLayer("UI");
				debugTextGO.transform.SetParent(_debugCanvasGO.transform, false);

				_debugText = debugTextGO.AddComponent<Text>();
				_debugText.color = Color.red;
				// Anchors of 0–1 with zero sizeDelta stretch the text over the whole canvas.
				_debugText.rectTransform.anchorMin = Vector2.zero;
				_debugText.rectTransform.anchorMax = Vector2.one;
				_debugText.rectTransform.sizeDelta = Vector2.zero;
				_debugText.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");

				Object.DontDestroyOnLoad(debugTextGO);

				_init = true;
			}
		}

		public static void ToggleDebug(bool val) {
			if (!_init) InitDebugCanvas();
			_debugCanvasGO.GetComponent<CanvasGroup>().interactable = val;
			_debugCanvasGO.GetComponent<CanvasGroup>().blocksRaycasts = val;
			_showDebug = val;

			// Alpha 0 only hides the overlay; Log keeps collecting lines while it is hidden.
			if (_showDebug) _debugCanvasGO.GetComponent<CanvasGroup>().alpha = 1;
			else _debugCanvasGO.GetComponent<CanvasGroup>().alpha = 0;
		}
	}
}
