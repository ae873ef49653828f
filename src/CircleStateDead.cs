/*
 * An inert end state: every hook is empty, so nothing drives the circle until it is switched
 * again.
 */
using UnityEngine;

public class CircleStateDead : State {
	public CircleStateDead () {
	}

	public override void BeginState(FSM stateMachine) {
	}

	public override void UpdateState(FSM stateMachine) {
	}

	public override void EndState(FSM stateMachine) {
	}
}
