using UnityEngine;

public class restartPuzzle : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Starts a new picture in place, without reloading the scene.
	/// </summary>
	void OnClick(){
		galtelorController.thisScript.newPuzzle();
	}
}
