/*
 * Reloads the scene named PuzzleScene whenever OnClick is called on this object.
 */
using UnityEngine;

public class restartKamas : MonoBehaviour {

	void OnClick () {
		Application.LoadLevel("PuzzleScene");
	}
}
