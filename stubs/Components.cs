// Engine stand-in: the engine's components and services that the scripts use, as plain holders: no
// rendering, sound or forces. Bodies move and colliders meet in Runner.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		internal static double now;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;

		public static float time { get { return (float)now; } }

		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>The phone's tilt; lying flat it reads (0, 0, -1).</summary>
	public static class Input {
		public static Vector3 acceleration = new Vector3 (0, 0, -1);
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>At the end of the frame the scene is cleared and the level built again.</summary>
		public static void LoadLevel (int index) {
			Runner.load = index;
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioSource : Component {
		public bool mute;
	}

	public class Animation : Component {
		string last;

		public bool Play (string animation) {
			last = animation;
			return true;
		}

		public bool IsPlaying (string animation) {
			return last == animation;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation {
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}
	}

	/// <summary>A box of size around its object, scaled with it.</summary>
	public class Collider : Component {
		public Vector3 size = Vector3.one;
	}

	public class Mesh : Object {
	}

	public class Material : Object {
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class MeshRenderer : Component {
		Material[] shared = new Material [1];

		public Material material {
			get { return shared [0]; }
			set { shared [0] = value; }
		}

		// Handed out and taken in as copies, as the engine does.
		public Material[] materials {
			get { return (Material[])shared.Clone (); }
			set { shared = (Material[])value.Clone (); }
		}
	}

	public class AnimationCurve {
		internal readonly List<KeyValuePair<float, float>> keys = new List<KeyValuePair<float, float>> ();

		public void AddKey (float time, float value) {
			keys.Add (new KeyValuePair<float, float> (time, value));
		}
	}

	public class ParticleSystem : Component {
		internal MinMaxCurve size, z;

		public SizeOverLifetimeModule sizeOverLifetime { get { return new SizeOverLifetimeModule (this); } }

		public struct MinMaxCurve {
			public float curveMultiplier;
			public AnimationCurve curve;

			public MinMaxCurve (float multiplier, AnimationCurve curve) {
				curveMultiplier = multiplier;
				this.curve = curve;
			}
		}

		/// <summary>A view on the particle system: what is set here reaches it.</summary>
		public struct SizeOverLifetimeModule {
			readonly ParticleSystem system;

			internal SizeOverLifetimeModule (ParticleSystem system) {
				this.system = system;
			}

			public MinMaxCurve size {
				get { return system.size; }
				set { system.size = value; }
			}

			public MinMaxCurve z {
				get { return system.z; }
				set { system.z = value; }
			}
		}
	}
}
