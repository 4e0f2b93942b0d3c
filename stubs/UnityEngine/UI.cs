// Stand-in for Unity's uGUI (UnityEngine.UI: Image, Text, Slider, InputField, ScrollRect, Scrollbar,
// AspectRatioFitter) and event system types (UnityEngine.EventSystems: PointerEventData and the pointer
// handlers). Components holding what the game sets and reads; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour { }

	public class PointerEventData {
		public Vector2 position;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI {
	public class Graphic : UIBehaviour {
		public Color color = Color.white;
	}
	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic {
		public Sprite sprite;
		[SerializeField] float m_FillAmount = 1f;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Text : MaskableGraphic {
		public string text = "";
	}

	public class Selectable : UIBehaviour { }

	// Setting value clamps it to the slider's default range, 0 to 1.
	public class Slider : Selectable {
		[SerializeField] float m_Value;
		public float value {
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}
	}

	public class InputField : Selectable { }

	public class Scrollbar : Selectable {
		public float size;
	}

	public class ScrollRect : UIBehaviour {
		public Scrollbar horizontalScrollbar;
		public float horizontalNormalizedPosition;
	}

	public class AspectRatioFitter : UIBehaviour {
		public float aspectRatio = 1f;
	}
}
