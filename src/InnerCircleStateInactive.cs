/*
 * An idle state with empty hooks, so the inner circle's scale and position stay as they are.
 */
using UnityEngine;

public class InnerCircleStateInactive : State {
	public InnerCircleStateInactive () {
	}
	
	public override void BeginState(FSM stateMachine) {
	}
	
	public override void UpdateState(FSM stateMachine) {
	}
	
	public override void EndState(FSM stateMachine) {
	}
}
