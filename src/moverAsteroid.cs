/*
 * A MonoBehaviour whose Start and Update have empty bodies.
 */
using UnityEngine;

public class moverAsteroid : MonoBehaviour {


	void Start () {
	}

	void Update () {
		
	}
}
