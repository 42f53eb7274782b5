/*
 * Sets a forward velocity once at start, scaled by the player's gear at that moment: speed 5 at
 * gear 3 gives 15.
 */
using UnityEngine;

public class mover : MonoBehaviour {

	public float speed;

	void Start () {
		PlayerController pc = GameObject.FindWithTag ("Player").GetComponent<PlayerController> ();
		GetComponent<Rigidbody> ().velocity = transform.forward * speed * pc.gear;
	}

}
