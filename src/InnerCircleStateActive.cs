/*
 * While current, calls Grow each frame, which enlarges the inner circle unless it is safe and
 * re-centres it on its parent.
 */
using UnityEngine;

public class InnerCircleStateActive : State {
	public InnerCircleStateActive () {
	}
	
	public override void BeginState(FSM stateMachine) {
	}
	
	public override void UpdateState(FSM stateMachine) {
		InnerCircleScript innerCircle = stateMachine as InnerCircleScript;
		innerCircle.Grow();
        //увеличивает внутренний круг
	}
	
	public override void EndState(FSM stateMachine) {
	}
}
