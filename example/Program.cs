/*
 * Reads commands from standard input until it ends, turns each into the press, tilt, stick push,
 * view change or wait a player would make, runs engine frames for it and prints the status, even
 * after a rejected line. scene.start runs before the first status, so scene.gc and scene.pc are
 * set before anything reads them. A command is first matched whole against the button table;
 * failing that, its first word and the count of numbers after it choose a case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, runs its frames, turns each typed command into the touch or tilt a
/// player would make and prints what the screen shows.
/// </summary>
public static class game {

	/// <summary>
	/// restart runs a frame of its own, so together with the frame that command adds it passes
	/// through two frames where every other button gets one.
	/// </summary>
	static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action> {
		{ "play", () => scene.gc.startLevel () },
		{ "pause", () => scene.gc.pauseLevel () },
		{ "resume", () => scene.gc.playLevel () },
		{ "restart", () => { scene.gc.restartLevel (); Runner.Frame (); } },
		{ "settings", () => scene.gc.settingsInvoke () },
		{ "ok", () => scene.gc.settingsClose () },
		{ "sound on", () => scene.gc.soundtogON () },
		{ "sound off", () => scene.gc.soundtogOFF () },
		{ "music on", () => scene.gc.musictogON () },
		{ "music off", () => scene.gc.musictogOFF () },
		{ "tilt on", () => scene.pc.tilttogON () },
		{ "tilt off", () => scene.pc.tilttogOFF () },
		{ "gear up", () => scene.pc.gearUP () },
		{ "gear down", () => scene.pc.gearDOWN () },
		{ "upgrade", () => scene.pc.upgradeShot () },
		{ "calibrate", () => scene.pc.calliberateAccel () },
		{ "fire down", () => scene.fireButton.OnPointerDown (new PointerEventData ()) },
		{ "fire up", () => scene.fireButton.OnPointerUp (new PointerEventData ()) },
		{ "bazooka down", () => scene.bazookaButton.OnPointerDown (new PointerEventData ()) },
		{ "bazooka up", () => scene.bazookaButton.OnPointerUp (new PointerEventData ()) }
	};

	static void Main () {
		scene.start ();
		Console.WriteLine (status ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (!command (line)) {
				Console.WriteLine ("unknown or malformed command: " + line);
			}
			Console.WriteLine (status ());
		}
	}

	/// <summary>Does what the player would and runs the frames; false, with nothing changed, for a
	/// command that is unknown or malformed.</summary>
	public static bool command (string line) {
		// Empty entries are dropped, so "  gear   up " becomes gear and up and, joined again,
		// matches "gear up".
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (buttons.TryGetValue (string.Join (" ", words), out Action press)) {
			press ();
			Runner.Frame ();
			return true;
		}
		// Every word after the first must be a finite number in invariant form, 0.5 and not 0,5; a
		// bad one returns false before anything changes.
		float[] n = new float [Math.Max (words.Length - 1, 0)];
		for (int i = 0; i < n.Length; i++) {
			if (!float.TryParse (words [i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out n [i]) || !float.IsFinite (n [i])) {
				return false;
			}
		}
		// The key is the word plus the count, so "stick 0.5 -1" gives "stick2"; an empty line
		// gives null plus 0, which is "0" and falls to default.
		switch (words.FirstOrDefault () + n.Length) {
			case "wait1":
				if (n [0] < 0) {
					return false;
				}
				// Returns here, without the single frame that the other cases run below.
				Runner.Run (n [0]);
				return true;
			case "view1":
				scene.pc.perspectiveSlider.value = n [0];
				scene.pc.ChangePerspective ();
				break;
			case "accel3":
				Input.acceleration = new Vector3 (n [0], n [1], n [2]);
				break;
			case "stick2":
				// The axes keep these values through later commands and waits, like a stick held
				// in place, until the next stick command.
				CnInputManager.SetAxis ("Horizontal", n [0]);
				CnInputManager.SetAxis ("Vertical", n [1]);
				break;
			default:
				return false;
		}
		Runner.Frame ();
		return true;
	}

	/// <summary>The four lines of what the screen shows.</summary>
	public static string status () {
		GameController gc = scene.gc;
		PlayerController pc = scene.pc;
		CultureInfo c = CultureInfo.InvariantCulture;
		(string, GameObject)[] ui = {
			("play", gc.playBtn), ("startCamera", gc.cameraStart), ("fpsCamera", gc.fpsCamera), ("pause", gc.pauseMenu),
			("settings", gc.settingPanel), ("gameover", gc.gameOverObj), ("soundON", gc.soundON), ("soundOFF", gc.soundOFF),
			("musicON", gc.musicON), ("musicOFF", gc.musicOFF), ("tiltON", pc.tiltON), ("tiltOFF", pc.tiltOFF), ("joystick", pc.joy2way)
		};
		Quaternion q = pc.fpsCamera.rotation;
		SortedDictionary<string, int> tags = new SortedDictionary<string, int> (StringComparer.Ordinal);
		// Only tagged objects active in the hierarchy are counted; the ordinal sort keeps the
		// order of the counts fixed.
		foreach (GameObject g in Runner.Objects.Where (g => g.activeInHierarchy && g.tag != "Untagged")) {
			tags [g.tag] = tags.GetValueOrDefault (g.tag) + 1;
		}
		return string.Format (c, "t={0:0.00} score={1} wave={2} stars={3} level={4} health={5} energy={6} gear={7} mul={8} info={9} levelup={10}\n",
				Time.time, text ("scoreText"), text ("waveText"), text ("starText"), text ("levelText"), bar (pc.healthSlider),
				bar (pc.energySlider), pc.gearText.text, pc.StarMulgear.text, text ("info"), text ("levelUp"))
			+ "shown: " + string.Join (" ", ui.Where (u => u.Item2.activeSelf).Select (u => u.Item1)) + "\n"
			+ string.Format (c, "audio={0} music={1} timescale={2:0.##} ship={3} camera={4} pitch={5:0.00}\n",
				AudioListener.pause ? "paused" : "on", gc.GetComponent<AudioSource> ().mute ? "muted" : "on", Time.timeScale,
				pc.transform.position, pc.fpsCamera.position, Math.Asin (2 * (q.w * q.x - q.y * q.z)) * 180 / Math.PI)
			+ "scene: " + string.Join (" ", tags.Select (t => t.Key + "=" + t.Value));
	}

	static string text (string tag) {
		// FindWithTag skips inactive objects, so each HUD text's object must be active and must
		// hold a Text.
		return GameObject.FindWithTag (tag).GetComponent<Text> ().text;
	}

	static string bar (Slider s) {
		// The 0.## format drops trailing zeros: 42.5 of 100 prints as 42.5/100.
		return string.Format (CultureInfo.InvariantCulture, "{0:0.##}/{1:0.##}", s.value, s.maxValue);
	}
}
