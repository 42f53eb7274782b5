using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static play;

/// <summary>One test a job of the game, as the player would do it.</summary>
public class jobs {

	[Fact]
	public void start_screen () {
		start (false);
		string s = game.status ();
		// The score text carries rich-text bold tags around the number.
		Assert.Contains ("score=Score:<b>0</b> wave=1 stars=0 level=Lvl 1 health=100/100 energy=50/50", s);
		Assert.Contains ("shown: play startCamera soundON musicON tiltON\n", s);
	}

	[Fact]
	public void play_begins_the_run_and_the_waves_after_startWait () {
		start (false);
		// startWait is 2, so no hazard is out at 1.9 s and the first is out by 2.1 s.
		Assert.Contains ("shown: fpsCamera soundON", does ("play", "wait 1.9"));
		Assert.Equal (0, count ("asteroid", "asteroidbig", "ghost"));
		does ("wait 0.2");
		Assert.Equal (1, count ("asteroid", "asteroidbig", "ghost"));
	}

	[Fact]
	public void waves_rise_with_a_trail_each_and_every_fifth_is_harder () {
		start (false);
		// A short spawnWait hurries the waves and the large health keeps the ship alive through
		// them.
		gc.spawnWait = 0.02f;
		pc.health = 1e6f;
		// the five hazards are out by 2.1 s, then the next wave waits waveWait
		Assert.Contains ("wave=1", does ("play", "wait 4"));
		Assert.Contains ("wave=2", does ("wait 0.2"));
		Assert.Equal (15, gc.hazardCount);
		Assert.True (count ("enemySmall") > 0);
		Assert.Contains ("wave=5", does ("wait 8.3"));
		// Their starting values are staticChance 0.3 and bombOffset 20, from scene.build.
		Assert.Equal (0.4f, gc.staticChance, 3);
		Assert.Equal (19, gc.bombOffset);
	}

	[Fact]
	public void the_world_follows_the_ship_and_things_are_laid_ahead () {
		start (false);
		does ("play", "wait 6");
		float z = pc.transform.position.z;
		Assert.InRange (gc.spawnz - z, 21.4f, 22);
		Assert.InRange (gc.cube.position.z, z - 0.6f, z);
		Assert.Equal (gc.cube.position.z, gc.starfield.position.z);
		Assert.Contains (Runner.Objects, g => g.tag == "star" && g.transform.position.z > z + 15);
		Assert.Contains (Runner.Objects, g => g.tag.Contains ("Cookie") && g.transform.position.z > z + 10);
	}

	[Fact]
	public void tilt_steers_from_the_calibrated_pose_inside_the_boundary () {
		start ();
		// The pose held at play is the calibrated one, so holding it leaves the ship at x 0 and y
		// 0 while it flies ahead.
		does ("accel 0 0.5 -0.87", "play", "wait 1");
		Assert.Equal (0, pc.transform.position.x, 2);
		Assert.Equal (0, pc.transform.position.y, 2);
		Assert.True (pc.transform.position.z > 1.5f);
		does ("accel 0.5 0.5 -0.71", "wait 3");
		// The boundary's xMax of 2.5 stops the ship.
		Assert.InRange (pc.transform.position.x, 2.5f, 2.6f);
		Assert.True (banked ());
	}

	[Fact]
	public void tilt_off_shows_the_stick_and_steers_by_it () {
		start ();
		Assert.Contains ("tiltOFF joystick", does ("play", "tilt off", "accel 0.5 0 -0.87", "stick -1 0", "wait 1"));
		Assert.True (pc.transform.position.x < -0.5f);
		Assert.DoesNotContain ("joystick", does ("tilt on"));
	}

	[Fact]
	public void the_main_gun_fires_every_fireRate_for_energy () {
		start ();
		string s = does ("play", "fire down", "wait 0.9");
		// At fireRate 0.25 four shots fit in 0.9 s; at mainMana 2 each, energy falls 50 - 8 = 42.
		Assert.Equal (4, count ("shot"));
		Assert.Contains ("energy=42/50", s);
		Assert.All (Runner.Objects.Where (g => g.tag == "shot"), g => Assert.Equal (10, g.GetComponent<Rigidbody> ().velocity.z));
		does ("fire up", "wait 2.1");
		// Shots last 2 s, so 2.1 s after the last one none is left.
		Assert.Equal (0, count ("shot"));
	}

	[Fact]
	public void the_bazooka_fires_one_rocket_a_press () {
		start ();
		string s = does ("play", "bazooka down", "wait 1.5");
		Assert.Equal (1, count ("rocketshot"));
		Assert.Contains ("energy=41/50", s);
	}

	[Fact]
	public void the_upgrade_adds_a_second_shot_and_toggles () {
		start ();
		does ("play", "upgrade", "fire down", "wait 0.1");
		// With the upgrade each press makes a shot and a shotUpgrade, both tagged "shot".
		Assert.Equal (2, count ("shot"));
		// The wait lets the earlier shots expire first.
		does ("fire up", "upgrade", "wait 2.2", "fire down", "wait 0.1");
		Assert.Equal (1, count ("shot"));
	}

	[Fact]
	public void gears_change_speed_buttons_texts_and_fire_the_beam () {
		start ();
		Assert.Contains ("gear=2 mul=X 2", does ("gear up"));
		// Speed is 10 per gear.
		Assert.Equal (20, pc.speed);
		Assert.True (pc.gearDown.GetComponent<Button> ().interactable);
		Assert.Single (Runner.Objects, g => g.name == "beam(Clone)");
		Assert.Contains ("gear=1 mul=X 1", does ("gear down"));
		Assert.Equal (10, pc.speed);
	}

	[Fact]
	public void health_and_energy_regenerate_each_interval () {
		start ();
		does ("play");
		pc.health = 50;
		pc.energy = 5;
		// One regen tick of regenVal 2 falls in 1.5 s: 50 to 52 and 5 to 7.
		Assert.Contains ("health=52/100 energy=7/50", does ("wait 1.5"));
	}

	[Fact]
	public void shots_destroy_hazards_for_score_times_wave () {
		start ();
		does ("play");
		put (gc.hazard2 [0], 6);
		string s = does ("fire down", "wait 0.6");
		Assert.Equal (0, count ("asteroid"));
		// scoreVal 10 times wave 1.
		Assert.Contains ("score=Score:<b>10</b>", s);
		Assert.Contains ("health=100/100", s);
	}

	[Fact]
	public void collisions_cost_health_and_flash_the_damage_image () {
		start ();
		does ("play");
		put (gc.hazard2 [0], 2);
		// asteroidDamage 3 taken from 100.
		Assert.Contains ("health=97/100", does ("wait 0.3"));
		Assert.Equal (pc.flashColor, pc.damageImage.color);
		Assert.True (pc.GetComponent<Animation> ().IsPlaying ("ShipDamage"));
	}

	[Fact]
	public void touching_a_bomb_is_game_over () {
		start ();
		does ("play");
		put (gc.bomb, 0.5f);
		does ("wait 0.1");
		Assert.Equal (0, count ("bomb"));
		Assert.Equal (0, pc.speed);
		Assert.Contains ("shown: gameover", does ("wait 2"));
	}

	[Fact]
	public void each_star_adds_the_gear_number () {
		start ();
		does ("play", "gear up");
		put (gc.star, 1);
		// At gear 2 one star counts 2.
		Assert.Contains ("stars=2", does ("wait 0.3"));
	}

	[Fact]
	public void a_pickup_is_named_on_the_info_line_and_lasts_its_interval () {
		start ();
		does ("play");
		put (cookie ("powershotCookie"), 1);
		Assert.Contains ("info=powershotCookie", does ("wait 0.3", "fire down"));
		Assert.Equal (1, count ("powershot"));
		// powershotCookie lasts its interval of 8, after which a press makes a plain shot again.
		does ("fire up", "wait 8", "fire down");
		Assert.Equal (1, count ("shot"));
	}

	[Fact]
	public void an_asteroid_through_a_fire_fractal_burns_the_ship () {
		start ();
		does ("play");
		// With regen at 0 the 6 points lost stay visible.
		pc.regenVal = 0;
		element (gc.prefab1);
		// 3 for the asteroid, then three ticks of 1
		Assert.Contains ("health=94/100", does ("wait 3"));
		Assert.Equal (0, count ("particle_fire"));
	}

	[Fact]
	public void experience_past_the_threshold_levels_up () {
		start ();
		does ("play");
		gc.nextexp = 1;
		put (gc.hazard2 [0], 6);
		string s = does ("fire down", "wait 0.6");
		Assert.Contains ("level=Lvl 2", s);
		Assert.Contains ("levelup=Level Up!!", s);
		// healthmaxl 10 on top of 100.
		Assert.Equal (110, pc.healthSlider.maxValue);
		Assert.Equal (60, pc.energySlider.maxValue);
	}

	[Fact]
	public void a_destroyed_fractal_centre_comes_back_where_it_stood () {
		start ();
		does ("play");
		Vector3 at = put (gc.prefab1, 5).transform.position;
		does ("fire down", "wait 1.5", "fire up");
		Assert.Equal (0, count ("fractal"));
		does ("wait 11.5");
		Assert.Single (Runner.Objects, g => g.name == "fractal effect(Clone)");
		does ("wait 4");
		Assert.Equal (at, Runner.Objects.Single (g => g.tag == "fractal").transform.position);
	}

	[Fact]
	public void a_fractal_node_grows_its_branches_to_maxDepth () {
		start ();
		put (gc.prefab2, 60);
		does ("wait 2");
		fractal[] nodes = Runner.Objects.Select (g => g.GetComponent<fractal> ()).Where (f => f != null).ToArray ();
		// 1 + 4 + 16 = 21 nodes over depths 1 to 3.
		Assert.Equal (21, nodes.Length);
		Assert.Equal (16, nodes.Count (f => f.depth == 3));
		// a child's scale is childScale 0.5 ± 0.3 of its parent's, at every depth
		Assert.All (nodes.Where (f => f.depth > 1), f => Assert.InRange (f.transform.localScale.x, 0.2f, 0.8f));
	}

	[Fact]
	public void ghosts_home_on_the_ship_within_range_until_they_pass_it () {
		start ();
		// Ghost range is 10: the first starts inside it, the second outside, the third behind the
		// ship.
		GameObject near = put (gc.hazard2 [2], 8, 2), far = put (gc.hazard2 [2], 20), behind = put (gc.hazard2 [2], -2);
		does ("wait 2");
		Assert.True (near.transform.position.magnitude < 6);
		// out of range or behind, a ghost only drifts on its velocity from Start
		Assert.InRange (far.transform.position.z, 11.1f, 11.3f);
		Assert.InRange (behind.transform.position.z, -10.9f, -10.7f);
	}

	[Fact]
	public void objects_expire_or_leave_the_play_volume () {
		start ();
		put (gc.hazard2 [0], -38);
		put (gc.star, -38);
		put (gc.prefabedEffect, 50);
		does ("wait 1");
		Assert.Equal (0, count ("asteroid"));
		Assert.Equal (1, count ("star"));
		does ("wait 4.5");
		// The fractal effect's lifetime is 5, so it is gone by 5.5 s.
		Assert.DoesNotContain (Runner.Objects, g => g.name == "fractal effect(Clone)");
	}

	[Fact]
	public void pause_stops_game_time_and_resume_restores_it () {
		start ();
		string s = does ("play", "pause", "wait 1");
		// Game time stops at pause: the wait adds nothing to t.
		Assert.StartsWith ("t=0.04 ", s);
		Assert.Contains ("shown: fpsCamera pause soundON", s);
		Assert.Contains ("timescale=0", s);
		s = does ("accel 0.5 0 -0.87", "resume", "wait 1");
		Assert.Contains ("shown: fpsCamera soundON", s);
		Assert.Contains ("timescale=1", s);
		Assert.Equal (0, pc.transform.position.x, 2);
	}

	[Fact]
	public void settings_freeze_the_game_until_ok () {
		start ();
		string s = does ("play", "settings", "wait 1");
		Assert.Contains ("shown: fpsCamera settings soundON", s);
		Assert.Contains ("timescale=0", s);
		s = does ("ok");
		Assert.Contains ("shown: fpsCamera soundON", s);
		Assert.Contains ("timescale=1", s);
	}

	[Fact]
	public void sound_and_music_toggles () {
		start ();
		string s = does ("sound off", "music off");
		Assert.Contains ("soundOFF musicOFF", s);
		Assert.Contains ("audio=paused music=muted", s);
		s = does ("sound on", "music on");
		Assert.Contains ("soundON musicON", s);
		Assert.Contains ("audio=on music=on", s);
	}

	[Fact]
	public void the_view_sets_the_camera_which_keeps_level_while_the_ship_banks () {
		start ();
		string s = does ("play", "view 8", "accel 0.5 0 -0.87", "wait 1");
		Vector3 camera = pc.fpsCamera.position - pc.transform.position;
		Assert.Equal (0, camera.x, 2);
		Assert.Equal (0.88f, camera.y, 2);
		Assert.Equal (-0.97f, camera.z, 2);
		Assert.Contains ("pitch=18.86", s);
		Assert.True (banked ());
	}

	[Fact]
	public void game_over_lifts_the_camera_then_pauses_with_the_panel () {
		start ();
		does ("play");
		pc.health = 2;
		put (gc.hazard2 [0], 1);
		string s = does ("wait 0.2");
		// Health 2 is below asteroidDamage 3, so the hit ends the run.
		Assert.Equal (3.5f, gc.mainCamera.position.y);
		Assert.Contains ("shown: soundON", s);
		s = does ("wait 2");
		Assert.Contains ("shown: gameover soundON", s);
		Assert.Contains ("timescale=0", s);
	}

	[Fact]
	public void restart_reloads_the_level_and_runs_again () {
		start (false);
		// The wait runs past the first wave, so the restart has state to clear.
		Assert.Contains ("wave=2", does ("play", "gear up", "wait 7.5", "pause"));
		string s = does ("restart");
		Assert.Contains ("score=Score:<b>0</b> wave=1 stars=0 level=Lvl 1 health=100/100 energy=50/50 gear=1 mul=X 1", s);
		Assert.Contains ("shown: play startCamera", s);
		Assert.Contains ("timescale=1", s);
	}
}
