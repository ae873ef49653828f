/*
 * Law of cosines: returns the angle in degrees opposite side c; sides 3, 4, 5 give Acos(0), which
 * is 90.
 */
using UnityEngine;

public class Mathcf {

	public static float GetTriangleAngle(float c, float a, float b) {
		float numerator = c*c - (a*a + b*b);
		float denominator = -2*a*b;
		float value = numerator/denominator;
		float radians = Mathf.Acos(value);

		float angle = Mathf.Rad2Deg*radians;
		return angle;
	}
}
