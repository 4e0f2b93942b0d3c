// Stands in for NGUI's tweens (UITweener, TweenAlpha, TweenColor, TweenPosition, TweenRotation, TweenScale,
// TweenTransform): each moves its target from `from` to `to` over `duration` seconds, forward or in reverse.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;

	float mFactor; // 0 at `from`, 1 at `to`
	float mDirection = 1f;

	// Advances by the frame's unscaled time, as NGUI's tweens ignore Time.timeScale by default; at the end it
	// stops and disables itself.
	protected void Update() {
		mFactor += (duration > 0f ? 1f / duration : 1000f) * mDirection * RealTime.deltaTime;
		if (mFactor > 1f || mFactor < 0f) {
			mFactor = Mathf.Clamp01(mFactor);
			enabled = false;
		}
		OnUpdate(mFactor);
	}

	public void PlayForward() {
		Play(true);
	}

	public void PlayReverse() {
		Play(false);
	}

	public void Play(bool forward) {
		mDirection = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	// Back to the start of the current direction: `from` when playing forward, `to` in reverse.
	public void ResetToBeginning() {
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	bool mCached;
	UIWidget mWidget;
	CanvasGroup mGroup;

	// The alpha of the object's widget, or of its CanvasGroup when it has no widget.
	public float value {
		get {
			Cache();
			if (mWidget != null) return mWidget.alpha;
			return mGroup != null ? mGroup.alpha : 0f;
		}
		set {
			Cache();
			if (mWidget != null) mWidget.alpha = value;
			else if (mGroup != null) mGroup.alpha = value;
		}
	}

	void Cache() {
		if (mCached) return;
		mCached = true;
		mWidget = GetComponent<UIWidget>();
		if (mWidget == null) mGroup = GetComponent<CanvasGroup>();
	}

	protected override void OnUpdate(float factor) {
		value = Mathf.Lerp(from, to, factor);
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) {
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

// from and to are Euler angles, each angle eased on its own.
public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) {
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) {
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

// Moves between the world position and rotation and the local scale of two transforms; without `from`, the
// pose the object had when it first moved.
public class TweenTransform : UITweener {
	public Transform from;
	public Transform to;
	bool mHasStart;
	Vector3 mStartPos, mStartScale;
	Quaternion mStartRot;

	protected override void OnUpdate(float factor) {
		if (to == null) return;
		if (from == null && !mHasStart) {
			mHasStart = true;
			mStartPos = transform.position;
			mStartRot = transform.rotation;
			mStartScale = transform.localScale;
		}
		Vector3 pos = from != null ? from.position : mStartPos;
		Quaternion rot = from != null ? from.rotation : mStartRot;
		Vector3 scale = from != null ? from.localScale : mStartScale;
		transform.position = Vector3.Lerp(pos, to.position, factor);
		transform.rotation = Quaternion.Slerp(rot, to.rotation, factor);
		transform.localScale = Vector3.Lerp(scale, to.localScale, factor);
	}
}
