/*
 * Runs a play session. Start finds the HUD texts and the PlayerController, draws the HUD and,
 * unless test3d is set, starts moveScene; startLevel later switches to the play camera and starts
 * spawnEnemies. Enemies appear at spawnz, which moveScene pushes forward along with the cube and
 * starfield as the player advances. Meanwhile spawnStatic places bombs, fractals, star rows and
 * cookies whenever spawnz passes a marker. Other scripts report kills, health and energy through
 * addScore, changeHealth and changeEnergy, and the pause paths save Time.timeScale so playLevel
 * can restore it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController: MonoBehaviour
{
	
	public GameObject []hazard;
	public GameObject []hazard2;
	public GameObject floor;
	public float startWait;
	public float spawnWait;
	public float waveWait;
	int gameflow ;
	public int gameDifficulty;
	public int hazardCount;
	public int hazard2count;
	public float staticChance;
	public Slider healthSlider;
	public Slider energySlider;
	public bool fracrotate;
	public GameObject musicON;
	public GameObject musicOFF;
	public GameObject soundON;
	public GameObject soundOFF;
	public GameObject settingOK;
	public GameObject settingCall;
	public GameObject settingPanel;
	public GameObject bomb;
	public GameObject star;
	public GameObject arrow;
	public GameObject repair_cookie;
	public GameObject[] frac_array;

	public Transform playerTrans;
	public Transform cube;
	public Transform starfield;
	public Transform mainCamera;



	public float playerz;
	public float playerzmove;
	/// <summary>
	/// The z at which enemies and pickups spawn; Start sets it to 22, and moveScene raises it by
	/// however far the player has moved.
	/// </summary>
	public float spawnz;
	public float staticOffset = 4;
	public float clampingOffset;
	/// <summary>
	/// Each last* value is the z of the newest item of that kind; spawnStatic places the next one,
	/// its offset plus up to 0.4 further on, once spawnz passes it.
	/// </summary>
	public float lastBomb;
	public float lastFractal;
	public float lastArrow;
	public float lastStar;
	public float lastStatic;
	public float lastCookie;
	public float bombOffset;
	public float fractalOffset;
	public float arrowOffset;
	public float starOffset;
	public float cookieOffset;

	private Text ScoreText;
	private Text waveText;
	private Text starText;
	private Text LevelUpText;
	private Text InfoText;
	private Text LevelText;
	private int score ;
	private int wavecount;
	private float playerHealth ;
	private float playerHealthPrev ;
	private float playerEnergy;
	private float waveprev;
	public float waveoffset;

	public GameObject prefab1;
	public GameObject prefab2;
	public GameObject prefabedEffect;

	private PlayerController pc;


	//level up
	public float exp ;
	public float firstexp ;
	public float nextexp ;

	public int trailCount;
	public bool trailspawned;
	public bool waveEnd;
	public GameObject enemySmall;
	public float trailGapWait;
	private float timeScale = 1.0f;

	public GameObject[]cookies;
	public bool isPaused;
	public bool start;
	public bool test3d;

	public GameObject fpsCamera;
	public GameObject gameOverObj;
	public GameObject pauseMenu;
	public GameObject playBtn;
	public GameObject cameraStart;
	void Start ()
	{
		spawnz = 22;
		playerz = playerTrans.position.z;
		frac_array = new GameObject[2];
		frac_array [0] = prefab1;
		frac_array [1] = prefab2;
		fracrotate = false;
		LevelUpText = GameObject.FindWithTag ("levelUp").GetComponent <Text>();
		LevelUpText.text = string.Empty;

		InfoText = GameObject.FindWithTag ("info").GetComponent<Text>();
		InfoText.text = string.Empty;

		starText = GameObject.FindWithTag ("starText").GetComponent <Text>();

		ScoreText = GameObject.FindWithTag ("scoreText").GetComponent <Text>();
		fpsCamera = GameObject.FindWithTag ("fpsCamera");
		waveText = GameObject.FindWithTag ("waveText").GetComponent <Text>();
		LevelText = GameObject.FindWithTag ("levelText").GetComponent <Text>();
		gameflow = 0;

		score = 0;
		updateScore ();
		wavecount = 1;
		updateWave ();
		exp = 0;
		nextexp = firstexp;
		pc = GameObject.FindWithTag ("Player").GetComponent<PlayerController> ();
		UpdateLevel ();
		updateStar ();
		playerHealth = pc.health;
		UpdateHealth();
		playerEnergy = pc.energy;
		UpdateEnergy ();
		// This runs before start is set true below, so moveScene's first check of start sees the
		// value the field had when Start began.
		if(!test3d)
			StartCoroutine (moveScene());


		playBtn.SetActive (true);
		cameraStart.SetActive (true);
		fpsCamera.SetActive (false);
		start = true;
	}
	public void restartLevel()
	{
		// Application.LoadLevel loads at the end of the frame, so the lines after it still run on
		// this instance.
		Application.LoadLevel(Application.loadedLevel);
		pc.reset ();
		if (isPaused) {
			playLevel();		
		}
	}
	IEnumerator showLevelUp()
	{
		LevelUpText.text = "Level Up!!";
		UpdateLevel ();
		yield return new WaitForSeconds(1.4f);
		LevelUpText.text = string.Empty;

	}
	void UpdateLevel()
	{
		LevelText.text = "Lvl " + pc.level;
	}
	public void pauseLevel()
	{
		if (!isPaused) {
			// The scale is saved only when not already paused, so a second pause call cannot
			// overwrite it with 0.
			timeScale = Time.timeScale;
			Time.timeScale=0;
		}
		pauseMenu.SetActive (true);
		isPaused = true;
	}
	public void pauseLevelAtGameOver()
	{
		if (!isPaused) {
			timeScale = Time.timeScale;
			Time.timeScale=0;
		}
		
		isPaused = true;
	}
	public void playLevel()
	{
		if (isPaused) {
			Time.timeScale = timeScale;

				}
		if (pauseMenu.activeSelf) {
			pauseMenu.SetActive (false);
		}

		pc.calliberateAccel ();
		isPaused = false;
	}
	public void startLevel()
	{
		start = false;
		pc.isstarting = false;
		pc.calliberateAccel ();
		playBtn.SetActive (false);
		cameraStart.SetActive (false);
		fpsCamera.SetActive (true);
		StartCoroutine (spawnEnemies());

	}
	public void spawnCookie(Vector3 pos)
	{
		// Integer Random.Range excludes 6, so this picks one of cookies[0] to cookies[5]; when
		// waveEnd is set, cookies[0] is always used.
		GameObject cookie = cookies [Random.Range (0, 6)];
		if (waveEnd) {
			cookie = cookies[0];		
		}
		GameObject spawned = (GameObject)Instantiate (cookie, pos, Quaternion.identity);
		spawned.GetComponent<destroyByTime> ().lifetime = 1000;	
	}

	void Update ()
	{
		if (!start) {
			gameflow++;
		}

	}

	public void addScore(int scoreVal)
	{
		score += scoreVal * wavecount;
		exp += scoreVal * (wavecount/pc.level) * 0.35f;
		// exp is never reset, so the thresholds are cumulative: with firstexp 100 and pc.level 1
		// here, passing 100 raises nextexp to 2*100+100*1 = 300. At most one level-up happens per
		// call.
		if (exp > nextexp) 
		{
			nextexp = nextexp * 2 + firstexp*pc.level;
			pc.levelup();
			StartCoroutine(showLevelUp());
		}

		updateScore ();
	}

	public void addScore(int scoreVal,string prefab,Vector3 position,Quaternion rotation)
	{
		// The boss version gives a higher experience rate, 0.4 instead of 0.35, and brings the
		// fractal back where it stood; its pickup is spawned by the caller.
		waveprev = wavecount;
		StartCoroutine (spawnback (prefab, position, rotation));

		score += scoreVal * wavecount;
		exp += scoreVal * (wavecount/pc.level) * 0.4f;
		if (exp > nextexp) 
		{
			nextexp = nextexp * 2 + firstexp*pc.level;
			pc.levelup();
			StartCoroutine(showLevelUp());
		}

		updateScore ();
	}

	public void changeEnergy(float energyp)
	{
		playerEnergy = energyp;
		UpdateEnergy ();
	}
	public void changeHealth(float healthp)
	{
		playerHealthPrev =playerHealth;
		playerHealth = healthp;
		UpdateHealth ();
	}
	void updateScore()
	{
		ScoreText.text = "Score:<b>" + score+ "</b>";
	}

	public void updateStar()
	{
		starText.text = "" + pc.stars;
	}
	void updateWave()
	{
		waveText.text = "" + wavecount;
	}
	void UpdateHealth ()
	{
		healthSlider.value = playerHealth;
		playerHealthPrev = playerHealth;
	}
	void UpdateEnergy ()
	{
		
		energySlider.value = playerEnergy;
	}

	/// <summary>
	/// An "ice" type in any letter case picks prefab2; any other type picks prefab1. The effect
	/// appears after 11 seconds and is replaced by the fractal 4 seconds later. WaitForSeconds uses
	/// scaled time, so paused time is not counted.
	/// </summary>
	IEnumerator spawnback(string prefab, Vector3 position, Quaternion rotation)
	{
		GameObject prefabed;
		if (prefab.Equals ("ice", System.StringComparison.OrdinalIgnoreCase)) {
			prefabed = prefab2;		
		} else {
			prefabed = prefab1;
		}
		yield return new WaitForSeconds(11f);
		GameObject effect = (GameObject)Instantiate(prefabedEffect, position, rotation);
		yield return new WaitForSeconds(4f);
		Destroy (effect);
		Instantiate (prefabed, position, rotation);
		yield return 0;
	}
	IEnumerator spawnEnemies()
	{
		// Each pass is one wave: hazardCount hazards drawn from hazard2, each followed by
		// spawnWait through the nested spawnHazards iterator, then waveWait.
		yield return new WaitForSeconds(startWait);
		while(true)
		{
			trailspawned = false;
			for(int i =0;i<hazardCount ;i++)
			{
				// From the sixth hazard on, each has a 70 percent chance to start a trail, at most
				// one per wave; the check after the loop ensures every wave gets one.
				if(i >4 && Random.value <0.7f && !trailspawned)
				{
					StartCoroutine(spawnTrail());
					trailspawned = true;
				}
				IEnumerator hazardSpawn = spawnHazards(hazard2[Random.Range (0, hazard2.Length)]);
				while (hazardSpawn.MoveNext())
				{
					yield return hazardSpawn.Current;
				}
			}
			if(!trailspawned)
			{
				StartCoroutine(spawnTrail());
				trailspawned = true;
			}
			yield return new WaitForSeconds (waveWait);
			// This is checked before wavecount rises, so the wait grows after waves 5, 10 and so
			// on, by 40 percent: 5 seconds becomes 7.
			if(wavecount % 5==0 && wavecount != 0)
			{
				waveWait += waveWait *0.4f;
			}
			wavecount++;
			enemyLevelUp();
			updateWave();
		}
	}

	IEnumerator spawnTrail()
	{
		// The position is chosen once, so every small enemy in the trail appears at the same
		// point, trailGapWait apart.
		float xcomp = Random.Range (-2.0F, 2.0f);
		float ycomp = Random.Range (-2f, 2f);
		float zcomp = spawnz;
		Quaternion spawnRotation = Quaternion.identity;
		Vector3 spawnPosition = new Vector3 (xcomp, ycomp, zcomp);
		for (int i=0; i<trailCount;i++) 
		{
			Instantiate (enemySmall, spawnPosition, spawnRotation);
			yield return new WaitForSeconds(trailGapWait);
		}


	}

	IEnumerator spawnHazards(GameObject hazard)
	{
		float xcomp = Random.Range (-2.0F, 2.0f);
		float ycomp = Random.Range (-2f, 2f);
		float zcomp = spawnz;
		Quaternion spawnRotation = Quaternion.identity;
		Vector3 spawnPosition = new Vector3 (xcomp, ycomp, zcomp);
		Instantiate (hazard, spawnPosition, spawnRotation);
		yield return new WaitForSeconds(spawnWait);
	}

	void spawnStar(float xcomp,float ycomp, float zcomp)
	{
		Debug.Log("in spawnStar");
		Debug.Log (xcomp+","+zcomp);
		Quaternion spawnRotation = Quaternion.Euler(-90,0,0);
		Vector3 spawnPosition = new Vector3 (xcomp, ycomp, zcomp);
		// Stars form a row along z, 0.2 apart: trailCount 3 from z 30 places them at 30, 30.2 and
		// 30.4.
		for (int i=0;i<trailCount;i++) 
		{
			Instantiate (star, spawnPosition, spawnRotation);
			zcomp +=0.2f;
			spawnPosition = new Vector3 (xcomp, ycomp, zcomp);
		}
	}
	IEnumerator moveScene()
	{
		if (!start) {
			while (true) {
				playerzmove = playerTrans.position.z - playerz;
				// Once the player is more than 0.5 past playerz, spawnz, the cube and the
				// starfield all move by that distance and playerz catches up, so they keep a fixed
				// lead ahead of the player. spawnStatic runs on every poll.
				if (playerzmove > 0.5f) {
					Debug.Log ("moved");
					spawnz += playerzmove;
					Vector3 pos = cube.position;
					pos.z += playerzmove;	
					cube.position = pos;
					pos = starfield.position;
					pos.z += playerzmove;
					starfield.position = pos;
					playerz = playerTrans.position.z;
			
				}
				spawnStatic ();
				yield return new WaitForSeconds (0.01f);
			}
		}
	}
	void spawnStatic()
	{
		float xcomp;
		float ycomp;
		// Bombs and fractals also need a staticChance roll on each poll; stars and cookies do not.
		// Each kind places at most one item per poll. Example: lastBomb 20, bombOffset 5 and
		// spawnz 22 put a bomb at z 25 to 25.4, ahead of spawnz.
		if (spawnz > lastBomb && Random.value < staticChance) {
			lastBomb += bombOffset + Random.value*0.4f;
			xcomp = Random.Range (-2.0F, 2.0f);
			ycomp = Random.Range (-2f, 2f);
			Instantiate (bomb, new Vector3 (xcomp, ycomp, lastBomb), Quaternion.identity);
		}
		if (spawnz > lastFractal && Random.value < staticChance) {
			lastFractal += fractalOffset + Random.value*0.4f;
			xcomp = Random.Range (-2.0F, 2.0f);
			ycomp = Random.Range (-2f, 2f);
			GameObject fractalPrefab = frac_array [Random.Range (0, frac_array.Length)];
			Quaternion quat = Quaternion.identity;
			if(fracrotate)
			{
				// Random.insideUnitSphere components lie between -1 and 1 and are read here as
				// degrees, so each axis tilts by at most one degree.
				quat = Quaternion.Euler(Random.insideUnitSphere);
			}
			Instantiate (fractalPrefab, new Vector3 (xcomp, ycomp, lastFractal), quat);
		}
		if (spawnz > lastStar) {
			lastStar += starOffset+Random.value*0.4f;
			xcomp = Random.Range (-2.0F, 2.0f);
			ycomp = Random.Range (-2f, 2f);
			spawnStar (xcomp, ycomp, lastStar);
		}

		if (spawnz > lastCookie) {
			lastCookie += cookieOffset+Random.value*0.4f;
			xcomp = Random.Range (-2.0F, 2.0f);
			ycomp = Random.Range (-2f, 2f);
			spawnCookie(new Vector3(xcomp, ycomp, lastCookie));
		}
	}

	public void gameOver()
	{
		pc.speed = 0;
		fpsCamera.SetActive (false);
		mainCamera.position = new Vector3 (playerTrans.position.x, 3.5f, playerTrans.position.z);
		StartCoroutine (gameoverwait ());
	}
	IEnumerator gameoverwait()
	{
		yield return new WaitForSeconds(2f);
		pauseLevelAtGameOver();
		gameOverObj.SetActive (true);
	}
	void enemyLevelUp()
	{
		// Every fifth wave staticChance rises by 0.1 and each gap shrinks: by 1 at waves 5 and 10,
		// by 0.7 at 15 and 20, by 0.4 at 25 and 30, then no more.
		if (wavecount % 5 == 0) {
			staticChance += 0.1f;
			if(wavecount<14)
				{
				bombOffset--;
				fractalOffset--;
				starOffset--;
				cookieOffset--;
				}
			else if(wavecount<24)
			{
				bombOffset-=0.7f;
				fractalOffset-=0.7f;
				starOffset-=0.7f;
				cookieOffset-=0.7f;
			}
			else if (wavecount<34)
			{
				bombOffset-=0.4f;
				fractalOffset-=0.4f;
				starOffset-=0.4f;
				cookieOffset-=0.4f;
			}		

		}
		// This runs every wave: with gameDifficulty 1, reaching wave 2 adds 10 hazards.
		hazardCount += wavecount*gameDifficulty*5;
		if(wavecount>4f)
		{
			fracrotate = true;
		}


	}

	public void settingsInvoke()
	{
		pauseLevelAtGameOver();
		settingPanel.SetActive (true);
	}
	public void settingsClose()
	{
		settingPanel.SetActive (false);
		playLevel();
	}

	public void soundtogOFF()
	{
		// AudioListener.pause stops all scene audio; the music toggles below mute only this
		// object's AudioSource.
		if (!AudioListener.pause) {
			AudioListener.pause = true;	
		}
		soundOFF.SetActive (true);
		soundON.SetActive (false);
	}

	public void soundtogON()
	{
		if (AudioListener.pause) {
			AudioListener.pause = false;		
		}
		soundOFF.SetActive (false);
		soundON.SetActive (true);
	}

	public void musictogOFF()
	{
		if(!GetComponent<AudioSource>().mute)
		{
		GetComponent<AudioSource>().mute = true;
		}
		musicOFF.SetActive (true);
		musicON.SetActive (false);
	}

	public void musictogON()
	{
		if (GetComponent<AudioSource>().mute) {
			GetComponent<AudioSource>().mute = false;		
		}
		musicOFF.SetActive (false);
		musicON.SetActive (true);
	}
}
