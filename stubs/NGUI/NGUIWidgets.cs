// Stands in for NGUI's widgets and controls (UIWidget with its anchors, UILabel, UIBasicSprite, UITexture,
// UISprite, UIRoot, UIButton, UIProgressBar, UISlider): plain components holding what the game sets and
// reads; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	// An edge's offset in pixels from where the layout puts it.
	[System.Serializable]
	public class AnchorPoint {
		public int absolute;
	}

	public Color color = Color.white;
	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	[SerializeField] float mAnchorShift;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	public void ResetAndUpdateAnchors() {
		UpdateAnchors();
	}

	// Moving both vertical edges moves the widget's centre by half their sum.
	void UpdateAnchors() {
		float shift = (bottomAnchor.absolute + topAnchor.absolute) * 0.5f;
		if (shift == mAnchorShift) return;
		transform.localPosition += new Vector3(0f, shift - mAnchorShift, 0f);
		mAnchorShift = shift;
	}

	protected void Update() {
		UpdateAnchors();
	}
}

public class UILabel : UIWidget {
	public string text = "";
	public Color effectColor = Color.black;
}

public class UIBasicSprite : UIWidget {
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIBasicSprite {
	public Texture mainTexture;
}

public class UISprite : UIBasicSprite {
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;
}

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	Color mDefaultColor;
	bool mColorRead;

	// The colour of the button's widget in its normal state.
	public Color defaultColor {
		get { ReadColor(); return mDefaultColor; }
		set {
			ReadColor();
			mDefaultColor = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}

	void ReadColor() {
		if (mColorRead) return;
		mColorRead = true;
		UIWidget w = GetComponent<UIWidget>();
		mDefaultColor = w != null ? w.color : Color.white;
	}

	// Sent when the button is clicked.
	public void OnClick() {
		if (enabled) EventDelegate.Execute(onClick);
	}
}

public class UIProgressBar : MonoBehaviour {
	static UIProgressBar current;
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	// Clamped to 0..1; a change shows on the foreground and, while the bar is active, runs onChange
	// (not again from inside a handler).
	public float value {
		get { return mValue; }
		set {
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			ForceUpdate();
			if (current == null && isActiveAndEnabled) {
				current = this;
				try { EventDelegate.Execute(onChange); } finally { current = null; }
			}
		}
	}

	public void ForceUpdate() {
		UIBasicSprite s = foregroundWidget as UIBasicSprite;
		if (s != null) s.fillAmount = mValue;
	}
}

public class UISlider : UIProgressBar {
}
