using UnityEngine;

/// <summary>
/// The tutorial's finger: while moving is set it bobs above the place it was put, pointing down at
/// the unlocked button.
/// </summary>
public class FingerMover : MonoBehaviour {
	public float amplitude = 0.2f;
	public float speed = 0.5f;
	private bool isMoving;
	private Vector3 basePosition;

	public bool moving {
		get { return isMoving; }
		set {
			// The place the finger was put is where it bobs from.
			basePosition = transform.position;
			isMoving = value;
		}
	}

	void Update() {
		if(isMoving) {
			transform.position = basePosition + Vector3.up * Mathf.PingPong(Time.time * speed, amplitude);
		}
	}
}
