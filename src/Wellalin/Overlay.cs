/*
 * Draws a full-screen black image on an overlay canvas that persists across scene loads and sorts
 * above other canvases, creating it lazily on the first FadeIn or FadeOut. It fades the image by
 * changing the CanvasGroup alpha. Because all state is static, only one fade runs at a time. A new
 * call replaces the callback and duration and continues from the current alpha. The component's
 * Update drives the static state machine once per frame, and the callback runs once when alpha
 * passes 0 or 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Wellalin
{
	public class Overlay : MonoBehaviour {

		private enum ScreenState { Black, TransitionIn, TransitionOut, Transparent};
		private static GameObject _instance;
		private static GameObject _overlay;
		private static Action _callback;

		private static ScreenState _state;
		private static float _alpha = 1f;
		private static float _duration = 1f;

		public static void Init()
		{
			if (_instance == null)
			{
				_instance = new GameObject("_Overlay");
				_instance.AddComponent<Canvas>();
				_instance.AddComponent<CanvasScaler>();
				_instance.AddComponent<CanvasGroup>();
				_instance.AddComponent<Overlay>();

				Canvas canvas = _instance.GetComponent<Canvas>();
				_instance.layer = LayerMask.NameToLayer("UI");
				canvas.renderMode = RenderMode.ScreenSpaceOverlay;
				canvas.sortingOrder = 9998;

				int w = Screen.width;
				int h = Screen.height;

				CanvasScaler scaler = _instance.GetComponent<CanvasScaler>();
				scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
				// Using the current screen size as the reference resolution keeps scaling at 1 on
				// the device it starts on.
				scaler.referenceResolution = new Vector2(w, h);
				scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;

				DontDestroyOnLoad(_instance);

				_overlay = new GameObject("_Overlay Image");
				_overlay.AddComponent<CanvasRenderer>();
				_overlay.AddComponent<Image>();

				RectTransform rectTransform = _overlay.GetComponent<RectTransform>();
				rectTransform.SetParent(_instance.transform, false);
				rectTransform.sizeDelta = Vector2.zero;
				rectTransform.anchorMin = Vector2.zero;
				rectTransform.anchorMax = Vector2.one;
				_overlay.GetComponent<Image>().color = Color.black;

				_state = ScreenState.Black;
				_alpha = 1f;
				_duration = 1f;
			}
		}

		public static void FadeIn(float duration = 1f, Action OnDoneCB = null)
		{
			Init();
			_callback = OnDoneCB;
			_duration = duration;
			_instance.SetActive(true);
			_state = ScreenState.TransitionIn;
		}

		public static void FadeOut(float duration = 1f, Action OnDoneCB = null)
		{
			Init();
			_callback = OnDoneCB;
			_duration = duration;
			_instance.SetActive(true);
			_state = ScreenState.TransitionOut;
		}

		static void StaticUpdate ()
		{
			switch (_state)
			{
			case ScreenState.TransitionIn:
				// Alpha falls by deltaTime/duration each frame. For example, with duration 0.5 at
				// 60 fps it falls about 0.033 per frame and reaches 0 after roughly 30 frames.
				_alpha -= Time.deltaTime * (1f/_duration);
				if (_alpha < 0)
				{
					_alpha = 0;
					_state = ScreenState.Transparent;
					// Deactivating the canvas stops it from blocking the view and also stops
					// Update, so the state stays Transparent until FadeIn or FadeOut reactivates
					// it.
					_instance.SetActive(false);
					if (_callback != null)
					{
						_callback();
					}
				}
				_instance.GetComponent<CanvasGroup>().alpha = _alpha;
				break;
			case ScreenState.TransitionOut:
				_alpha += Time.deltaTime * (1f/_duration);
				if (_alpha > 1f)
				{
					_alpha = 1f;
					// The canvas stays active in the Black state, so the screen remains covered
					// during a scene load started from the callback.
					_state = ScreenState.Black;
					if (_callback != null)
					{
						_callback();
					}
				}
				_instance.GetComponent<CanvasGroup>().alpha = _alpha;
				break;
			}

		}

		void	Update ()
		{
			StaticUpdate ();
		}
	}
}
