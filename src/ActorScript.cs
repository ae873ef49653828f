/*
 * Moves an actor around the rim of a circle, inside or outside it, at a steady linear speed, and
 * runs its life cycle through FSM states. Spawn attaches the actor to a circle and starts it
 * inside and moving forward. It then works out the lap time, places the actor once, and enters the
 * spawn state; the states later call Activate and Deactivate. RefreshMoveSpeed must run before
 * UpdateMovement, because UpdateMovement divides by the _lapTime it sets. FlipActor moves the
 * actor to the other side of the rim and mirrors the sprite.
 */
using UnityEngine;

public class ActorScript : FSM {

	public bool _isInside;

	public float _angle;
	public float _direction;
	public float _speed;
	public float _displace;

	public CircleScript _circle;

	/// <summary>
	/// Seconds for one full lap. Only RefreshMoveSpeed sets it.
	/// </summary>
	protected float _lapTime;
	public SpriteRenderer _sprite;

	/// <summary>
	/// Sprite x scale saved in Start. FlipImage multiplies it by plus or minus one, so repeated
	/// flips never build on each other.
	/// </summary>
	private float _oriImageXScale;

	void Start ()
	{
		if (_sprite != null) {
			_oriImageXScale = _sprite.transform.localScale.x;
		}
	}
	
	public virtual void Spawn (CircleScript circle)
	{
		_isInside = true;
		_direction = 1f;
		_circle = circle;

		// The lap time comes first because UpdateMovement needs it, and one movement step puts the
		// actor on the rim before it is shown.
		RefreshMoveSpeed ();
		UpdateMovement ();

		this.gameObject.SetActive (true);

		SwitchState (new ActorStateSpawn ());
	}
	
	public virtual void Activate ()
	{
		FlipImage ();

		SwitchState (new ActorStateActive ());	
	}

	public virtual void Despawn ()
	{
		SwitchState (new ActorStateDie ());
	}

	public virtual void Deactivate ()
	{
		SwitchState (new ActorStateInactive ());
	}

	public virtual void Kill ()
	{
		this.gameObject.SetActive (false);
	}
	
	public void UpdateMovement ()
	{
		// _lapTime is the time for one full lap, so degrees per step = dt × 360 / lap time ×
		// direction. A zero _speed makes the lap time infinite, so the actor stops.
		float angleMove = (GameTime.gameDeltaTime * (360f / _lapTime)) * _direction;
		_angle += angleMove;

		// Wraps the angle back toward zero; for example 361 becomes 1, so the angle stays between
		// -360 and 360.
		if (_angle >= 360f) {
			_angle -= 360f;
		}

		if (_angle <= -360f) {
			_angle += 360f;
		}
		
		float angleRad = _angle * Mathf.Deg2Rad;
		
		Vector3 cPos = Vector3.zero;
		Vector3 cScale = Vector3.one;
		
		if (_circle != null) {
			cPos = _circle.transform.position;
			cScale = _circle.transform.localScale;
		}
		
		float circleX = cPos.x;
		float circleY = cPos.y;
		
		// Inside actors sit _displace nearer the centre and outside actors farther out. For
		// example, with scale 4 and _displace 0.5, the inside radius is 1.5 and the outside radius
		// is 2.5.
		float displaceDirection = _isInside ? -_displace : _displace;
		float r = cScale.x / 2f + displaceDirection;
		
		Vector3 pos = this.transform.position;
		pos.x = r * Mathf.Cos (angleRad) + circleX;
		pos.y = r * Mathf.Sin (angleRad) + circleY;
		
		this.transform.position = pos;

		// Turns the actor tangent to the rim, facing opposite ways on the inside and the outside.
		float angleOffset = _isInside ? 90f : -90f;
		this.transform.localRotation = Quaternion.AngleAxis (_angle + angleOffset, Vector3.forward);
	}

	public virtual void FlipActor ()
	{
		_isInside = !_isInside;
		FlipImage ();
	}

	public virtual void FlipImage ()
	{
		//flip the image
		float f = 1f;
		
		// The sign comes from both side and direction. For example, inside with direction 1 gives
		// -1, so the sprite is mirrored.
		if (_isInside == false) {
			f = _direction;
		} else {
			f = -_direction;
		}
		
		if (_sprite != null) {
			Vector3 scale = _sprite.transform.localScale;
			scale.x = _oriImageXScale * f;
			_sprite.transform.localScale = scale;
		}
	}

	public void RefreshMoveSpeed ()
	{
		float displaceDirection = _isInside ? -_displace : _displace;
		float r = _circle._finalScale / 2f + displaceDirection;
		
		//Calculate angle difference
		float totalCirc = 2 * Mathf.PI * r;
		// Dividing by linear speed keeps the speed along the rim the same, so small circles are
		// lapped faster. For example, _finalScale 10 on the inside with _displace 0.5 gives r =
		// 4.5 and a circumference of about 28.3; at speed 2 the lap takes about 14.1 s.
		_lapTime = totalCirc / _speed;
	}
	
	protected virtual void OnTriggerEnter2D (Collider2D col)
	{
	}
	
	protected virtual void OnTriggerExit2D (Collider2D col) 
	{
	}
}
