// Stand-in for the Unity Standard Assets the game names: CrossPlatformInput, Ball, AICharacterControl
// (with NavMeshAgent and ThirdPersonCharacter), UnityStandardAssets.ImageEffects.BlurOptimized.
using UnityEngine;
using UnityEngine.AI;

// Input from any platform; here the host's Input.
public static class CrossPlatformInput {
	public static float GetAxis(string name) { return Input.GetAxis(name); }

	public static bool GetButton(string name) { return Input.GetButton(name); }
}

// A rolling ball pushed by its Rigidbody.
[RequireComponent(typeof(Rigidbody))]
public class Ball : MonoBehaviour {
	[SerializeField] float movePower = 5;
	[SerializeField] float jumpPower = 2;
	Rigidbody body;

	void Awake() { body = GetComponent<Rigidbody>(); }

	public void Move(Vector3 moveDirection, bool jump) {
		body.AddForce(moveDirection * movePower);
		RaycastHit hit;
		if (jump && Physics.Raycast(new Ray(transform.position, Vector3.down), out hit, 1f))
			body.AddForce(Vector3.up * jumpPower, ForceMode.Impulse);
	}
}

// The character the AI drives; only switched on and off by the game.
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Animator))]
public class ThirdPersonCharacter : MonoBehaviour {
}

// Walks its object straight toward the target at the agent's speed (no navmesh here).
[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(ThirdPersonCharacter))]
public class AICharacterControl : MonoBehaviour {
	public Transform target;

	public NavMeshAgent agent { get; private set; }
	public ThirdPersonCharacter character { get; private set; }

	void Awake() {
		agent = GetComponentInChildren<NavMeshAgent>();
		character = GetComponent<ThirdPersonCharacter>();
	}

	void Update() {
		if (target != null && agent.enabled)
			transform.position = Vector3.MoveTowards(transform.position, target.position, agent.speed * Time.deltaTime);
	}

	public void SetTarget(Transform target) { this.target = target; }
}

namespace UnityEngine.AI {
	// Only the agent's switch and speed; no path finding.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
	}
}

namespace UnityStandardAssets.ImageEffects {
	// A blur drawn over the camera; nothing is drawn here, the game only switches it.
	public class BlurOptimized : MonoBehaviour {
	}
}
