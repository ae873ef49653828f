/*
 * A circle that actors move on, run as a state machine: Spawn resets it and enters either
 * CircleStateSpawn, whose per-frame Expand grows the scale to _finalScale, or CircleStateActive at
 * once. Despawn moves it to CircleStateDie, whose per-frame Shrink calls Kill at zero scale. Kill
 * parks the circle in the inert dead state and asks GameScript to remove it. The circle despawns
 * its inner circle and actors along with itself, and Activate and Deactivate set its outline
 * color.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircleScript : FSM {
	public InnerCircleScript _innerCircle;
	public float _scaleDuration;
	public float _finalScale;
	public bool _isCheckpoint;
	/// <summary>
	/// Actors on this circle. Despawn despawns every entry, and Spawn empties the list.
	/// </summary>
	public List<ActorScript> _actors;

	private float _currScale;
	private float _scaleSpeed;

	void Awake () {
	}

	public void Spawn(Vector3 position, float scale, bool instant) {
		GetComponent<Renderer>().material.SetColor("_OutlineColor", Reg._NEW_COLOR);

		_isCheckpoint = false;
		_actors.Clear();

		Deactivate();

		transform.position = position;
		transform.localScale = Vector3.zero;

		_finalScale = scale;
		_currScale = 0f;

		// Expand and Shrink share this rate, so each takes _scaleDuration of game time. For
		// example, scale 2 over 0.5 s gives 4 per second.
		_scaleSpeed = scale/_scaleDuration;

		gameObject.SetActive(true);

		// сначала увеличиваем круг
		if (instant) SwitchState (new CircleStateActive ());
		else SwitchState (new CircleStateSpawn ());
	}

	public void Despawn() {
		_innerCircle.Despawn();

		for (int i=0;i<_actors.Count;i++) {
			_actors[i].Despawn();
		}

		SwitchState (new CircleStateDie ());
	}
		
	public void Kill() {
		SwitchState (new CircleStateDead ());

		_currScale = 0f;

		GameScript._instance.RemoveCircle(gameObject);
	}

	// методы для увеличивания и уменьшения круга ( масштабирования )
	public void Expand() {
		_currScale += GameTime.gameDeltaTime * _scaleSpeed;

		if (_currScale >= _finalScale) {
			_currScale = _finalScale;
			SwitchState (new CircleStateActive ()); // и уже потом активируем круг
		}

		transform.localScale = new Vector3(_currScale, _currScale, _currScale);
	}

	public void Shrink() {
		_currScale -= GameTime.gameDeltaTime * _scaleSpeed;

		if (_currScale <= 0f) {
			_currScale = 0f;
		}

		if (_currScale <= 0f) {
			Kill();
		}

		transform.localScale = new Vector3(_currScale, _currScale, _currScale);
	}

	public void Show() {
		_currScale = _finalScale;
		transform.localScale = new Vector3(_currScale, _currScale, _currScale);
	}

	public void Activate() {
		// Checkpoint circles keep their inner circle dormant.
		if (!_isCheckpoint) _innerCircle.Activate ();
		GetComponent<Renderer>().material.SetColor("_OutlineColor", Reg._ACTIVE_COLOR);
	}

	public void Deactivate() {
		GetComponent<Renderer>().material.SetColor("_OutlineColor", Reg._INACTIVE_COLOR);
		if (_innerCircle != null) _innerCircle.Deactivate();
	}

	public void ShowScore(string txt) {
		_innerCircle._isSafe = true;

		Activate();
		_innerCircle._thisText.fontSize = 12;
		_innerCircle._thisText.text = txt;
	}

	private void KillEnemies() {
		for (int i=0; i<_actors.Count;i++) {
			if ( _actors[i].CompareTag("Enemy") ) {
				_actors[i].GetComponent<EnemyScript>().Despawn();
			}
		}
	}

	/// <summary>
	/// Enemies are despawned but left in _actors. The inner circle is marked safe and then removed.
	/// </summary>
	public void SetAsCheckpoint() {
		_isCheckpoint = true;
		KillEnemies();
		_innerCircle._isSafe = true;
		_innerCircle.Kill();
	}
}
