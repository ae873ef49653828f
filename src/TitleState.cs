/*
 * Fade states for the title canvas. TransitionIn raises alpha from 0 to 1 in 0.2 s and then
 * switches to TitleStateActive, which gives the title canvas clicks and raycasts. TransitionOut
 * lowers alpha to 0 and hands over to ResultStateInactive, which turns off input on both canvases.
 */
using UnityEngine;

class TitleStateTransitionIn : State
{
	GameUIScript _s;
	float _currAlpha;
	float _transitionDuration = 0.2f;
	
	public override void BeginState (FSM stateMachine)
	{ 
		_s = (stateMachine as GameUIScript);
		
		_currAlpha = 0f;
	}
	
	public override void UpdateState (FSM stateMachine)
	{
		// Real frame time, so the fade runs even while the game is paused.
		_currAlpha += Time.deltaTime * (1 / _transitionDuration);
		
		if (_currAlpha >= 1) {
			_currAlpha = 1f;
		}
		
		_s._titleCanvas.alpha = _currAlpha;
		
		if (_currAlpha >= 1f) {
			_s.SwitchState (new TitleStateActive ());
		}
	}
	
	public override void EndState (FSM stateMachine)
	{
		// Snaps alpha to exactly 1 and enables input on the way out.
		_s._titleCanvas.alpha = 1f;
		_s._titleCanvas.interactable = true;
	}
}

class TitleStateActive : State
{
	/// <summary>
	/// Only the title canvas takes input here, so a tap reaches OnClickTitleScreen.
	/// </summary>
	public override void BeginState (FSM stateMachine)
	{
		(stateMachine as GameUIScript)._resultCanvas.interactable = false;
		(stateMachine as GameUIScript)._titleCanvas.interactable = true;

		(stateMachine as GameUIScript)._resultCanvas.blocksRaycasts = false;
		(stateMachine as GameUIScript)._titleCanvas.blocksRaycasts = true;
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

class TitleStateTransitionOut : State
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
		// Falls at 5 per second, so alpha reaches zero after 0.2 s.
		_currAlpha -= Time.deltaTime * (1 / _transitionDuration);

		if (_currAlpha <= 0) {
			_currAlpha = 0f;
		}
		
		_s._titleCanvas.alpha = _currAlpha;
		
		if (_currAlpha <= 0f) {
			// Hands over to ResultStateInactive, so neither canvas takes input once the title has
			// faded out.
			_s.SwitchState (new ResultStateInactive ());
		}
	}
	
	public override void EndState (FSM stateMachine)
	{
		_s._titleCanvas.alpha = 0f;
		_s._titleCanvas.interactable = false;
	}
}
