/*
 * Static helpers shared across the game: random points and chance tests, color conversion, object
 * creation and lookup, recursive alpha setting, timer text, 2D angles and camera-view bounds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Global {

	//возвращает случайную точку в границах boundGo, без учета поворота
	public static Vector3 GetRandomPointInBound(GameObject boundGO) {
		// The rect's position is not added, so the point is relative to its center and has a z of
		// 0.
		RectTransform bound = boundGO.GetComponent<RectTransform>();
		float x = Random.Range(-bound.sizeDelta.x/2, bound.sizeDelta.x/2);
		float y = Random.Range(-bound.sizeDelta.y/2, bound.sizeDelta.y/2);
		return new Vector3(x, y);
	}

	/// <summary>
	/// Random.Range over floats includes both ends. A threshold of 0.3 gives true about 30% of the
	/// time, and 0 or less never does.
	/// </summary>
	public static bool TestThreshold(float threshold) {
		return Random.Range(0f, 1.0f) < threshold;
	}

	/// <summary>
	/// Maps 0–255 channels to Unity's 0–1 range with alpha 1, so (255, 128, 0) becomes (1, about
	/// 0.502, 0).
	/// </summary>
	public static Color RGBToUnityColor(float r, float g, float b) {
		return new Color(r/255f, g/255f, b/255f);
	}

	public static Color RGBToUnityColor(float r, float g, float b, float a) {
		return new Color(r/255f, g/255f, b/255f, a/255);
	}

	/// <summary>
	/// The mouse z is 0, so the result sits at the camera's depth; only x and y are meaningful.
	/// </summary>
	public static Vector3 MouseToWorldPosition(Camera cam=null) {
		if (cam == null) cam = Camera.main;
		return cam.ScreenToWorldPoint(Input.mousePosition);
	}

	/// <summary>
	/// The position is set before parenting, and assigning transform.parent keeps the world
	/// position, so the object stays at pos.
	/// </summary>
	public static GameObject CreateGO(GameObject prefab, Vector3 pos, GameObject parent=null) {
		GameObject go = GameObject.Instantiate(prefab);
		go.transform.position = pos;
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	public static GameObject CreateLayer(string name, GameObject parent=null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	public static GameObject Find(GameObject go, string name) {
		// The list includes go itself and skips inactive children. The first match in hierarchy
		// order wins, and null means there was no active match.
		Transform[] list = go.transform.GetComponentsInChildren<Transform>();
		foreach (Transform child in list) {
			if (child.gameObject.name == name) {
				return child.gameObject;
			}
		}
		return null;
	}

	public static Transform[] GetChildren(GameObject go) {
		return go.transform.GetComponentsInChildren<Transform>();
	}

	/// <summary>
	/// Only alpha changes, for sprites, text meshes, UI images and texts, and all materials of each
	/// Renderer.
	/// </summary>
	public static void SetAlpha(GameObject go, float a) {
		Transform[] children = go.transform.GetComponentsInChildren<Transform>();
		foreach (Transform child in children) {
			SpriteRenderer sr = child.gameObject.GetComponent<SpriteRenderer>();
			if ( sr != null) sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, a);

			TextMesh tm = child.gameObject.GetComponent<TextMesh>();
			if ( tm != null) tm.color = new Color(tm.color.r, tm.color.g, tm.color.b, a);

			Image img = child.gameObject.GetComponent<Image>();
			if ( img != null) img.color = new Color(img.color.r, img.color.g, img.color.b, a);

			Text tx = child.gameObject.GetComponent<Text>();
			if ( tx != null) tx.color = new Color(tx.color.r, tx.color.g, tx.color.b, a);

			if (child.gameObject.GetComponent<Renderer>() != null) {
				foreach (Material mat in child.gameObject.GetComponent<Renderer>().materials) {
					mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, a);
				}
			}
		}
	}

	public static string FloatToTime(float s) {			// преобразует секунды в минутах и секундах(таймер)
		// Seconds round up, so 145.2 becomes 146, which is 2 minutes and 26 seconds, shown as
		// 2:26; 0.1 shows as 0:01.
		int secs = Mathf.CeilToInt(s);
		int mins = Mathf.FloorToInt(secs/60f);
		int sec = Mathf.FloorToInt(secs) % 60;
		string secStr = sec.ToString();
		//Проверка на то, что если в секунде только одна цифра, например 5, то добавляем 0 перед ней
		//Eсли секунда 05, то всегда отображено две цифры
		if (secStr.Length < 2) {
			secStr = "0" + secStr;
		}
		return (mins+":"+secStr);//Окончательные минуты и секунды: например 2:25
	}
		
	/// <summary>
	/// The result ranges from -180 to 180: v1 right, v2 up and n forward give 90. n should be unit
	/// length, as it scales only the sine term.
	/// </summary>
	public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n) { // знаковый угол между векторами (в градусах)
		return Mathf.Atan2(Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Degrees from +x with z ignored: (0,0) to (-1,0) gives 180, and equal points give 0.
	/// </summary>
	public static float Angle(Vector3 from, Vector3 to) {
		float dy = to.y - from.y;
		float dx = to.x - from.x;
		float angleInDegree = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
		return angleInDegree;
	}

	/// <summary>
	/// An orthographic size of 5 at 16:9 gives a box about 17.78 by 10, centred on the camera's x
	/// and y, with zero depth.
	/// </summary>
	public static Bounds GetCameraBounds(Camera cam) {
		Vector3 screenBottomLeft = cam.ViewportToWorldPoint(Vector3.zero);
		Vector3 screenTopRight = cam.ViewportToWorldPoint(Vector3.one);
		Vector3 screenSize = new Vector3(screenTopRight.x-screenBottomLeft.x, screenTopRight.y-screenBottomLeft.y);

		float centerX = screenBottomLeft.x+screenSize.x/2;
		float centerY = screenBottomLeft.y+screenSize.y/2;
		Vector3 center = new Vector3(centerX, centerY);

		return new Bounds(center, screenSize);
	}

	public static bool PointIsWithinCamera(Camera cam, Vector3 pos) {
		Vector3 bottomLeft = cam.ViewportToWorldPoint(Vector3.zero);
		Vector3 topRight = cam.ViewportToWorldPoint(Vector3.one);

		if (pos.x < bottomLeft.x || pos.x > topRight.x || pos.y < bottomLeft.y || pos.y > topRight.y) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Offsets x and y independently by up to ±range, which fills a square rather than a circle; z
	/// is kept.
	/// </summary>
	public static Vector3 Jitterise(Vector3 pos, float range) {
		float x = Random.Range(-range, range);
		float y = Random.Range(-range, range);
		pos.x += x;
		pos.y += y;

		return pos;
	}

	/// <summary>
	/// Fisher–Yates in place, returning the same list. j is drawn from 0 to i, so an element may
	/// stay in its own slot.
	/// </summary>
	public static List<T> ShuffleList<T>(List<T> list) {
		//shuffle the array
		int i = list.Count;
		// Runs Count−1 swaps, and none for lists of 0 or 1. Integer Random.Range excludes its
		// maximum, hence i + 1.
		while (i > 1) {
			i--;
			//Pick a random index from 0 to i
			int j = Random.Range (0, i + 1);
			//Swap the values of chosen index (j) and i
			T tempObj = list [j];
			list [j] = list [i];
			list [i] = tempObj;
		}
		return list;
	}
}
