/*
 * Shows a logo screen. It fades in from black over 0.5 s, plays a jingle, then fades out over 1 s
 * and loads the next scene, either after 4 s or on a key press. Key presses count only once the
 * coroutine has cleared _fadingIn.
 */
using UnityEngine;
using System.Collections;

namespace Wellalin
{
	public class LogoScreenScript : MonoBehaviour {

		public string _nextSceneName;
		public AudioSource _audioSource;
		public AudioClip _logoJingle;

		private bool    _fadingIn = false;
		private bool    _doneFadeIn = false;
		private bool    _fadingOut = false;

		void Awake()
		{
			_fadingIn = true;
			Overlay.FadeIn (0.5f, OnTransitionIn);
		}

		// Use this for initialization
		void Start () {

		}
		
		// Update is called once per frame
		void Update () {

			if (_doneFadeIn)
			{
				if (!_fadingOut)
				{
					Overlay.FadeOut (1f, () => { Application.LoadLevel(_nextSceneName);});
					// Setting the flag makes sure the fade-out starts only once instead of on
					// every frame.
					_fadingOut = true;
				}
			}
			else if (!_fadingIn)
			{
				if (Input.anyKeyDown)
				{
					_doneFadeIn = true;
				}
			}
		}

		void OnTransitionIn()
		{
			_audioSource.PlayOneShot (_logoJingle);
			StartCoroutine (FadeOut ());
		}

		IEnumerator FadeOut()
		{
			_fadingIn = false;
			yield return new WaitForSeconds (4.0f);
			_doneFadeIn = true;
		}
	}
}
