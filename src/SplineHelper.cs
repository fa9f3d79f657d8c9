using UnityEngine;

public class SplineHelper : MonoBehaviour
{
	/// <summary>
	/// Returns a point on the spline after evaluating the Cubic spline equation.
	/// </summary>
	/// <param name="p1">Control vector 1</param>
	/// <param name="p2">Control vector 2</param>
	/// <param name="p3">Control vector 3</param>
	/// <param name="p4">Control vector 4</param>
	/// <param name="t">Parameter from 0.0 to 1.0</param>
	public static Vector3 SampleCubicBezier( Vector3 p1 , Vector3 p2 , Vector3 p3 , Vector3 p4 , float t )
	{
		Vector3 p;
		p = new Vector3();

		// Bernstein form of a cubic Bezier: t = 0 gives p1, t = 1 gives p4, and t = 0.5 weights
		// the points 1/8, 3/8, 3/8, 1/8.
		float a = 1f - t;
		p.x = a*a*a*p1.x + 3*t*a*a*p2.x +3*t*t*a*p3.x + t*t*t*p4.x;
		p.y = a*a*a*p1.y + 3*t*a*a*p2.y +3*t*t*a*p3.y + t*t*t*p4.y;
		p.z = a*a*a*p1.z + 3*t*a*a*p2.z +3*t*t*a*p3.z + t*t*t*p4.z;

		return p;
	}
}
