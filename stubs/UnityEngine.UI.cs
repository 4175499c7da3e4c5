// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): plain
// components holding what the scripts set and read. A ScrollRect's normalized position is the
// content's offset over the room it has to scroll (content size less view size), 0 to 1.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
	}

	public class Mask : Behaviour {
	}

	public class ScrollRect : Behaviour {
		public RectTransform content;
		public bool horizontal = true;
		public bool vertical = true;

		public float horizontalNormalizedPosition {
			get { return Normalized(0); }
			set { SetNormalized(0, value); }
		}

		public float verticalNormalizedPosition {
			get { return Normalized(1); }
			set { SetNormalized(1, value); }
		}

		public Vector2 normalizedPosition {
			get { return new Vector2(Normalized(0), Normalized(1)); }
			set { SetNormalized(0, value.x); SetNormalized(1, value.y); }
		}

		float Room(int axis) {
			Vector2 view = GetComponent<RectTransform>().sizeDelta;
			return axis == 0 ? content.sizeDelta.x - view.x : content.sizeDelta.y - view.y;
		}

		float Normalized(int axis) {
			float room = Room(axis);
			Vector3 at = content.anchoredPosition;
			return room > 0f ? -at[axis] / room : 0f;
		}

		void SetNormalized(int axis, float value) {
			Vector3 at = content.anchoredPosition;
			at[axis] = -value * Room(axis);
			content.anchoredPosition = at;
		}
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
	}

	public interface IEventSystemHandler {
	}

	public interface IInitializePotentialDragHandler : IEventSystemHandler {
		void OnInitializePotentialDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler {
		void OnEndDrag(PointerEventData eventData);
	}
}
