using UnityEngine;

	public class ShakeScript : MonoBehaviour
	{
		public Vector3 _oriPos;
		public Transform _t;
		public float _intensity;
		public float _weakenRate;
		private bool isShaking;

		/// <summary>
		/// Calling again while shaking keeps the first rest position, so stacked shakes do not
		/// drift.
		/// </summary>
		public void Init(float intensity, float weakenRate)
		{
			if (! isShaking) {
				_t = transform;
				_oriPos = _t.localPosition;
				isShaking = true;
			}
			_intensity = intensity;
			_weakenRate = weakenRate;
		}

		void Update ()
		{
			_t.localPosition = _oriPos + (Random.insideUnitSphere * _intensity);

			// Weaken the shake intensity over time.
			_intensity -= Time.deltaTime * _weakenRate;

			// Kill the effect when it's shaken down.
			if (_intensity <= 0)
			{
				_t.localPosition = _oriPos;
				// Only the component is removed; the object stays at its rest position.
				Destroy(this);
			}
		}

		public void Kill()
		{
			_t.localPosition = _oriPos;
			Destroy(this);
		}
	}

	public class Shake
	{
		// This is the only thing you'll need to call when you want to shake something.
		public static ShakeScript NewShake(GameObject target, float intensity, float weakenRate)
		{
			// Reuses an existing shake so repeat calls restart it instead of stacking components.
			ShakeScript s = target.GetComponent<ShakeScript> ();
			if (s == null) {
				s = target.AddComponent<ShakeScript> ();
			}
			s.Init(intensity, weakenRate);
			return s;
		}
	}
