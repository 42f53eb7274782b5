using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static play;

/// <summary>The rules, branches and limits that the jobs rest on.</summary>
public class rules {

	[Fact]
	public void hazards_take_their_health_in_normal_and_power_shots () {
		start ();
		GameObject big = put (gc.hazard2 [1], 10);
		put (gc.hazard2 [1], 20);
		put (gc.prefab1, 30);
		put (gc.hazard2 [2], -10);
		put (pc.shot, 10);
		put (pc.shot, 10);
		put (pc.shot, 20).tag = "powershot";
		put (pc.shot, 20).tag = "powershot";
		put (pc.shot, 30).tag = "powershot";
		put (pc.shot, -10);
		does ("wait 0.1");
		// 1.4 a shot leaves 1.2 of 4; two power shots of 2 finish one; one power shot is four of a
		// fractal's; one shot ends a ghost
		Assert.Equal (new [] { big }, Runner.Objects.Where (g => g.tag == "asteroidbig"));
		Assert.Equal (0, count ("fractal", "ghost"));
		put (pc.shot, big.transform.position.z);
		Assert.Contains ("score=Score:<b>75</b>", does ("wait 0.1"));
		Assert.Equal (0, count ("asteroidbig"));
	}

	[Fact]
	public void a_shot_that_spends_the_last_energy_is_not_fired () {
		start ();
		does ("play");
		// With energy at 2 the shot is refused, so the energy stays untouched and no shot object
		// appears.
		pc.energy = 2;
		does ("fire down", "wait 0.5");
		Assert.Equal (2, pc.energy);
		Assert.Equal (0, count ("shot"));
	}

	[Fact]
	public void gears_stop_at_one_and_four_and_the_beam_fires_at_four () {
		start ();
		does ("gear down");
		Assert.Equal (1, pc.gear);
		Assert.False (pc.gearDown.GetComponent<Button> ().interactable);
		does ("gear up", "gear up", "gear up", "gear up");
		Assert.Equal (4, pc.gear);
		Assert.Equal (55, pc.speed);
		Assert.False (pc.gearUp.GetComponent<Button> ().interactable);
		Assert.Equal (4, Runner.Objects.Count (g => g.name == "beam(Clone)"));
	}

	[Fact]
	public void big_asteroids_hit_two_and_a_half_times_and_health_at_zero_survives () {
		start ();
		does ("play");
		put (gc.hazard2 [1], 1);
		// A big asteroid costs 7.5, two and a half times a hit of 3.
		Assert.Contains ("health=92.5/100", does ("wait 0.2"));
		// A hit of 3 takes health to exactly 0, which the player survives.
		pc.health = 3;
		put (gc.hazard2 [0], 1);
		does ("wait 0.2");
		Assert.Equal (0, pc.health);
		Assert.Equal (10, pc.speed);
	}

	[Fact]
	public void ghost_mode_skips_damage () {
		start ();
		does ("play");
		put (cookie ("ghostCookie"), 0.5f);
		does ("wait 0.1");
		put (gc.hazard2 [0], 2);
		put (gc.enemySmall, 2);
		Assert.Contains ("health=100/100", does ("wait 0.5"));
	}

	[Fact]
	public void ice_shifts_a_gear_down_and_each_shield_blocks_its_element () {
		start ();
		does ("play", "gear up");
		element (gc.prefab2);
		does ("wait 1.5");
		Assert.Equal (1, pc.gear);
		does ("gear up");
		put (cookie ("iceshieldCookie"), 0.5f);
		element (gc.prefab2);
		does ("wait 1.5");
		Assert.Equal (2, pc.gear);
		// Regeneration is switched off so the only change in health is the fire hit.
		pc.regenVal = 0;
		float health = pc.health;
		put (cookie ("fireshieldCookie"), 0.5f);
		element (gc.prefab1);
		does ("wait 2");
		// the hit, but no burn
		Assert.Equal (health - 3, pc.health);
	}

	[Fact]
	public void the_fire_rate_pickup_restores_the_rate_in_both_branches () {
		start ();
		does ("play");
		put (cookie ("firerateCookie"), 0.5f);
		does ("wait 0.2");
		Assert.Equal (0.15f, pc.fireRate, 3);
		does ("wait 8");
		Assert.Equal (0.25f, pc.fireRate, 3);
		// A rate already at 0.1 takes the other branch and is halved to 0.05, then comes back to
		// 0.1.
		pc.fireRate = 0.1f;
		put (cookie ("firerateCookie"), 0.5f);
		does ("wait 0.2");
		Assert.Equal (0.05f, pc.fireRate, 3);
		does ("wait 8");
		Assert.Equal (0.1f, pc.fireRate, 3);
	}

	[Fact]
	public void snipe_lengthens_shots_and_health_adds_its_value () {
		start ();
		does ("play");
		pc.health = 50;
		put (cookie ("healthCookie"), 0.5f);
		put (cookie ("snipeshotCookie"), 0.5f);
		does ("wait 0.2", "fire down");
		// The health pickup adds 20, so 50 becomes 70.
		Assert.Equal (70, pc.health);
		Assert.Equal (3, Runner.Objects.Single (g => g.tag == "shot").GetComponent<destroyByTime> ().lifetime);
	}

	[Fact]
	public void a_level_up_needs_experience_past_the_threshold_and_a_wave_at_least_the_level () {
		start ();
		gc.addScore (10);
		// Setting the threshold to exactly the current experience shows that merely reaching it is
		// not enough; the next score of 0 must leave the level at 1.
		gc.nextexp = gc.exp;
		gc.addScore (0);
		Assert.Equal (1, pc.level);
		gc.addScore (10);
		Assert.Equal (2, pc.level);
		// After a level up the next threshold sits 30 above the experience just reached.
		Assert.Equal (gc.exp + 30, gc.nextexp, 3);
		float exp = gc.exp;
		// At level 2 a further score adds no experience at all.
		gc.addScore (10);
		Assert.Equal (exp, gc.exp);
	}

	[Fact]
	public void pausing_twice_still_resumes_at_full_speed () {
		start ();
		Assert.Contains ("timescale=1", does ("play", "pause", "pause", "resume"));
	}
}
