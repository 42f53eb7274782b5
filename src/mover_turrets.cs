using UnityEngine;

/// <summary>
/// Empty behaviour; it does nothing at runtime.
/// </summary>
public class mover_turrets : MonoBehaviour {

	// Use this for initialization
	void Start () {
	

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
