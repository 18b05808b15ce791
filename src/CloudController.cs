using UnityEngine;

/// <summary>
/// The pet's wish cloud: it stands over the head of the pet model that is active now and shows one
/// wish, 1 washing, 2 play, 3 food, 4 sleep; 0 hides it.
/// </summary>
public class CloudController : MonoBehaviour {
	public static CloudController thisScript;
	public GameObject[] desires;							// Облака желаний 1..4.
	public Vector3 offset;
	private static Transform enderHead;

	void Awake() {
		thisScript = this;
		ShowDesire(0);
	}

	public static void ShowDesire(int nomDesire) {
		for(int i=0; i<thisScript.desires.Length; i++) {
			thisScript.desires[i].SetActive(i == nomDesire-1);
		}
	}

	/// <summary>
	/// Only the active model's colliders are found, so after growing the cloud follows the new head.
	/// </summary>
	public static void FindEnderSHead() {
		enderHead = GameObject.Find("collider_head").transform;
	}

	void Update() {
		if(enderHead != null) {
			transform.position = enderHead.position + offset;
		}
	}
}
