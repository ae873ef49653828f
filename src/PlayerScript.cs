/*
 * The player actor, which switches between the inside and outside of its current circle on each
 * tap. A switch from inside whose probe point lands in another circle moves the player onto that
 * circle, logs new circles and raises the score. After _checkpointCount new circles, or when the
 * high score is beaten while Reg._brokeHiscore is false, older logged circles are despawned and
 * replaced and the current one becomes a checkpoint. Touching another circle or an enemy despawns
 * the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerScript : ActorScript {
	/// <summary>
	/// Circles visited since the last checkpoint, oldest first. Spawn restarts the log with the
	/// current circle.
	/// </summary>
	private List<CircleScript> _circleLog;
	public int _checkpointCount;
	private int _travelledCircleCount;
	/// <summary>
	/// Counts new circles; reaching _cooldownVideoCount resets Reg._usedVideoResume. Revive sets
	/// this count back to 0.
	/// </summary>
	private int _currCooldownVideoCount;
	public int _cooldownVideoCount = 5;
	public Animator _animator;

	void Awake () {
		_circleLog = new List<CircleScript>();
	}

	public override void Spawn (CircleScript circle) {
		base.Spawn(circle);

		SetAnimatorState("Run");

		_circleLog.Clear();
		_travelledCircleCount = 0;

		_circleLog.Add (_circle);

		GameUIScript._instance.UpdateCoin();
	}

	public void Revive() {
		SetAnimatorState("Run");
		_currCooldownVideoCount = 0;

		if (!_isInside) {
			_isInside = true;
		}

		SetCheckpoint();

		SwitchState(new ActorStateSpawn());
	}

	private void SetCheckpoint() {
		_circle.SetAsCheckpoint();
		AudioManager.PlayClip(AudioManager._instance._sfx_checkpoint, 1f);
	}

	public override void Activate () {
		base.Activate ();

		SwitchState(new PlayerStateActive());
	}

	public override void Despawn() {
		base.Despawn();
		SetAnimatorState("Die");

		AudioManager.PlayClip(AudioManager._instance._sfx_die, 0.2f);

		Reg.SaveGame();

		GameObject mainCam = GameObject.FindObjectOfType<CameraScript>().gameObject;
		Shake.NewShake(mainCam, 1.0f, 5f);
	}

	public override void Deactivate() {
		base.Deactivate();
		// WaitForSeconds uses Unity's scaled time, so GameTime._gameSpeed does not stretch the
		// delay.
		StartCoroutine(EndGame());
	}

	private IEnumerator EndGame() {
		yield return new WaitForSeconds(0.5f);
		GameScript._instance.EndGame();
	}

	public void UpdateInput() {
	}

	/// <summary>
	/// The old circle is deactivated before FlipPlayer may replace _circle, and the current one is
	/// reactivated afterwards.
	/// </summary>
	public override void FlipActor() {
		if(_circle != null) _circle.Deactivate();

		FlipPlayer();
		FlipImage();

		if(_circle != null) _circle.Activate();
	}
		
	private void FlipPlayer() {
		if (_isInside) {
			Vector3 circlePos = _circle.transform.position;
			float circleScale = _circle._finalScale;
			float newCenterX = circlePos.x;
			float newCenterY = circlePos.y;
			// Treats _finalScale/2 as the radius. With _finalScale 4 and _displace 0.5 the radius
			// is 2.45, which places the probe just past the rim at _angle.
			float newRadius = circleScale/2 + _displace*0.9f;
			float angleInRadian = _angle * Mathf.Deg2Rad;

			Vector3 newPos = transform.position;
			newPos.x = newRadius * Mathf.Cos(angleInRadian) + newCenterX;
			newPos.y = newRadius * Mathf.Sin(angleInRadian) + newCenterY;

			// A zero-length ray acts as a point query for a collider on the Circle layer at the
			// probe.
			RaycastHit2D hit = Physics2D.Raycast(newPos, Vector2.up, 0, 1 << LayerMask.NameToLayer("Circle"));
			if (hit) {
				CircleScript ct = hit.collider.gameObject.GetComponent<CircleScript>();
				if (ct == _circle) {
					_isInside = !_isInside;
				} else {
					_circle = ct;
					_angle = Global.Angle(ct.transform.position, newPos);
					_direction *= -1;

					GameObject.FindObjectOfType<CameraScript>()._followTarget = _circle.gameObject;

					if (!_circleLog.Contains(_circle)) {
						_currCooldownVideoCount ++;
						if (_currCooldownVideoCount >= _cooldownVideoCount) {
							Reg._usedVideoResume = false;
						}
						_circleLog.Add(_circle);
						_travelledCircleCount += 1;
						Reg._score += 1;
					}

					bool canSetCheckpoint = _travelledCircleCount >= _checkpointCount;



					if (Reg._score > Reg._hiscore) {
						Reg._hiscore = Reg._score;
						if (!Reg._brokeHiscore) {
							Reg._brokeHiscore = true;
							canSetCheckpoint = true;
						}
					}

					if (canSetCheckpoint) {
						_travelledCircleCount = 0;

						// A log of [A, B, C, D] loses A, B and C, leaving [D]. Each removal is
						// followed by one GenerateNextCircle, GenerateEnemy and GenerateCoin call.
						while(_circleLog.Count > 1) {
							_circleLog[0].Despawn();
							_circleLog.RemoveAt(0);

							GameScript._instance.GenerateNextCircle(false);
							GameScript._instance.GenerateEnemy ();
							GameScript._instance.GenerateCoin ();
						}

						SetCheckpoint();
					}
				}

			} else {
				_isInside = !_isInside;
			}

		} else {
			_isInside = !_isInside;
		}

		AudioManager.PlayClip(AudioManager._instance._sfx_flip, 0.2f);
		RefreshMoveSpeed();
	}

	protected override void OnTriggerEnter2D(Collider2D col) {
		base.OnTriggerEnter2D(col);
		Debug.Log ("ENTER");
		GameObject other = col.gameObject;

		if (other.CompareTag("Circle")) {
			if (other != _circle.gameObject) {
				Despawn();
			}
		} else if (other.CompareTag("Enemy")) {
			Despawn();
		} else if (other.CompareTag("Coin")) {
			AudioManager.PlayClip(AudioManager._instance._sfx_getCoin, 0.2f);
			Reg._coins += 1;

			GameUIScript._instance.UpdateCoin();

			other.GetComponent<CoinScript>().Despawn();
		}
	}
		
	/// <summary>
	/// Clears both flags first so that only the requested one stays set.
	/// </summary>
	private void SetAnimatorState(string variableName) {
		_animator.SetBool("Run", false);
		_animator.SetBool("Die", false);
		_animator.SetBool(variableName, true);
	}
}
