/*
 * An abstract state with enter, per-frame and exit hooks; each hook receives the owning FSM.
 */
using UnityEngine;

public abstract class State {

	public abstract void BeginState(FSM stateMachine);
	public abstract void UpdateState(FSM stateMachine);
	public abstract void EndState(FSM stateMachine);
}
