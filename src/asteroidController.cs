/*
 * Gives each asteroid a random spin and a velocity that carries it toward -z while drifting toward
 * the x-y origin. When the player hits it or a shot strikes it, it explodes and adds score. A big
 * asteroid instead loses health per shot and pays double score, with a 70% chance of dropping a
 * cookie.
 */
using UnityEngine;

public class asteroidController : MonoBehaviour {

	public GameObject explosion_minor;
	public GameObject explosion_major;
	public GameObject explosion_shot;
	public float tumble;
	public float speed;
	private static GameObject nave;
	public float health;
	public int scoreVal;
	public GameController gamecontroller;

	void Start () {
		//random tumbling

		GetComponent<Rigidbody> ().angularVelocity = Random.insideUnitSphere * tumble;
		// For example, at x 10, y 0 and speed 1 the velocity is (-3, 0, -22).
		GetComponent<Rigidbody> ().velocity = new Vector3 (-(transform.position.x) * .3f, -(transform.position.y) * .3f, -22f) * speed;
		GameObject gameControllerObj = GameObject.FindWithTag ("GameController");
		if (gameControllerObj != null) {
			gamecontroller = gameControllerObj.GetComponent<GameController> ();
		}
	}

	void OnTriggerEnter(Collider other){
		// Hazards and pickups pass through without any effect.
		if (other.tag == "quad" || other.tag == "enemy" || other.tag == "fractal" || other.tag == "star" || other.tag == "bomb" || other.tag.Contains("asteroid")) {
			return;
		} 
		if (other.tag == "Player") {
			if (gameObject.tag == "asteroidbig") {
				Instantiate (explosion_major, transform.position, transform.rotation);
				gamecontroller.addScore (scoreVal*2);
				if (Random.value < .7f) {
					gamecontroller.spawnCookie (transform.position);
				}
				Destroy (gameObject);
			} else {
				Instantiate (explosion_minor, transform.position, transform.rotation);
				gamecontroller.addScore (scoreVal);
				Destroy (gameObject);
			}
			return;
		}
		// Both shot and powershot tags match. At 4 health a big asteroid needs three normal shots
		// (2.6, 1.2, -0.2) or two powershots (2, 0).
		if (other.tag.Contains ("shot")) {
			if (gameObject.tag == "asteroidbig") {
				
				Destroy (other.gameObject);
				Instantiate (explosion_shot, transform.position, transform.rotation);
				if (other.tag == "powershot") {
					health -= 2;
				} else {
					health -= 1.4f;
				}
				if (health <= 0) {
					Instantiate (explosion_major, transform.position, transform.rotation);
					gamecontroller.addScore (scoreVal*2);
					if (Random.value < .7f) {
						gamecontroller.spawnCookie (transform.position);
					}
					Destroy (gameObject);
				}
			} else {
				Destroy (other.gameObject);
				Instantiate (explosion_minor, transform.position, transform.rotation);
				Destroy (gameObject);
				gamecontroller.addScore (scoreVal);
			}
		}
	}
}
