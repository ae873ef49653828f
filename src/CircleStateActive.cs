/*
 * Entering this state snaps the circle to its full _finalScale through Show, and nothing runs per
 * frame.
 */
using UnityEngine;

public class CircleStateActive : State {
	public CircleStateActive () {
	}
	
	public override void BeginState(FSM stateMachine) {
		CircleScript circle = stateMachine as CircleScript;
		circle.Show();
	}
	
	public override void UpdateState(FSM stateMachine) {
	}
	
	public override void EndState(FSM stateMachine) {
	}
}
