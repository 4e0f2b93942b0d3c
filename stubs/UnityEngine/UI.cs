// Stand-in for Unity's uGUI (UnityEngine.UI: Image, Text, Slider, InputField, ScrollRect, Scrollbar,
// AspectRatioFitter), its events (UnityEngine.Events) and event system types (UnityEngine.EventSystems:
// PointerEventData and the pointer handlers). Components holding what the game sets and reads; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour { }
	public class EventSystem : UIBehaviour { }

	public class BaseEventData {
		public BaseEventData(EventSystem eventSystem) { }
	}
	public class PointerEventData : BaseEventData {
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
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

	// Setting value clamps it and, when it changes, runs onValueChanged as the scene wires it.
	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> { }
		public float minValue, maxValue = 1f;
		[SerializeField] float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();
		public float value {
			get { return m_Value; }
			set {
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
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
