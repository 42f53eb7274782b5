/*
 * A MonoBehaviour whose Start and Update have empty bodies.
 */
using UnityEngine;

public class expt : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	}
}
