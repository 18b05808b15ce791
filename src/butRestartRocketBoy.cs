/*
 * Click handler that reloads the rocket-boy scene through the controller singleton.
 */
using UnityEngine;

public class butRestartRocketBoy : MonoBehaviour {
	void OnClick(){
		rocketBoyController.thisScript.restartRocketBoy();
	}
}
