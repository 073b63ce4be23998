/*
 * Logs the name of each object whose collider enters this object's trigger.
 */
using UnityEngine;

public class ClickRayObject : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		Debug.Log(other.gameObject.name);
	}
}
