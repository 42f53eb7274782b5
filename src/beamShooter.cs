using UnityEngine;

/// <summary>
/// Fires the beam along the shooter's own position and facing.
/// </summary>
public class beamShooter : MonoBehaviour {

	public GameObject beam;

	public void shootBeam () {
		Instantiate (beam, transform.position, transform.rotation);
	}
}
