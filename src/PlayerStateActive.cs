/*
 * The active player state ticks input and movement every frame and, while current, turns each
 * screen tap into a flip.
 */
using UnityEngine;

public class PlayerStateActive : State {
	private FSM _fsm;

	public PlayerStateActive () {
	}
	
	public override void BeginState(FSM stateMachine) {
		GameScript._onTapScreen += TapScreen;
		_fsm = stateMachine;
	}
	
	public override void UpdateState(FSM stateMachine) {
		PlayerScript player = stateMachine as PlayerScript;
		player.UpdateInput();
		player.UpdateMovement();
	}
	
	public override void EndState(FSM stateMachine) {
		// Unsubscribing here stops taps from flipping a player that has left this state.
		GameScript._onTapScreen -= TapScreen;
		_fsm = null;
	}

	private void TapScreen() {
		(_fsm as PlayerScript).FlipActor();
	}
}
