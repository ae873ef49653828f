// Stand-in for the Unity engine (no registry serves one that runs outside Unity): 2D physics with
// circle triggers, rigidbodies that move by their velocity, layers and an orthographic camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		internal virtual float _radius { get { return 0f; } }

		// World radius: the shape's radius times the largest absolute axis of the lossy scale.
		internal float worldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return _radius * System.Math.Max (System.Math.Abs (s.x), System.Math.Abs (s.y));
			}
		}

		internal bool live { get { return !_destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override float _radius { get { return radius; } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class DistanceJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public float distance;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>
		/// Gives the first collider on a layer in the mask that the segment from origin, distance
		/// long, touches; with distance 0, the one that holds the origin.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			foreach (Collider2D c in Host._all.OfType<Collider2D> ()) {
				if (!c.live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector2 toCentre = (Vector2)c.transform.position - origin;
				float along = System.Math.Clamp (Vector3.Dot (toCentre, direction), 0f, distance);
				if (Overlap (toCentre - direction * along, c.worldRadius)) return new RaycastHit2D { collider = c };
			}
			return new RaycastHit2D ();
		}

		/// <summary>
		/// Moves rigidbodies, then sends OnTriggerEnter2D to both objects of a pair on the first
		/// frame they overlap and OnTriggerExit2D when they part. A collider turned off on the way
		/// sends nothing more.
		/// </summary>
		internal static void Step ()
		{
			foreach (Rigidbody2D body in Host._all.OfType<Rigidbody2D> ().ToList ()) {
				if (body.gameObject.activeInHierarchy) body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			_touching.RemoveWhere (pair => !pair.Item1.live || !pair.Item2.live);
			foreach (var pair in _touching.Where (p => !Overlap (p.Item1.transform.position - p.Item2.transform.position, p.Item1.worldRadius + p.Item2.worldRadius)).ToList ()) {
				_touching.Remove (pair);
				Send (pair.Item1, "OnTriggerExit2D", pair.Item2);
				Send (pair.Item2, "OnTriggerExit2D", pair.Item1);
			}
			Collider2D[] colliders = Host._all.OfType<Collider2D> ().Where (c => c.live).ToArray ();
			Vector2[] centres = colliders.Select (c => (Vector2)c.transform.position).ToArray ();
			float[] radii = colliders.Select (c => c.worldRadius).ToArray ();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					if (!Overlap (centres[i] - centres[j], radii[i] + radii[j]) || !colliders[i].live || !colliders[j].live) continue;
					if (!_touching.Add ((colliders[i], colliders[j]))) continue;
					Send (colliders[i], "OnTriggerEnter2D", colliders[j]);
					Send (colliders[j], "OnTriggerEnter2D", colliders[i]);
				}
			}
		}

		static bool Overlap (Vector2 gap, float reach)
		{
			return gap.x * gap.x + gap.y * gap.y < reach * reach;
		}

		static void Send (Collider2D to, string message, Collider2D other)
		{
			if (!to.live || !other.live) return;
			foreach (MonoBehaviour m in to.gameObject._components.OfType<MonoBehaviour> ().ToList ()) m.Send (message, other);
		}
	}

	public static class LayerMask
	{
		/// <summary>
		/// Layer names by index: the built-in ones, and those the start names.
		/// </summary>
		public static readonly string[] names = "Default,TransparentFX,Ignore Raycast,,Water,UI".Split (',').Concat (new string[26]).ToArray ();

		public static int NameToLayer (string layerName)
		{
			return System.Array.IndexOf (names, layerName);
		}
	}

	/// <summary>
	/// Orthographic, 5 units from the centre to the top edge.
	/// </summary>
	public class Camera : Behaviour
	{
		const float _orthographicSize = 5f;

		public static Camera main {
			get { return Host._all.OfType<Camera> ().FirstOrDefault (c => c.CompareTag ("MainCamera") && c.gameObject.activeInHierarchy); }
		}

		public Vector3 ViewportToWorldPoint (Vector3 v)
		{
			Vector3 p = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3 (p.x + (v.x - 0.5f) * 2f * _orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * _orthographicSize, p.z + v.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 s)
		{
			return ViewportToWorldPoint (new Vector3 (s.x / Screen.width, s.y / Screen.height, s.z));
		}
	}
}
