using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// UI state machine for the title and result screens. It also handles the continue flows that spend
/// coins or play a video.
/// </summary>
public class GameUIScript : FSM
{
	public Text _coinText;
	public Text _continueText;

	public GameObject _continueCoinButton;
	public GameObject _continueVideoButton;

	public CanvasGroup _resultCanvas;
	public CanvasGroup _titleCanvas;
	
	public static GameUIScript _instance;

	public Animator _pauseButtonAnim;

	//One of the lesser known functions that comes with Unity
	//Good way to initialize things
	//Happens right before start() functions, even if the script is disabled
	//void Awake is executed at the very beginning so use it to setup stuff
	void Awake ()
	{
		//Singleton pattern is best used with Awake() because Awake() is guaranteed to run first before all, while other functions like start() don't have this guarantee.
		if (_instance != this) {
			Destroy(_instance);
		}

		//_instance setting this object is very important!
		//If we attempt to get this script while _instance is NULL, we will get warning messages and our script will break.
		_instance = this;
	}

	void Start ()
	{
		_resultCanvas.alpha = 0f;
		_titleCanvas.alpha = 1f;

		SwitchState (new TitleStateTransitionIn ());
	}

	public void UpdateCoin ()
	{
		_coinText.text = "" + Reg._coins;
	}

	public void ShowResultWindow ()
	{
		SwitchState (new ResultStateTransitionIn ());
	}
	
	public void HideResultWindow ()
	{
		SwitchState (new ResultStateTransitionOut ());
	}

	public void OnClickTitleScreen ()
	{
		AudioManager.PlayClip (AudioManager._instance._sfx_button);

		SwitchState (new TitleStateTransitionOut ());
	}

	public void OnClickContinueCoin ()
	{
		AudioManager.PlayClip (AudioManager._instance._sfx_button);

		// Read the cost before incrementing _resumeTimes, because the price depends on that count.
		// The result state only enables this button when there are enough coins.
		int value = GetResumeCoinValue ();
		Reg._coins -= value;
		Reg._resumeTimes++;

		//Update UI
		UpdateCoin ();

		ContinueGame ();
	}

	public void OnClickContinueVideo ()
	{
		AudioManager.PlayClip (AudioManager._instance._sfx_button);

		// If no ad is ready, nothing happens. The game is paused only while an ad actually shows.
		if (Advertisement.IsReady()) {
			GameScript._instance.PauseGame ();
			
			var options = new ShowOptions { resultCallback = OnShowAdComplete };
			Advertisement.Show(null, options);
		}
	}

	public void OnClickRestart () 
	{
      	AudioManager.PlayClip (AudioManager._instance._sfx_button);

		RestartGame ();
	}

	public void OnClickPauseButton ()
	{
      	AudioManager.PlayClip (AudioManager._instance._sfx_button);

		GameScript._instance.TogglePauseGame ();
		_pauseButtonAnim.SetBool ("isPaused", GameScript._instance._isPaused);
	}






	/// <summary>
	/// Every ad outcome, including Failed and Skipped, lets the player continue. The video resume
	/// is used once per round.
	/// </summary>
	void OnShowAdComplete (ShowResult res)
	{
		switch (res) {
		case ShowResult.Finished:
			{
				break;
			}
			
		case ShowResult.Failed:
			{
				break;
			}
			
		case ShowResult.Skipped:
			{
				break;
			}
		}

		Reg._usedVideoResume = true;

		ContinueGame ();
	}

	void ContinueGame ()
	{
		HideResultWindow ();
		GameScript._instance.ContinueGame ();
	}

	void RestartGame ()
	{
      	HideResultWindow ();
		GameScript._instance.RestartGame ();
	}











	/// <summary>
	/// The price doubles with each paid resume in a round: 10, 20, 40 and so on. _resumeTimes
	/// resets with the round.
	/// </summary>
	public int GetResumeCoinValue ()
	{
		float value = 10F * Mathf.Pow (2f, Reg._resumeTimes);

		return Mathf.RoundToInt (value);
	}
}
