/*
 * Calls Shrink each frame until zero scale. There, Kill deactivates the inner circle, which ends
 * these updates, and has GameScript remove it.
 */
using UnityEngine;

public class InnerCircleStateDie : State {
	public InnerCircleStateDie () {
	}
	
	public override void BeginState(FSM stateMachine) {
	}
	
	public override void UpdateState(FSM stateMachine) {
		InnerCircleScript innerCircle = stateMachine as InnerCircleScript;
		innerCircle.Shrink();
        //уменьшает внутренний круг
	}
	
	public override void EndState(FSM stateMachine) {
	}
}
