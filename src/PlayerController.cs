/*
 * Drives the player's ship. FixedUpdate turns tilt or on-screen stick input into a velocity scaled
 * by the current gear's speed, keeps the ship inside the boundary and banks it. Update fires the
 * main gun and the bazooka while UI flags ask for it, charging energy per shot, and regenerates
 * health and energy on a timer. OnTriggerEnter handles damage, stars, timed power-up cookies and
 * fire or ice effects, which run as coroutines. Every health or energy change is pushed to
 * GameController, and Update and FixedUpdate do nothing while isstarting is true, which Start and
 * reset both set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class PlayerController : MonoBehaviour{
	/// <summary>
	/// gearSwitch overwrites this with 10, 20, 35 or 55 for gears 1 to 4, and FixedUpdate
	/// multiplies the normalized movement by it.
	/// </summary>
	public float speed;
	public Boundary boundary;
	public float tilt;
	//weapon types
	public GameObject shot;
	public GameObject Bazooka;
	public GameObject shotUpgrade;
	public GameObject shotTurret;
	//misc
	public Transform shotSpawn;
	public Transform fpsCamera;
	public Slider perspectiveSlider;
	public float perceptionSpeed;
	public float newperspective;
	public float perspective;
	public GameObject gearUp;
	public GameObject gearDown;
	public GameObject gearBig;
	public GameObject gearSmall;
	public Text gearText;
	public Text StarMulgear;
	/// <summary>
	/// Kept between 1 and 4 by gearUP and gearDOWN; it also multiplies each star pickup and the
	/// starting velocity of objects using mover.
	/// </summary>
	public int gear;

	/// <summary>
	/// Start and reset copy this value into energyMax, so its starting value is the cap.
	/// </summary>
	public float energy;
	public float energyRegen;
	public float energyRegenInterval;
	public float energyMax;
	public float mainMana;
	public float BazookaMana;
	private Text InfoText;

	private GameObject gameControllerObj;
	public GameObject bazookaFracButton;
	public GameObject bazookaMixButton;
	public GameObject bazookaBombButton;
	public GameObject musicON;
	public GameObject musicOFF;
	public GameObject tiltON;
	public GameObject tiltOFF;
	public GameObject joy2way;

	public bool istilt;
	public bool shootBazooka;
	/// <summary>
	/// Seconds between main shots; levelup and the fire-rate cookie lower it but never take it
	/// below 0.05.
	/// </summary>
	public float fireRate;
	public float BazookafireRate;
	public bool shoot;

	//controls
	public float zSensitivity;
	public float xSensitivity;
	/// <summary>
	/// Inverse of the rotation that takes (0,0,-1) to the acceleration read at calibration, so that
	/// pose maps back onto the z axis with zero x and y.
	/// </summary>
	private Matrix4x4 calibrationMatrix;
	private Vector3 inputAccel;
	Vector3 wantedDeadZone = Vector3.zero;
	public bool isstarting;

	//next fire time adjusters
	public float nextFire;
	public float nextBazookaFire;

	//stats
	public float health;
	public float fractalDamage;
	public float asteroidDamage;
	public float enemySmallDamage;
	public GameObject explosion_minor;
	public GameObject explosion_player;
	public GameObject explosion_star;
	public GameObject shockwave;
	public int stars;

	//burn parameters
	public float burnperiod;
	public float burnDamage;
	public float burnWait;

	//freeze parameters
	public float speedReduction;
	public float freezeWait;

	private GameController gamecontroller;

	public Slider healthSlider;
	public Slider energySlider;

	//regen parameters
	public float regenInterval;
	public float nextRegen;
	public float regenVal;
	public float healthmax;

	//upgrades
	private bool isghost;
	private bool isfireshielded;
	private bool isiceshielded;
	private bool ispower;
	private bool isPenetrate;
	public bool issnipe;
	public bool isUpgrade;
	/// <summary>
	/// Extra seconds added to each shot's destroyByTime lifetime while issnipe is set, taken from
	/// the snipe cookie's value.
	/// </summary>
	public float snipeLife;
	public int level;
	public levelupbonus lv;

	//damage
	public Color flashColor;
	public Image damageImage;
	public float flashSpeed;

	//level up
	public GameObject shooterBeam;
	public GameObject joy3d;

	/// <summary>
	/// Shows the text for 1.4 seconds, then clears it; a message shown during that time is cleared
	/// when the earlier coroutine ends.
	/// </summary>
	IEnumerator showInfo(string itext){
		InfoText.text = itext;
		yield return new WaitForSeconds (1.4f);
		InfoText.text = string.Empty;
	}

	/// <summary>
	/// Every gain is the per-level amount times level, but level is incremented before the energy
	/// gain, so at level 2 the health bonuses use 2 and energyMax uses 3. The fire-rate cut is
	/// skipped when it would leave 0.05 or less: with fireRatel 0.01 at level 1, 0.3 becomes 0.29.
	/// </summary>
	public void levelup(){
		if (fireRate - lv.fireRatel*level > 0.05f) {
			fireRate -= lv.fireRatel*level;
		}
		regenVal += lv.regenVall*level;
		health+=lv.healthl*level;
		gamecontroller.changeHealth(health);
		healthmax+=lv.healthmaxl*level;
		healthSlider.maxValue = healthmax;
		level++;
		energyMax += lv.EnergyMaxl*level;
		energySlider.maxValue = energyMax;
	}

	/// <summary>
	/// While isUpgrade is true, each main shot also spawns a shotUpgrade object at the same point.
	/// </summary>
	public void upgradeShot (){
		if (isUpgrade) {
			isUpgrade = false;
		} else {
			isUpgrade = true;
		}
	}

	public void tilttogOFF(){
		istilt = false;
		tiltOFF.SetActive (true);
		tiltON.SetActive (false);
		joy2way.SetActive (true);
	}

	/// <summary>
	/// Turning tilt back on keeps the old calibration; calliberateAccel is not called here.
	/// </summary>
	public void tilttogON(){
		istilt = true;
		tiltOFF.SetActive (false);
		tiltON.SetActive (true);
		joy2way.SetActive (false);

	}

	/// <summary>
	/// Mirrors Start, but keeps istilt and gear as they are, since gearSwitch is called without
	/// setting gear.
	/// </summary>
	public void reset(){
		nextFire = Time.time + 0.2f;
		nextBazookaFire = Time.time + 0.2f;
		isUpgrade = false;
		calliberateAccel ();
		isUpgrade = false;
		isstarting = true;
		gearSwitch ();
		perspective = 12;
		newperspective = perspective;
		level = 1;
		// The current health and energy become the new maxima, so a reset at 40 health caps
		// regeneration at 40.
		healthmax = health;
		energyMax = energy;
		healthSlider.maxValue = healthmax;
		energySlider.maxValue = energyMax;

		InfoText = GameObject.FindWithTag ("info").GetComponent<Text> ();
		InfoText.text = string.Empty;
		isghost = false;
		isfireshielded = false;
		isiceshielded = false;
		ispower = false;
		issnipe = false;
		shoot = false;
		snipeLife = 0.0f;
		stars = 0;
		gameControllerObj = GameObject.FindWithTag ("GameController");
		if (gameControllerObj != null) {
			gamecontroller = gameControllerObj.GetComponent<GameController> ();
		}
		gamecontroller.changeHealth (health);
		gamecontroller.changeEnergy (energy);

	}

	/// <summary>
	/// The beam is triggered on every press, including at gear 4 when no gear change happens.
	/// </summary>
	public void gearUP(){
		if (gear < 4) {
			gear++;
			gearSwitch ();
			Debug.Log ("in gearUP");
		}
		shooterBeam.GetComponent<beamShooter> ().shootBeam ();
	}

	public void gearDOWN(){
		if (gear > 1) {
			gear--;
			gearSwitch ();
		}
	}

	/// <summary>
	/// Speed and button states follow the gear: gear 1 disables gear-down and the
	/// bazookaFracButton, and gear 4 disables gear-up, which keeps UI presses inside 1 to 4. A gear
	/// outside that range leaves speed and buttons unchanged but still updates both texts.
	/// </summary>
	void gearSwitch(){
		gearBig.GetComponent<Animation> ().Play ("uiani");
		gearSmall.GetComponent<Animation> ().Play ("uiani");
		switch (gear) {
			case 1:
				speed = 10;
				Debug.Log ("in gearswitch 1");
				gearDown.GetComponent<Button> ().interactable = false;
				gearUp.GetComponent<Button> ().interactable = true;
				bazookaFracButton.GetComponent<Button> ().interactable = false;


				break;
			case 2:
				speed = 20;
				Debug.Log ("in gearswitch 2");
				gearDown.GetComponent<Button> ().interactable = true;
				gearUp.GetComponent<Button> ().interactable = true;
				bazookaFracButton.GetComponent<Button> ().interactable = true;

				break;

			case 3:
				speed = 35;
				Debug.Log ("in gearswitch 3");
				gearDown.GetComponent<Button> ().interactable = true;
				gearUp.GetComponent<Button> ().interactable = true;
				bazookaFracButton.GetComponent<Button> ().interactable = true;

				break;
			case 4:
				speed = 55; 

				Debug.Log ("in gearswitch uuultraa!!!");
				gearDown.GetComponent<Button> ().interactable = true;
				gearUp.GetComponent<Button> ().interactable = false;			
				bazookaFracButton.GetComponent<Button> ().interactable = true;
				break;

			}
		gearText.text = "" + gear;
		StarMulgear.text = "X " + gear;
	}

	/// <summary>
	/// Takes the device's present pose as neutral; FixedUpdate reads tilt relative to it through
	/// getAccel.
	/// </summary>
	public void calliberateAccel(){
		wantedDeadZone = Input.acceleration;
		Quaternion rotateQuaternion = Quaternion.FromToRotation (new Vector3 (0, 0, -1), wantedDeadZone);
		calibrationMatrix = Matrix4x4.TRS (Vector3.zero, rotateQuaternion, Vector3.one).inverse;
	}

	Vector3 getAccel(Vector3 accel)
	{
		return calibrationMatrix.MultiplyVector (accel);
	}

	/// <summary>
	/// With slider value p the camera goes to height 1.68 - 0.1p, z offset -1.77 + 0.1p from the
	/// ship and pitch 31.5 - 1.58p; at p = 12 that is 0.48, -0.57 and 12.54 degrees. The exact
	/// float compare skips the move only when the height already matches.
	/// </summary>
	public void ChangePerspective(){
		newperspective = perspectiveSlider.value;
		if (fpsCamera.position.y != 1.68f -0.1f * newperspective)
		{

			Vector3 wantedpos = new Vector3(fpsCamera.position.x,1.68f -0.1f * newperspective,transform.position.z - 1.77f + 0.1f*newperspective);
			fpsCamera.position = wantedpos;
			Quaternion newrot = Quaternion.Euler(new Vector3(31.5f -1.58f *newperspective,fpsCamera.eulerAngles.y,fpsCamera.eulerAngles.z));
			fpsCamera.rotation = newrot;
		}
	}

	/// <summary>
	/// gearSwitch uses the gear set on the component, and the GameController lookup must succeed
	/// before changeHealth and changeEnergy are called at the end.
	/// </summary>
	void Start(){
		istilt = true; 
		calliberateAccel ();
		isUpgrade = false;

		perspective = 12;
		newperspective = perspective;
		isstarting = true;
		level = 1;
		healthmax = health;
		healthSlider.maxValue = healthmax;
		energyMax = energy;
		energySlider.maxValue = energyMax;
		gearSwitch ();

		InfoText = GameObject.FindWithTag ("info").GetComponent<Text> ();
		InfoText.text = string.Empty;
		isghost = false;
		isfireshielded = false;
		isiceshielded = false;
		ispower = false;
		issnipe = false;
		snipeLife = 0.0f;
		shoot = false;
		stars = 0;
		gameControllerObj = GameObject.FindWithTag ("GameController");
		if (gameControllerObj != null) {
			gamecontroller = gameControllerObj.GetComponent<GameController> ();
			Debug.Log ("found game controller ");
		} else {
			Debug.Log ("cannot find game controller ");
		}
		gamecontroller.changeHealth (health);
		gamecontroller.changeEnergy (energy);

	}

	/// <summary>
	/// The isstarting check comes first, so gamecontroller is not touched before start-up ends.
	/// </summary>
	void Update(){
		
		if (!isstarting && !gamecontroller.isPaused) {
			if (shoot && Time.time > nextFire) {
				nextFire = Time.time + fireRate;
				// A shot that would drop energy to zero or below is neither paid for nor fired.
				if (energy - mainMana > 0) {
					energy -= mainMana;
					gamecontroller.changeEnergy (energy);
					GameObject shotObj = Instantiate (shot, shotSpawn.position, Quaternion.identity) as GameObject;
					GameObject upgradeObj = null;
					if (isUpgrade) {
						upgradeObj = Instantiate (shotUpgrade, shotSpawn.position, Quaternion.identity) as GameObject;
					}
					if (ispower) {
						shotObj.tag = "powershot";
						if (upgradeObj != null) {
							upgradeObj.tag = "powershot";
						}
					}
					// Lifetime can still be changed here because destroyByTime schedules
					// destruction in its Start, which Unity runs after Instantiate returns.
					if (issnipe) {
						destroyByTime dbt = shotObj.GetComponent<destroyByTime> ();	
						dbt.lifetime += snipeLife;
						if (upgradeObj != null) {
							dbt = upgradeObj.GetComponent<destroyByTime> ();
							dbt.lifetime += snipeLife;
						}
					}
				}
			}
			if (shootBazooka && Time.time > nextBazookaFire) {
				nextBazookaFire = Time.time + BazookafireRate;
				// The bazooka is held to the same energy rule as the main gun; it is a single shot,
				// because shootBazooka is cleared here.
				if (energy - BazookaMana > 0) {
					energy -= BazookaMana;
					gamecontroller.changeEnergy (energy);
					Instantiate (Bazooka, shotSpawn.position, Quaternion.identity);
				}
				shootBazooka = false;

			}

			//regeneration
			if (Time.time > nextRegen) {
				if (health < healthmax) {
					health += regenVal;
					gamecontroller.changeHealth (health);
				}
				if (energy < energyMax) {
					energy += energyRegen;
					if (energy < 10) {
						energy += energyRegen;
					}
					gamecontroller.changeEnergy (energy);
				}
				nextRegen = Time.time + regenInterval;
			}

		}

	}


	/// <summary>
	/// Interval and value are read before the cookie is destroyed. Timed effects end after interval
	/// seconds; a second cookie of the same kind doesn't extend the first one's timer. The snipe
	/// cookie is destroyed only when its effect ends, and health from a cookie isn't capped at
	/// healthmax.
	/// </summary>
	IEnumerator cookieHandler(GameObject other){
		float interval = other.GetComponent<Informer> ().interval;
		float value = other.GetComponent<Informer> ().value;
		StartCoroutine (showInfo (other.tag));
		if (other.tag == "powershotCookie") {
			ispower = true;
			Destroy (other);
			yield return new WaitForSeconds (interval);
			ispower = false;
		}
		else if (other.tag == "firerateCookie") {
			Destroy (other);
			// The boost is given back by adding value after the wait, so other changes made to
			// fireRate during the boost stay: 0.3 with value 0.1 runs at 0.2, then returns to 0.3.
			if (fireRate - value > 0.05f) {
				
				fireRate -= value;
				yield return new WaitForSeconds (interval);
				fireRate += value;
			} else {
				// If the boost would push the delay to 0.05 or below, the delay is clamped to
				// 0.05 and the amount taken is given back afterwards.
				value = fireRate - 0.05f;
				fireRate = 0.05f;
				yield return new WaitForSeconds (interval);
				fireRate += value;
			}
		}
		else if (other.tag == "snipeshotCookie") {
			issnipe = true;
			snipeLife = value;
			yield return new WaitForSeconds (interval);
			issnipe = false;
			snipeLife = 0.0f;
			Destroy (other);
		
		} else if (other.tag == "healthCookie") {
			Destroy (other);

			health += value;
			gamecontroller.changeHealth (health);
		} else if (other.tag == "iceshieldCookie") {
			Destroy (other);
			isiceshielded = true;
			yield return new WaitForSeconds (interval);
			isiceshielded = false;
		} else if (other.tag == "fireshieldCookie") {
			Destroy (other);

			isfireshielded = true;
			yield return new WaitForSeconds (interval);
			isfireshielded = false;
		} else if (other.tag == "ghostCookie") {
			Destroy (other);
			isghost = true;
			yield return new WaitForSeconds (interval);
			isghost = false;
		}
	}


	void shipDamage(){
		GetComponent<Animation> ().Play ("ShipDamage");
		StartCoroutine (flashDamage ());

	}
	/// <summary>
	/// After 0.2 seconds the colour moves toward clear once by flashSpeed: 1 clears it and 0.5
	/// leaves half the flash.
	/// </summary>
	IEnumerator flashDamage (){
		damageImage.color = flashColor;
		yield return new WaitForSeconds (.2f);
		damageImage.color = Color.Lerp (damageImage.color, Color.clear, flashSpeed);
	}

	/// <summary>
	/// Tags are checked one after another. Each early return while isghost leaves the whole method,
	/// including the final health check. A bomb ends the game even while ghosted, and a star adds
	/// the current gear to stars, 3 at gear 3.
	/// </summary>
	void OnTriggerEnter(Collider other){
		
		if (other.tag == "bomb") {
			Destroy (other.gameObject);
			Instantiate (explosion_player, transform.position, transform.rotation);
			gamecontroller.gameOver ();
		}

		if (other.tag == "ghost") {
			Debug.Log ("ghost has now been encountered");
			if (isghost) {
				return;
			}
			shipDamage ();
			damage (asteroidDamage);
		}
		if (other.tag == "star") {
			Instantiate (explosion_star, other.transform.position, other.transform.rotation);
			Destroy (other.gameObject);
			stars+=gear;
			gamecontroller.updateStar ();

		}
		if (other.tag == "fractal") {
			if (isghost) {
				return;
			}
			shipDamage ();
			Instantiate (explosion_minor, other.transform.position, other.transform.rotation);
			damage (fractalDamage);
		}
		if (other.tag.Contains("Cookie")) {
			StartCoroutine (cookieHandler (other.gameObject));
		}
		if (other.tag == "enemySmall") {
			if (isghost) {
				return;
			}
			shipDamage ();
			Instantiate (explosion_minor, other.transform.position, other.transform.rotation);
			Destroy (other.gameObject);
			damage (enemySmallDamage);
		}
		if (other.tag == "asteroid") {
			if (isghost) {
				return;
			}
			shipDamage ();
			Instantiate (explosion_minor, other.transform.position, other.transform.rotation);
			// Fire and ice particles are moved onto the ship so their effect follows it; a shield
			// skips the burn or freeze coroutine, but the particle stays attached.
			foreach (Transform child in other.transform) {
				if (child.tag == "particle_fire") {
					child.transform.SetParent (gameObject.transform);
					child.transform.position = other.transform.position;
					if (isfireshielded) {
						// A shield only spares the ship the element; the hit itself still counts.
						continue;
					}
					StartCoroutine (burn (child.gameObject, other.gameObject));
				}
				if (child.tag == "particle_ice") {
					child.transform.SetParent (gameObject.transform);
					child.transform.position = other.transform.position;

					if (isiceshielded) {
						continue;
					}
					StartCoroutine (freeze (child.gameObject, other.gameObject));
				}
			}
			damage (asteroidDamage);
		} 
		if (other.tag == "asteroidbig") {
			if (isghost) {
				return;
			}
			shipDamage ();
			Instantiate (explosion_minor, other.transform.position, other.transform.rotation);
			foreach (Transform child in other.transform) {
				if (child.tag == "particle_fire") {
					child.transform.SetParent (gameObject.transform);
					child.transform.position = other.transform.position;

					if (isfireshielded) {
						continue;
					}
					StartCoroutine (burn (child.gameObject, other.gameObject));
				}
				if (child.tag == "particle_ice") {
					child.transform.SetParent (gameObject.transform);
					child.transform.position = other.transform.position;
					if (isiceshielded) {
						continue;
					}
					StartCoroutine (freeze (child.gameObject, other.gameObject));
				}
			}
			// Big asteroids hit for 2.5 times asteroidDamage.
			damage (asteroidDamage * 2.5f);
		} 
		// Only health below zero ends the game; exactly 0 does not.
		if (health < 0) {
			Instantiate (explosion_player, transform.position, transform.rotation);
			gamecontroller.gameOver ();
		}
	}

	/// <summary>
	/// The size curve shrinks the particles from 0.32 to 0 over their lifetime. The module structs
	/// write through to the particle system, so setting them on copies still works. With burnperiod
	/// 3, burnDamage 2 and burnWait 0.5, this deals three ticks of 2; a big asteroid gives six
	/// ticks of 4, one second apart. A fractional burnperiod of 2.5 rounds up to 3 ticks.
	/// </summary>
	IEnumerator burn(GameObject child, GameObject other){
		int i = 0;
		child.transform.rotation = Quaternion.Euler (90, 0, 0);
		ParticleSystem ps = child.GetComponent<ParticleSystem> ();
		ParticleSystem.SizeOverLifetimeModule sz = ps.sizeOverLifetime;
		ParticleSystem.SizeOverLifetimeModule vz = ps.sizeOverLifetime;
		AnimationCurve curve = new AnimationCurve ();
		curve.AddKey (0, .32f);
		curve.AddKey (1, 0);
		sz.size = new ParticleSystem.MinMaxCurve (1, curve);
		vz.z = new ParticleSystem.MinMaxCurve (1, curve);
		if (other.tag == "asteroidbig") {
			while (i < burnperiod*2) {
				i++;
				damage (burnDamage*2);
				yield return new WaitForSeconds (burnWait*2);
			}

		} else {
			
			while (i < burnperiod) {
				i++;
				damage (burnDamage);
				yield return new WaitForSeconds (burnWait);
			}
		}

		Destroy (child);
		yield return null;

	}

	/// <summary>
	/// The same shrinking effect as burn, then the ship drops one gear at once, which does nothing
	/// at gear 1. The particle is destroyed in the same frame.
	/// </summary>
	IEnumerator freeze(GameObject child, GameObject other){
		child.transform.rotation = Quaternion.Euler (90, 0, 0);
		ParticleSystem ps = child.GetComponent<ParticleSystem> ();
		ParticleSystem.SizeOverLifetimeModule sz = ps.sizeOverLifetime;
		ParticleSystem.SizeOverLifetimeModule vz = ps.sizeOverLifetime;
		AnimationCurve curve = new AnimationCurve ();
		curve.AddKey (0, .32f);
		curve.AddKey (1, 0);
		sz.size = new ParticleSystem.MinMaxCurve (1, curve);
		vz.z = new ParticleSystem.MinMaxCurve (1, curve);
		gearDOWN ();

		Destroy (child);
		yield return null;

	}

	/// <summary>
	/// Health isn't clamped, so it can go negative; the game-over test happens only in
	/// OnTriggerEnter.
	/// </summary>
	void damage(float damage) {
		health = health - damage;
		gamecontroller.changeHealth (health);
	}

	void EnergyLoss(float loss) {
		energy = energy - loss;
		gamecontroller.changeEnergy (energy);
	}


	/// <summary>
	/// The fixed z of 0.4 keeps the ship moving forward. With no input, (0,0,0.4) normalizes to
	/// (0,0,1), so at a fixedDeltaTime of 0.02 and gear 1 the forward speed is 0.2 * 10 = 2.
	/// Sideways input shares the unit length, so strong steering slows forward travel.
	/// </summary>
	void FixedUpdate(){
		if (!isstarting) {
			float moveHorizontal = 0f;
			float moveVertical = 0f;



			if (istilt) {
				inputAccel = getAccel (Input.acceleration); 
				moveHorizontal = inputAccel.x * xSensitivity;
				moveVertical = inputAccel.y * zSensitivity;
			} else {
				moveHorizontal = CnControls.CnInputManager.GetAxis ("Horizontal");
				moveVertical = CnControls.CnInputManager.GetAxis ("Vertical");
			}

			Vector3 movement = new Vector3 (moveHorizontal, moveVertical, 0.4f);
			movement.Normalize ();
			movement *= Time.fixedDeltaTime * 10;
			GetComponent<Rigidbody> ().velocity = movement * speed;
		

			GetComponent<Rigidbody> ().position = new Vector3
				(
					Mathf.Clamp (GetComponent<Rigidbody> ().position.x, boundary.xMin, boundary.xMax), 
					Mathf.Clamp (GetComponent<Rigidbody> ().position.y, boundary.yMin, boundary.yMax), 
					GetComponent<Rigidbody> ().position.z
				);
		
			// The ship banks in proportion to its x and y velocity, scaled by tilt.
			GetComponent<Rigidbody> ().rotation = Quaternion.Euler (-90 + GetComponent<Rigidbody> ().velocity.x * -tilt, -90 + GetComponent<Rigidbody> ().velocity.y * -tilt, 90);

		}	
	}
}
