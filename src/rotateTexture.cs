using UnityEngine;

public class rotateTexture : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		// Clicks after a win or timeout leave the tiles unchanged.
		if (!galtelorController.thisScript.isEndGame) {
		
			UITexture tex = gameObject.transform.parent.GetComponentInChildren<UITexture>();
			// Each click turns the tile a quarter turn, so four clicks bring it back to its
			// starting angle.
			tex.gameObject.transform.localEulerAngles = new Vector3(0, 0, tex.transform.localEulerAngles.z-90.0f);
			galtelorController.thisScript.proveritPuzzl();
		}
	}
}
