/*
 * Destroys its object lifetime seconds after Start, so lifetime may still be changed just after
 * Instantiate.
 */
using UnityEngine;

public class destroyByTime : MonoBehaviour {

	public float lifetime;

	void Start () {
		Destroy (gameObject, lifetime);
	}

}
