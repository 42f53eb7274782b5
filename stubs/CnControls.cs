// Replacement for the on-screen-stick package, which no registry serves: the axes that the stick sets
// as it is pushed, read by name.
using System.Collections.Generic;

namespace CnControls {
	public static class CnInputManager {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string axisName) {
			return axes.TryGetValue (axisName, out float v) ? v : 0;
		}

		/// <summary>What the stick does when pushed: sets the value on that axis.</summary>
		public static void SetAxis (string axisName, float value) {
			axes [axisName] = value;
		}
	}
}
