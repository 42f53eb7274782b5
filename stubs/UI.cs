// Engine stand-in: the engine's UI and pointer-event types that the scripts use, as plain holders; the
// example presses the buttons by calling what they would call.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Slider : Component {
		float current;
		float max = 1;

		/// <summary>Kept between 0 and maxValue.</summary>
		public float value {
			get { return current; }
			set { current = Mathf.Clamp (value, 0, max); }
		}

		public float maxValue {
			get { return max; }
			set {
				max = value;
				this.value = current;
			}
		}
	}

	public class Image : Component {
		public Color color;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
	}

	public class EventTrigger : MonoBehaviour {
		public virtual void OnPointerDown (PointerEventData eventData) {
		}

		public virtual void OnPointerUp (PointerEventData eventData) {
		}
	}
}
