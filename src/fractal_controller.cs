/*
 * Gives a fractal piece health that shots wear down, reports its destruction to the
 * GameController, and marks asteroids it touches with an element. A boss piece, flagged iscenter,
 * reports its type and its starting pose so the controller can respawn it there, and it drops a
 * cookie. Other pieces report only their score.
 */
using UnityEngine;

public class fractal_controller : MonoBehaviour {

	public float health;
	public float speed;
	public float tumble;
	public float shotDamage;

	public Material damage;
	private Material[] curr;
	private MeshRenderer rend;
	
	public GameObject explosion_minor;
	public GameObject explosion_major;
	public GameObject explosion_player;
	public GameObject element_obj;
	public Material element_mat;
	public int scoreVal;
	public GameController gamecontroller;
	public string type;
	public bool iscenter;

	private Quaternion rot;
	private Vector3 pos;

	// Use this for initialization
	void Start () {
		GameObject gameControllerObject = GameObject.FindWithTag("GameController");
		if (gameControllerObject != null)
		{
			gamecontroller=  gameControllerObject.GetComponent <GameController>();
			}
		else
		{
		}
		// This is the pose at Start, so the respawn uses it even if the piece later moves.
		rot = transform.rotation;
		pos = transform.position;
	
	}
	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "quad" || other.tag == "enemy" ||other.tag == "fractal" || other.tag.Contains("Cookie")  || other.tag == "star" || other.tag == "bomb")
		{
			return;
		}
		if (other.tag == "Player")
		{
			Instantiate (explosion_major, transform.position, transform.rotation);
			if (iscenter)
			{
				//im the boss
				gamecontroller.addScore(scoreVal,type,pos,rot);
				gamecontroller.spawnCookie(transform.position);

			}
			else{
				gamecontroller.addScore(scoreVal);
			}
			Destroy (gameObject);
		}
		if (other.tag.Contains("shot")) 
		{
			Destroy (other.gameObject);
			Instantiate (explosion_minor, transform.position, transform.rotation);
			// A normal shot removes shotDamage; a powershot removes four times that in total. With
			// shotDamage 2, a powershot removes 8.
			health = health - shotDamage;
			if (other.tag == "powershot")
			{
				health = health - shotDamage * 3 ;
			}
			if (health < 1)
			{
				Instantiate (explosion_major, transform.position, transform.rotation);
				if (iscenter)
				{
					//im the boss
					gamecontroller.addScore(scoreVal,type,pos,rot);
					gamecontroller.spawnCookie(transform.position);
					
				}
				else{
					gamecontroller.addScore(scoreVal);
				}
				Destroy (gameObject);
			}
		}
		if (other.tag == "asteroid"||other.tag == "asteroidbig")
		{
			asteroidMod(other.gameObject);
		}
	}
	private void asteroidMod(GameObject aster)
	{
		// Any child tagged particle_fire or particle_ice ends the method, so an asteroid is marked
		// once. Otherwise the element is attached at the asteroid's centre and its first material
		// is swapped. The materials array is reassigned because reading it yields a copy.
		int marked = 0;
		foreach (Transform child in aster.transform) {
			if (child.tag == "particle_fire" || child.tag == "particle_ice"){
				marked++;
				return;
			}
		}
		if (marked == 0) {
			GameObject element = (GameObject) Instantiate (element_obj, transform.position, transform.rotation);
			element.transform.SetParent (aster.transform);
			element.transform.position = aster.transform.position;
			element.transform.localScale =new Vector3(0.4f, 0.4f, 0.7f);
			
			//change color

			curr = aster.GetComponent<MeshRenderer>().materials;
			curr[0] = element_mat;
			aster.GetComponent<MeshRenderer>().materials = curr;
		}
	}		
}
