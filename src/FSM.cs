/*
 * A minimal state machine component that holds one current State and ticks it from Unity's Update.
 */
using UnityEngine;

public class FSM : MonoBehaviour {

	private State currentState;

	public void SwitchState(State newState) {
		if (currentState != null) {
			currentState.EndState (this);
		}

		// Null is allowed and leaves the machine idle.
		currentState = newState;
		if (currentState != null) {
			currentState.BeginState (this);
		}
	}

	private void Update() {
		if (currentState != null) {
			currentState.UpdateState (this);
		}		
	}
}
