using UnityEngine;

/// <summary>
/// A door that slides by openOffset over time seconds when switched. A switch while it moves is
/// ignored; it reads open only once fully open, and stays open until fully closed.
/// </summary>
public class Doors : MonoBehaviour {
	public Vector3 openOffset;
	public float time = 1f;

	Vector3 closedPosition;
	float progress;
	bool opening;

	public bool isOpen {
		get { return opening ? progress >= 1f : progress > 0f; }
	}

	bool isMoving {
		get { return opening ? progress < 1f : progress > 0f; }
	}

	void Awake () {
		closedPosition = transform.localPosition;
	}

	public void Switch () {
		if (isMoving)
			return;
		opening = !opening;
	}

	void Update () {
		progress = Mathf.MoveTowards(progress, opening ? 1f : 0f, Time.deltaTime / time);
		transform.localPosition = closedPosition + openOffset * progress;
	}
}
