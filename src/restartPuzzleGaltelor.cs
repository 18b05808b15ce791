/*
 * Starts a new puzzle through the static galtelorController instance when OnClick is called.
 */
using UnityEngine;

public class restartPuzzleGaltelor : MonoBehaviour {

	void OnClick () {
		galtelorController.thisScript.newPuzzle();
	}
}
