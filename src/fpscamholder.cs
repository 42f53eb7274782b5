/*
 * Stores the object's rotation on Awake and restores it each LateUpdate, which undoes rotation
 * from a parent or from earlier in the frame.
 */
using UnityEngine;

public class fpscamholder : MonoBehaviour {

	Quaternion rot;
	void Awake(){
		rot = transform.rotation;
	}
	void LateUpdate () {
		transform.rotation = rot;
	}
}
