using UnityEngine;

public class coinIntersect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other) {
	
	// Only objects named exactly CoinPrefab count. Each is destroyed, so it boosts once.
	if (other.gameObject.name == "CoinPrefab") {
		Destroy(other.gameObject);
		rocketBoyController.thisScript.coinIntersect();
		}
		
	}
}
