/*
 * States for the result panel of GameUIScript. TransitionIn prices the coin continue, enables the
 * buttons the player can use, then fades the panel in over 0.2 s. Active gives the panel input,
 * and Inactive removes input from both canvases. Fades use Time.deltaTime, so they run while
 * EndGame has game time stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

class ResultStateInactive : State
{
	public override void BeginState (FSM stateMachine)
	{
		(stateMachine as GameUIScript)._resultCanvas.interactable = false;
		(stateMachine as GameUIScript)._titleCanvas.interactable = false;

		(stateMachine as GameUIScript)._resultCanvas.blocksRaycasts = false;
		(stateMachine as GameUIScript)._titleCanvas.blocksRaycasts = false;
	}

	public override void UpdateState (FSM stateMachine)
	{

	}
	
	public override void EndState (FSM stateMachine)
	{
	}
}

class ResultStateTransitionIn : State
{
	GameUIScript _s;
	float _currAlpha;
	float _transitionDuration = 0.2f;

	public override void BeginState (FSM stateMachine)
	{ 
		_s = (stateMachine as GameUIScript);
		// The cost is 10 × 2^_resumeTimes, so 0 resumes cost 10 and 2 resumes cost 40.
		int resumeCost = _s.GetResumeCoinValue ();

		_s._continueText.text = "Continue (" + resumeCost + ")";
		// Both buttons start disabled, and each is enabled only if its own check below passes.
		_s._continueCoinButton.GetComponent<Button> ().interactable = false;
		_s._continueVideoButton.GetComponent<Button> ().interactable = false;

		if (Reg._coins >= resumeCost) {
			_s._continueCoinButton.GetComponent<Button> ().interactable = true;
		}

		// The video continue is offered only once per round, and only when an ad is ready.
		if (Reg._usedVideoResume == false) {
			if (Advertisement.IsReady()) {
				_s._continueVideoButton.GetComponent<Button> ().interactable = true;
			}
		}
		
		_currAlpha = 0f;
	}

	public override void UpdateState (FSM stateMachine)
	{
		// Climbs at 5 per second, so the fade-in takes about 12 frames at 60 fps.
		_currAlpha += Time.deltaTime * (1 / _transitionDuration);
		
		if (_currAlpha >= 1) {
			_currAlpha = 1f;
		}
		
		_s._resultCanvas.alpha = _currAlpha;
		
		if (_currAlpha >= 1f) {
			// At full opacity the panel hands over to ResultStateActive, which also turns on
			// raycast blocking.
			_s.SwitchState (new ResultStateActive ());
		}
	}
	
	public override void EndState (FSM stateMachine)
	{
		// Snaps alpha to its final value and enables input on the way out.
		_s._resultCanvas.alpha = 1f;
		_s._resultCanvas.interactable = true;
	}
}

class ResultStateActive : State
{
	public override void BeginState (FSM stateMachine)
	{
		(stateMachine as GameUIScript)._resultCanvas.interactable = true;
		(stateMachine as GameUIScript)._titleCanvas.interactable = false;

		(stateMachine as GameUIScript)._resultCanvas.blocksRaycasts = true;
		(stateMachine as GameUIScript)._titleCanvas.blocksRaycasts = false;
	}

	public override void UpdateState (FSM stateMachine)
	{
	}
	
	public override void EndState (FSM stateMachine)
	{
		(stateMachine as GameUIScript)._resultCanvas.interactable = false;
		(stateMachine as GameUIScript)._titleCanvas.interactable = false;
		
		(stateMachine as GameUIScript)._resultCanvas.blocksRaycasts = false;
		(stateMachine as GameUIScript)._titleCanvas.blocksRaycasts = false;
	}
}

/// <summary>
/// Fades the result panel out over 0.2 s, then hands over to ResultStateInactive.
/// </summary>
class ResultStateTransitionOut : State
{
	GameUIScript _s;
	float _currAlpha;
	float _transitionDuration = 0.2f;
	
	public override void BeginState (FSM stateMachine)
	{ 
		_s = (stateMachine as GameUIScript);
		
		_currAlpha = 1f;
	}
	
	public override void UpdateState (FSM stateMachine)
	{
		// Falls at 5 per second, ending at 0 after 0.2 s.
		_currAlpha -= Time.deltaTime * (1 / _transitionDuration);

		if (_currAlpha <= 0) {
			_currAlpha = 0f;
		}
		
		_s._resultCanvas.alpha = _currAlpha;
		
		if (_currAlpha <= 0f) {
			_s.SwitchState (new ResultStateInactive ());
		}
	}
	
	public override void EndState (FSM stateMachine)
	{
		// Leaves the panel fully hidden and not interactable.
		_s._resultCanvas.alpha = 0f;
		_s._resultCanvas.interactable = false;
	}
}
