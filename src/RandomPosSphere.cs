/*
 * Gives random points on a horizontal disc of the given radius around the transform position plus
 * the center offset. In the editor it draws that area as a green wire sphere.
 */
using UnityEngine;

public class RandomPosSphere : MonoBehaviour 
{
	public Vector3 center = Vector3.zero;
	public float radius = 1.0f;

	//==============================================================================================
	public Vector3 GetRandomPos()
	{
		Quaternion _rot = Quaternion.AngleAxis( Random.Range(0f, 361f ), Vector3.up);
		Vector3 _pos = _rot * Vector3.left;
		// A random angle about the up axis turns left into a direction, which is scaled by a
		// uniform 0 to radius distance. Points therefore lie in the XZ plane and gather toward the
		// center.
		_pos = _pos * Random.Range(0f,radius);		
		return this.transform.position + center + _pos;
	}

	//==============================================================================================
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(this.transform.position + center, radius);
	}
}
