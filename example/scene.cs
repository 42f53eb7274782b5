/*
 * Builds the level in code: effect and projectile prefabs, HUD objects that are later found by
 * tag, the ship with its camera, boundary and beam, and the game controller with its hazard and
 * pickup prefabs. The numbers and references that the scene file would hold are then written into
 * the PlayerController and GameController fields. start registers build as level 0 and runs one
 * frame, and build fills gc, pc and the two shoot buttons each time it runs. Prefabs come from
 * Runner.Prefab and are spawned later by copying; plain GameObjects join the scene at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the scene file would hold it, with blank art. It is level 0, so
/// that a restart builds it again; gc and pc point at the level as it stands.
/// </summary>
public static class scene {

	public static GameController gc;
	public static PlayerController pc;
	public static shooter fireButton;
	public static rocketShooter bazookaButton;

	/// <summary>
	/// Set at the top of build because asteroid, ghost and fractalPrefab copy them into their
	/// controllers; calling those helpers before these are set would hand the controllers null.
	/// </summary>
	static GameObject minor, major, shotBoom, playerBoom;

	/// <summary>A new run: the engine afresh, the scene built and its first frame run.</summary>
	public static void start () {
		Runner.Level (0, build);
		Runner.Begin (0);
		Runner.Frame ();
	}

	static void build () {
		Mesh mesh = new Mesh ();
		Material mat = new Material ();
		minor = effect ("explosion_minor", 1);
		major = effect ("explosion_major", 1.5f);
		shotBoom = effect ("explosion_shot", 0.5f);
		playerBoom = effect ("explosion_player", 2);

		// the HUD
		foreach (string tag in new [] { "scoreText", "waveText", "starText", "levelUp", "info", "levelText" }) {
			// Each HUD text's name equals its tag, which is how status and FindWithTag reach it.
			ui<Text> (tag).tag = tag;
		}
		Slider health = ui<Slider> ("health");
		Slider energy = ui<Slider> ("energy");
		Slider perspective = ui<Slider> ("perspective");
		// Only the maximum and starting value are set here; the view command writes the slider
		// without bounding the value to this range.
		perspective.maxValue = 16;
		perspective.value = 12;
		fireButton = ui<shooter> ("fire");
		bazookaButton = ui<rocketShooter> ("bazooka");

		GameObject ship = new GameObject ("ship") { tag = "Player" };
		// the model lies nose along its -y; flying level turns that onto the world's z
		ship.transform.rotation = Quaternion.Euler (-90, -90, 90);
		ship.AddComponent<Rigidbody> ().useGravity = false;
		ship.AddComponent<Collider> ();
		ship.AddComponent<Animation> ();
		GameObject holder = child ("fpsholder", ship, Vector3.zero);
		holder.AddComponent<fpscamholder> ();
		// child takes a world position; with the ship still at the origin, this puts the camera
		// 0.48 above it and 0.57 behind it along world z.
		GameObject fps = child ("fpsCamera", holder, new Vector3 (0, 0.48f, -0.57f));
		fps.tag = "fpsCamera";
		// A world rotation of 12.54 degrees about x, so the camera looks slightly down; this is
		// the pitch that status prints until something turns the camera.
		fps.transform.rotation = Quaternion.Euler (12.54f, 0, 0);
		GameObject bounds = child ("boundary", ship, Vector3.zero);
		bounds.tag = "Boundary";
		bounds.AddComponent<boundaryDestruction> ();
		// The box is sized around the ship and scales with it, reaching 7 each side in x and y and
		// 40 each way along z while the ship's scale is one.
		bounds.AddComponent<Collider> ().size = new Vector3 (14, 14, 80);
		GameObject beam = child ("shooterBeam", ship, Vector3.forward);
		// Identity, so the beam faces world z rather than taking the turned model axes of the
		// ship.
		beam.transform.rotation = Quaternion.identity;
		// Box 0 leaves the beam without a collider, and it keeps the default Untagged tag.
		beam.AddComponent<beamShooter> ().beam = moving ("beam", "Untagged", 0, 15, 1);

		pc = ship.AddComponent<PlayerController> ();
		pc.boundary = new Boundary { xMin = -2.5f, xMax = 2.5f, yMin = -2.5f, yMax = 2.5f };
		pc.tilt = 4;
		// shot and shotUpgrade share the tag shot and every number, so they differ only in their
		// names.
		pc.shot = moving ("shot", "shot", 0.3f, 10, 2);
		pc.shotUpgrade = moving ("shotUpgrade", "shot", 0.3f, 10, 2);
		pc.Bazooka = moving ("rocket", "rocketshot", 0.6f, 8, 3);
		pc.shotSpawn = child ("shotSpawn", ship, Vector3.forward).transform;
		pc.fpsCamera = fps.transform;
		pc.perspectiveSlider = perspective;
		pc.gearUp = button ("gearUp");
		pc.gearDown = button ("gearDown");
		pc.gearBig = ui<Animation> ("gearBig").gameObject;
		pc.gearSmall = ui<Animation> ("gearSmall").gameObject;
		pc.gearText = ui<Text> ("gear");
		pc.StarMulgear = ui<Text> ("starMultiplier");
		pc.gear = 1;
		pc.energy = 50;
		pc.energyRegen = 1;
		pc.mainMana = 2;
		pc.BazookaMana = 10;
		pc.bazookaFracButton = button ("bazookaFrac");
		pc.bazookaMixButton = button ("bazookaMix");
		pc.bazookaBombButton = button ("bazookaBomb");
		pc.tiltON = panel ("tiltON", true);
		pc.tiltOFF = panel ("tiltOFF", false);
		pc.joy2way = panel ("joy2way", false);
		pc.fireRate = 0.25f;
		pc.BazookafireRate = 1;
		pc.xSensitivity = 3;
		pc.zSensitivity = 3;
		pc.health = 100;
		pc.fractalDamage = 10;
		pc.asteroidDamage = 3;
		pc.enemySmallDamage = 2;
		pc.explosion_minor = minor;
		pc.explosion_player = playerBoom;
		pc.explosion_star = effect ("explosion_star", 0.5f);
		pc.burnperiod = 3;
		pc.burnDamage = 1;
		pc.burnWait = 0.5f;
		pc.healthSlider = health;
		pc.energySlider = energy;
		pc.regenInterval = 1;
		pc.regenVal = 2;
		pc.level = 1;
		pc.lv = new levelupbonus { fireRatel = 0.01f, regenVall = 0.2f, healthl = 10, healthmaxl = 10, EnergyMaxl = 5 };
		pc.flashColor = new Color (1, 0, 0, 0.5f);
		pc.damageImage = ui<Image> ("damage");
		pc.flashSpeed = 5;
		pc.shooterBeam = beam;

		GameObject control = new GameObject ("GameController") { tag = "GameController" };
		control.AddComponent<AudioSource> ();
		gc = control.AddComponent<GameController> ();
		// The two asteroid sizes differ only in box and health, 1 against 4; the ghost entry gives
		// 15 points where the small enemy gives 5.
		gc.hazard2 = new [] { asteroid ("asteroid", 0.8f, 1, mat), asteroid ("asteroidbig", 1.2f, 4, mat), ghost ("ghost", 1, 15) };
		gc.enemySmall = ghost ("enemySmall", 0.6f, 5);
		gc.bomb = prefab ("bomb", 0.4f);
		gc.star = prefab ("star", 0.5f);
		// Each cookie's interval and value land in its Informer, as healthCookie with interval 0
		// and value 20.
		gc.cookies = new [] {
			cookie ("powershotCookie", 8, 0), cookie ("firerateCookie", 8, 0.1f), cookie ("snipeshotCookie", 8, 1),
			cookie ("healthCookie", 0, 20), cookie ("iceshieldCookie", 12, 0), cookie ("fireshieldCookie", 12, 0),
			cookie ("ghostCookie", 6, 0)
		};
		gc.prefab1 = fractalPrefab ("fire", mesh, mat);
		gc.prefab2 = fractalPrefab ("ice", mesh, mat);
		gc.prefabedEffect = effect ("fractal effect", 5);
		gc.healthSlider = health;
		gc.energySlider = energy;
		// gc and pc are given the same two objects, so a music toggle through either one shows in
		// the same shown list.
		gc.musicON = pc.musicON = panel ("musicON", true);
		gc.musicOFF = pc.musicOFF = panel ("musicOFF", false);
		gc.soundON = panel ("soundON", true);
		gc.soundOFF = panel ("soundOFF", false);
		gc.settingPanel = panel ("settings", false);
		gc.pauseMenu = panel ("pause", false);
		gc.gameOverObj = panel ("gameover", false);
		// Together with the sound, music and tilt ON panels, these are the ones built shown; every
		// other panel starts hidden.
		gc.playBtn = panel ("play", true);
		gc.cameraStart = panel ("startCamera", true);
		gc.playerTrans = ship.transform;
		gc.cube = new GameObject ("floor").transform;
		gc.starfield = new GameObject ("starfield").transform;
		gc.mainCamera = new GameObject ("Main Camera").transform;
		gc.startWait = 2;
		gc.spawnWait = 0.6f;
		gc.waveWait = 2;
		gc.hazardCount = 5;
		gc.trailCount = 3;
		gc.trailGapWait = 0.3f;
		gc.staticChance = 0.3f;
		gc.gameDifficulty = 1;
		gc.firstexp = 30;
		gc.lastStar = 3;
		gc.lastCookie = 6;
		gc.lastBomb = 16;
		gc.lastFractal = 14;
		gc.starOffset = 5;
		gc.cookieOffset = 9;
		gc.bombOffset = 20;
		gc.fractalOffset = 15;
	}

	static T ui<T> (string name) where T : Component, new () {
		// Every HUD piece is a separate scene object, with no parent, named after its argument.
		return new GameObject (name).AddComponent<T> ();
	}

	static GameObject button (string name) {
		return ui<Button> (name).gameObject;
	}

	static GameObject panel (string name, bool shown) {
		// A hidden panel stays in the scene, but FindWithTag and the tag counts in status pass
		// over it.
		GameObject g = new GameObject (name);
		g.SetActive (shown);
		return g;
	}

	static GameObject child (string name, GameObject parent, Vector3 position) {
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent.transform);
		g.transform.position = position;
		return g;
	}

	// A prefab named after its tag, with a collider box of that size unless it is 0.
	static GameObject prefab (string tag, float box) {
		GameObject g = Runner.Prefab (tag);
		g.tag = tag;
		// A box of 0 gives no collider, as for the beam and the particle prefabs.
		if (box > 0) {
			g.AddComponent<Collider> ().size = Vector3.one * box;
		}
		return g;
	}

	static GameObject effect (string name, float lifetime) {
		GameObject g = Runner.Prefab (name);
		// Effects keep the default Untagged tag and get no collider.
		g.AddComponent<destroyByTime> ().lifetime = lifetime;
		return g;
	}

	static GameObject moving (string name, string tag, float box, float speed, float lifetime) {
		GameObject g = prefab (tag, box);
		// prefab has already named the object after its tag, so the name is set again to tell
		// apart prefabs that share a tag.
		g.name = name;
		g.AddComponent<Rigidbody> ();
		g.AddComponent<mover> ().speed = speed;
		g.AddComponent<destroyByTime> ().lifetime = lifetime;
		return g;
	}

	static GameObject asteroid (string tag, float box, float health, Material mat) {
		GameObject g = prefab (tag, box);
		g.AddComponent<Rigidbody> ();
		// Every asteroid prefab gets the same Material; copies clone the renderer's array but
		// still point at that one Material.
		g.AddComponent<MeshRenderer> ().material = mat;
		asteroidController a = g.AddComponent<asteroidController> ();
		a.explosion_minor = minor;
		a.explosion_major = major;
		a.explosion_shot = shotBoom;
		a.tumble = 5;
		a.speed = 0.2f;
		a.health = health;
		// Both asteroid sizes give 10 points; only box and health come from the arguments.
		a.scoreVal = 10;
		return g;
	}

	static GameObject ghost (string tag, float box, int score) {
		GameObject g = prefab (tag, box);
		g.AddComponent<Rigidbody> ();
		ghostController c = g.AddComponent<ghostController> ();
		c.explosion_minor = minor;
		c.explosion_major = major;
		c.explosion_shot = shotBoom;
		c.speed = 0.2f;
		c.moveSpeed = 3;
		c.rotationSpeed = 4;
		c.range = 10;
		c.scoreVal = score;
		return g;
	}

	static GameObject cookie (string tag, float interval, float value) {
		GameObject g = prefab (tag, 0.8f);
		Informer i = g.AddComponent<Informer> ();
		i.interval = interval;
		i.value = value;
		// Pickups are given a lifetime of 30, longer than any of the interval values passed in.
		g.AddComponent<destroyByTime> ().lifetime = 30;
		return g;
	}

	// A fractal centre of fire or ice, whose node grows the branches; asteroids passing through it
	// take its element particles and colour.
	static GameObject fractalPrefab (string type, Mesh mesh, Material mat) {
		// Fire and ice centres share the tag fractal and differ in name and type.
		GameObject g = prefab ("fractal", 1.2f);
		g.name = type + " fractal";
		fractal_controller f = g.AddComponent<fractal_controller> ();
		f.type = type;
		f.iscenter = true;
		f.health = 4;
		f.shotDamage = 1;
		f.scoreVal = 20;
		// The particle prefab is tagged particle_fire or particle_ice and, with box 0, has no
		// collider.
		f.element_obj = prefab ("particle_" + type, 0);
		f.element_obj.AddComponent<ParticleSystem> ();
		f.element_mat = new Material ();
		f.explosion_minor = minor;
		f.explosion_major = major;
		f.explosion_player = playerBoom;
		GameObject node = Runner.Prefab ("fractal node");
		// Parenting the node to the centre means that copying the centre copies the node as well,
		// since copy walks the children.
		node.transform.SetParent (g.transform);
		fractal n = node.AddComponent<fractal> ();
		n.mesh = mesh;
		n.material = mat;
		n.maxDepth = 3;
		n.childScale = 0.5f;
		n.spawnProbability = 0.5f;
		return g;
	}
}
