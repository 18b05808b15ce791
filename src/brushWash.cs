using UnityEngine;

/// <summary>
/// The brush's collider: each time it rubs onto a part of the pet, that part's dirt drops by
/// washPower, the pet washes and the foam shows.
/// </summary>
public class brushWash : MonoBehaviour {
	public float washPower = 10f;

	void OnTriggerEnter(Collider other) {
		int part = dirtPart(other.gameObject.name);
		if(part < 0) return;
		float[] dirt = playerProperties.myProp.dirtyArray;
		dirt[part] = Mathf.Max(0f, dirt[part] - washPower);
		upravleniePlayer.thisScr.myAnimator.SetBool("washing", true);
		GameObject foam = (GameObject)Instantiate(upravleniePlayer.thisScr.particleForWashing, transform.position, Quaternion.identity);
		Destroy(foam, 1f);
	}

	// The six dirt slots as DirtVisual maps them onto the skin: 0 head, 1 body, 2 and 3 the legs,
	// 4 and 5 the arms.
	int dirtPart(string colliderName) {
		switch(colliderName) {
		case "collider_head": return 0;
		case "collider_body": return 1;
		case "collider_hip_l": case "collider_shin_l": return 2;
		case "collider_hip_r": case "collider_shin_r": return 3;
		case "collider_hand_r": return 4;
		case "collider_hand_l": return 5;
		}
		return -1;
	}
}
