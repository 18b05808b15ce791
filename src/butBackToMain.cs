using UnityEngine;

/// <summary>
/// The button leaves a mini-game: the main scene loads again with the mini-game menu reopened and
/// the main music back on.
/// </summary>
public class butBackToMain : MonoBehaviour {

	void OnClick () {
		playerProperties.myProp.isPlayingGame = false;
		Save.SaveBool(settings.keyFromMiniGame, true);
		audioSettings.thisScript.playBackgroundSound();
		Application.LoadLevel(0);
	}
}
