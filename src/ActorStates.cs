/*
 * Life-cycle states for ActorScript. Spawn grows the actor from zero to full scale in 0.2 s while
 * it moves, then calls Activate. Active only moves it. Die turns off the collider, shrinks the
 * actor to zero and calls Deactivate. Inactive does nothing.
 */
using UnityEngine;

public class ActorStateSpawn : State
{
	float _scale;
	float _expandDuration = 0.2f;
	
	public override void BeginState (FSM stateMachine)
	{
		_scale = 0f;
		stateMachine.transform.localScale = Vector3.zero;
	}
	
	public override void UpdateState (FSM stateMachine)
	{
		(stateMachine as ActorScript).RefreshMoveSpeed ();
		(stateMachine as ActorScript).UpdateMovement ();

		// Grows by 5 per second (1 / 0.2). At 60 fps that is about 0.083 per frame, so full size
		// takes about 12 frames.
		_scale += GameTime.gameDeltaTime * (1 / _expandDuration);
		
		if (_scale >= 1f) {
			_scale = 1f;
		}
		
		stateMachine.transform.localScale = new Vector3 (_scale, _scale);
		
		// Switching to the active state leads to EndState below, which turns the collider back on.
		if (_scale >= 1f) {
			(stateMachine as ActorScript).Activate ();
		}
	}
	
	public override void EndState (FSM stateMachine)
	{
		stateMachine.GetComponent<Collider2D> ().enabled = true;
	}
}

public class ActorStateActive : State
{
	public override void BeginState (FSM stateMachine)
	{
		(stateMachine as ActorScript).RefreshMoveSpeed ();
	}

	public override void UpdateState (FSM stateMachine)
	{
		(stateMachine as ActorScript).UpdateMovement ();
	}
	
	public override void EndState (FSM stateMachine)
	{
	}
}

public class ActorStateDie : State
{
	float _scale;
	float _shrinkDuration = 0.2f;
	
	public override void BeginState (FSM stateMachine)
	{
		stateMachine.GetComponent<Collider2D> ().enabled = false;
		// Shrinking starts from the current scale, so an actor that is only partly grown
		// disappears sooner.
		_scale = stateMachine.transform.localScale.x;
	}
	
	public override void UpdateState (FSM stateMachine)
	{
		_scale -= (GameTime.gameDeltaTime * (1 / _shrinkDuration));
		
		// Clamps at zero so the scale never goes negative before the hand-off to the inactive
		// state.
		if (_scale < 0) {
			_scale = 0f;
		}
		
		stateMachine.transform.localScale = new Vector3 (_scale, _scale);

		if (_scale <= 0) {
			(stateMachine as ActorScript).Deactivate ();
		}
	}
	
	public override void EndState (FSM stateMachine)
	{
	}
}

public class ActorStateInactive : State
{
	public override void BeginState (FSM stateMachine)
	{
	}

	public override void UpdateState (FSM stateMachine)
	{
	}

	public override void EndState (FSM stateMachine)
	{
	}
}
