using UnityEngine;

public class AudioManager : MonoBehaviour
{
	//The hub for all the audio in the game.
	//Each object that plays sound must have an Audio Source.
	//Sounds played with PlayOneShot use the volume dial of the source and ignore the per-clip volume
	//Sounds played with source.play use source's own volume dial and the clip volume dial which multiplies with the source's own volume dial

	//The first Audio Source, _bgmSource, loops
	//The second Audio Source, _sfxSource, uses PlayOneShot(clip)
	//The signature of PlayOneShot() is: PlayOneShot(sound effect for this source, volume multiplier)
	//The volume multiplier simply multiplies with the current volume.

	public AudioSource _bgmSource;
	public AudioSource _sfxSource;

	public AudioClip _bgm;
	public AudioClip _sfx_flip;
	public AudioClip _sfx_getCoin;
	public AudioClip _sfx_die;
	public AudioClip _sfx_button;
	public AudioClip _sfx_checkpoint;

	//We also create a static reference to this script, so we can call it from any other script
	//Normally, we access other scripts using this:
	//GameObject.Find("[title of the game object]").GetComponent<[script name]>()
	//...but calling it using Find() can get very slow.
	//If you want to get EVERY FRAME then it is recommended to find it once and store the reference, or use the singleton pattern.
	public static AudioManager _instance;

	//One of the lesser known functions that comes with Unity
	//Good way to initialize things
	//Happens right before start() functions, even if the script is disabled
	//void Awake() is executed at the very beginning so use it to setup stuff
	void Awake ()
	{
		//The singleton pattern is best used with Awake() because Awake() is guaranteed to run first before all.
		if (_instance != this) {
			Destroy(_instance);
		}
		
		//_instance setting this object is very important.
		//If attempt to get this script while _instance is NULL, we will get warning messages and our script will break.
		_instance = this;
	}

	/// <summary>
	/// Plays a one-shot through the shared sfx source, so overlapping clips do not cut each other
	/// off. Needs Awake to have run first, or _instance is null and this throws.
	/// </summary>
	public static void PlayClip (AudioClip clip, float volume = 1f)
	{
		//access the audiosource through the singleton
		_instance._sfxSource.PlayOneShot (clip, volume);
	}

	/// <summary>
	/// Starts the looping music only once. A source that already has a clip is left alone, so
	/// calling this on every restart does not restart the track.
	/// </summary>
	public static void PlayBGM ()
	{
		// The clip field doubles as the "already started" flag. Clearing it makes the next call
		// assign and play _bgm again.
		if (_instance._bgmSource.clip == null) {
			_instance._bgmSource.clip = _instance._bgm;
			_instance._bgmSource.loop = true;
			_instance._bgmSource.Play ();
		}
	}
}
