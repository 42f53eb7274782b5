/*
 * Moves a ghost enemy and destroys it on player contact or a shot, adding its score either way.
 * Start aims the velocity back along z and toward the centre line, scaled by speed. Update
 * reapplies that velocity every frame, and within range, while not more than one unit behind the
 * player, it also turns toward the player and steps forward.
 */
using UnityEngine;

public class ghostController : MonoBehaviour {

	public GameObject playerobj; 
	private Transform myTransform;
	private Transform player;
	public float speed;
	
	public float moveSpeed;
	public float rotationSpeed;

	public GameObject explosion_minor;
	public GameObject explosion_major;
	
	public GameObject explosion_shot;

	public float range;
	public float stopDist;
	public int scoreVal;
	public GameController gamecontroller;
	
	public Vector3 initvel;

	// Use this for initialization
	void Awake () 
	{
		myTransform = transform;
		initvel = GetComponent<Rigidbody>().velocity;
		
	}
	void Start () 
	{
		playerobj = GameObject.FindGameObjectWithTag("Player");
		
		player = playerobj.transform;		
		GameObject gameControllerObject = GameObject.FindWithTag("GameController");
		if (gameControllerObject != null)
		{
			gamecontroller=  gameControllerObject.GetComponent <GameController>();
		}
		else
		{
		}		
	
		// At x 2, y -1 and speed 1, the velocity is (-0.6, 0.3, -22).
		GetComponent<Rigidbody>().velocity = new Vector3(-(transform.position.x*0.3f), -(transform.position.y*0.3f), -22f) * speed ;
		initvel = GetComponent<Rigidbody>().velocity;

	}
	void Update () 
	{
		// Reapplying the velocity each frame undoes any change physics made to it.
		GetComponent<Rigidbody>().velocity = initvel;
		float distance = Vector3.Distance (myTransform.position, player.position);
		if (distance < range) 
		{
			if(myTransform.position.z > player.position.z - 1.0f)
			{
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(player.position - myTransform.position), rotationSpeed * Time.deltaTime);
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			}
		}
	}
	void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "quad" || other.tag == "enemy" ||other.tag == "fractal" || other.tag == "star"||other.tag == "ghost"|| other.tag == "bomb" || other.tag.Contains("asteroid"))
		{
			return;
		}
		if (other.tag == "Player")
		{
			Instantiate (explosion_minor, transform.position, transform.rotation);
			gamecontroller.addScore(scoreVal);
			Destroy (gameObject);
			// Returning here keeps a Player contact from also reaching the shot check.
			return;
		}
		if (other.tag.Contains("shot")) 
		{
			Destroy (other.gameObject);
			Instantiate (explosion_minor, transform.position, transform.rotation);
			Destroy (gameObject);
			gamecontroller.addScore(scoreVal);
		}
	}
}
