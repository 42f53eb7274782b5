/*
 * Destroys any object that leaves this trigger volume.
 */
using UnityEngine;

public class boundaryDestruction : MonoBehaviour {
	int count = 1;
	void OnTriggerExit(Collider other){
		Destroy (other.gameObject);
	}
}
