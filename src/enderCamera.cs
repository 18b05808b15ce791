using UnityEngine;

/// <summary>
/// The main camera: it starts over the pet's room and moves one room (4.2 units, as the pet moves)
/// left or right.
/// </summary>
public class enderCamera : MonoBehaviour {
	public static enderCamera thisScript;
	public float timeMoveCamera;

	void Awake() {
		thisScript = this;
	}

	void Start() {
		transform.position = new Vector3(upravleniePlayer.thisScr.transform.position.x, transform.position.y, transform.position.z);
	}

	public void moveCameraLeft() {
		iTween.MoveBy(gameObject, iTween.Hash("x", -4.2f, "time", timeMoveCamera, "easeType", "easeInOutSine"));
	}

	public void moveCameraRight() {
		iTween.MoveBy(gameObject, iTween.Hash("x", 4.2f, "time", timeMoveCamera, "easeType", "easeInOutSine"));
	}
}
