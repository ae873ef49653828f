using UnityEngine;

//Description: This script controls the camera
public class CameraScript : MonoBehaviour {

	/// <summary>
	/// Velocity applied per arrow key in UpdateDebug. Zero makes the keys do nothing.
	/// </summary>
	public float _mSpeed;
	public bool _follow;

	//Holds the primary camera
	public GameObject _camera;
	public GameObject _followTarget;

	private Rigidbody2D _rb;

	//The amount of time it takes for the camera to travel to its destination. Should be set from editor
	public float _timeToReach = 1.0f;

	//If the distance between the camera and its target location is less than this, the camera will snap to it. Used to prevent rounding errors.
	public float _snapThreshold = 0.1f;

	//The calculated velocity, set it to zero at the start
	private Vector3 velocity = Vector3.zero; 

	void Start () {
		_rb = GetComponent<Rigidbody2D> ();
	}
	
	/// <summary>
	/// UpdateDebug runs every frame and overwrites the rigidbody velocity, so without arrow keys
	/// held the body is held at rest.
	/// </summary>
	void Update () {
		UpdateDebug ();
		UpdateFollow ();
	}

	void UpdateDebug ()
	{
		float x = 0f;
		float y = 0f;

		if (Input.GetKey (KeyCode.UpArrow)) {
			y = _mSpeed;
		}

		if (Input.GetKey (KeyCode.DownArrow)) {
			y = -_mSpeed;
		}

		if (Input.GetKey (KeyCode.LeftArrow)) {
			x = -_mSpeed;
		}

		if (Input.GetKey (KeyCode.RightArrow)) {
			x = _mSpeed;
		}

		// Needs a Rigidbody2D on this object, fetched in Start. Without one, _rb is null and this
		// throws every frame.
		_rb.velocity = new Vector2 (x, y);
	}

	/// <summary>
	/// Eases the camera toward the follow target in x and y only. Both a missing target and _follow
	/// false leave the camera where it is.
	/// </summary>
	private void UpdateFollow ()
	{
		if (_followTarget == null) {
			return;
		}

		if (_follow == false) {
			return;
		}

		Vector3 pos = _followTarget.transform.position;
		//Set the destination with values from the target
		float destX = pos.x;
		float destY = pos.y; 
		//the z value stays the same throughout
		float destZ = _camera.transform.position.z;
			
		//Smoothly move the camera from the current position to the destination
		destX = Mathf.SmoothDamp(_camera.transform.position.x, destX, ref velocity.x, _timeToReach); 
		destY = Mathf.SmoothDamp(_camera.transform.position.y, destY, ref velocity.y, _timeToReach); 

		// The snap compares the damped value with the target, not with the camera. Within 0.1
		// units the camera jumps onto the target, so it does not creep toward it forever.
		if (Mathf.Abs (pos.x - destX) < _snapThreshold) {
			destX = pos.x;
		}

		if (Mathf.Abs (pos.y - destY) < _snapThreshold) {
			destY = pos.y;
		}

		//Move the camera
		_camera.transform.position = new Vector3(destX, destY, destZ); 
	}
}
