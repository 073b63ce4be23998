using System.Globalization;
using UnityEngine;

public static class MathUtil
{
	/// <summary>
	/// Amount with thousands separators, e.g. 1234567 gives "1,234,567".
	/// </summary>
	public static string GetGoldString(long _gold)
	{
		return _gold.ToString("#,##0", CultureInfo.InvariantCulture);
	}

	public static float GetDistance(Vector3 _a, Vector3 _b)
	{
		return Vector3.Distance(_a, _b);
	}

	/// <summary>
	/// Point at _t (0..1) on the quadratic Bezier curve from _start through control _mid to _end.
	/// </summary>
	public static Vector3 GetBezier3(Vector3 _start, Vector3 _mid, Vector3 _end, float _t)
	{
		float u = 1f - _t;
		return _start * (u * u) + _mid * (2f * u * _t) + _end * (_t * _t);
	}
}
