using UnityEngine;

public static class Mover
{
	/// <summary>
	/// Turns _rot about the Y axis toward the horizontal part of _dir, by _speed * Time.deltaTime
	/// of the remaining angle per call. A direction with no horizontal part keeps _rot.
	/// </summary>
	public static Quaternion GetRotateY(Quaternion _rot, Vector3 _dir, float _speed)
	{
		Vector3 flat = new Vector3(_dir.x, 0f, _dir.z);
		if (flat.sqrMagnitude < 0.000001f)
			return _rot;

		Quaternion target = Quaternion.LookRotation(flat.normalized);
		return Quaternion.Slerp(_rot, target, Mathf.Clamp01(_speed * Time.deltaTime));
	}
}
