/*
 * Shrinks the circle each frame. At zero scale, Shrink calls Kill, which switches to
 * CircleStateDead.
 */
using UnityEngine;

public class CircleStateDie : State {
	public CircleStateDie () {
	}
	
	public override void BeginState(FSM stateMachine) {
	}
	
	public override void UpdateState(FSM stateMachine) {
		CircleScript circle = stateMachine as CircleScript;
		circle.Shrink();
	}
	
	public override void EndState(FSM stateMachine) {
	}
}
