using UnityEngine;

public class CircleStateSpawn : State {
	public CircleStateSpawn () {
	}
	
	public override void BeginState(FSM stateMachine) {
	}
	
	/// <summary>
	/// Only valid on a CircleScript; on any other FSM the cast gives null and Expand throws.
	/// </summary>
	public override void UpdateState(FSM stateMachine) {
		CircleScript circle = stateMachine as CircleScript;
		//* as - проверяет, можно ли данный объект привести к типу CircleScript. stateMachine можно привести к CircleScript, то есть
		//если stateMachine ссылается на объект типа CircleScript, то результатом as будет ненулевое значение. 
		circle.Expand();//приводим круг к размеру _finalScale за _scaleDuration сек
	}
	
	public override void EndState(FSM stateMachine) {
	}
}
