/*
 * The growing core inside a circle, with a state machine of its own. Spawn shrinks it to nothing
 * and leaves it inactive. Activate starts InnerCircleStateActive, whose per-frame Grow enlarges
 * _thisCircle, and Despawn starts InnerCircleStateDie, whose Shrink calls Kill at zero. Every size
 * change re-centres it on the parent circle's x and y.
 */
using UnityEngine;

public class InnerCircleScript : FSM {
	/// <summary>
	/// While true, Grow stops adding to the scale.
	/// </summary>
	public bool _isSafe;
	public float _expandSpeed;
	public float _shrinkDuration;
	public float _startScale;
	public GameObject _thisCircle;
	public TextMesh _thisText;

	private CircleScript _parentCircle;
	private float _currScale;

	public void Spawn(CircleScript circle, string text) {
		_isSafe = false;
		// Must be set before UpdatePosition, which reads the parent's position.
		_parentCircle = circle;
		_thisText.text = text;
		_thisText.fontSize = 24;

		gameObject.SetActive(true);
		transform.localScale = Vector3.zero;
		_thisCircle.transform.localScale = Vector3.zero;


		_currScale = _startScale;
		UpdatePosition();
		Deactivate();
		// updateposition обновляет позицию внутреннего круга (могут быть разногласия при спавне)
	}

	public void Despawn() {
		SwitchState(new InnerCircleStateDie());
	}

	public void Kill() {
		Deactivate();
		GameScript._instance.RemoveInnerCircle(gameObject);
	}

	public void Activate() {
		_thisCircle.GetComponent<Renderer>().material.color = Reg._ACTIVE_COLOR;

		// Only raises a smaller scale to _startScale, so a reactivated core keeps the size it had
		// grown to.
		if (_currScale <= _startScale) {
			_currScale = _startScale;
		}

		gameObject.SetActive(true);
		transform.localScale = Vector3.one;

		SwitchState(new InnerCircleStateActive());
	}

	public void Deactivate() {
		//Переключение цвета на _INACTIVE_COLOR:
		_thisCircle.GetComponent<Renderer>().material.color = Reg._INACTIVE_COLOR;
		SwitchState(new InnerCircleStateInactive());
	}

	public void Grow() {
		if (!_isSafe) _currScale += GameTime.gameDeltaTime * _expandSpeed;
		_thisCircle.transform.localScale = new Vector3(_currScale, _currScale, _currScale);
		//увеличивает внутренний круг, если круг не в безопасности
		UpdatePosition();
	}

	public void Shrink() {
		// Shrinks at a fixed rate of 1/_shrinkDuration per second: 0.5 gives 2 per second, so
		// scale 1 empties in 0.5 s.
		_currScale -= GameTime.gameDeltaTime * (1/_shrinkDuration);

		if (_currScale < 0) {
			_currScale = 0;
		}

        _thisCircle.transform.localScale = new Vector3(_currScale, _currScale, _currScale); // укршение внутрениего круга
		UpdatePosition();

		if (_currScale <= 0) {
			Kill();
		}
	}

	private void UpdatePosition() {
		Vector3 pos = transform.position;
		Vector3 parentPos = _parentCircle.transform.position;

		transform.position = new Vector3(parentPos.x, parentPos.y, pos.z); // установка позиции внутреннего круга
		// ( отдельно от родительского круга)
	}
}
