/*
 * A MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class ClickObject : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	}
}
