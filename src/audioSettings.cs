using UnityEngine;

/// <summary>
/// The game's sounds: the background music and one source for the effects. The isStart flags tell
/// that a sound has started, so that it is played once per state; stopAllSounds clears them. Kept
/// across the load of a mini-game scene.
/// </summary>
public class audioSettings : MonoBehaviour {
	public static audioSettings thisScript;
	public AudioSource backgroundSource;
	public AudioSource soundSource;
	public AudioClip backgroundSound;
	public AudioClip mgBackgroundSound;
	public AudioClip buttonsSound;
	public AudioClip cloudSound;
	public AudioClip tapSound;
	public AudioClip yahooSound;
	public AudioClip eatingSound;
	public AudioClip drinkSound;
	public AudioClip teleportSound;
	public AudioClip zevaetSound;							// Зевает.
	public AudioClip vzdihaetSound;							// Вздыхает.
	public AudioClip smehSound;								// Смех.
	public AudioClip hrapSound;								// Храп.
	public bool isStartZevat;
	public bool isStartVzdoh;
	public bool isStartSmeh;
	public bool isStartHrap;

	void Awake() {
		thisScript = this;
		DontDestroyOnLoad(gameObject);
	}

	void playSound(AudioClip clip) {
		soundSource.clip = clip;
		soundSource.Play();
	}

	public void playButtonsSound() {
		playSound(buttonsSound);
	}

	public void playBackgroundSound() {
		backgroundSource.clip = backgroundSound;
		backgroundSource.Play();
	}

	public void playMGBackgroundSound() {
		backgroundSource.clip = mgBackgroundSound;
		backgroundSource.Play();
	}

	public void playCloudSound() {
		playSound(cloudSound);
	}

	public void playTapSound() {
		playSound(tapSound);
	}

	public void playYahoo() {
		playSound(yahooSound);
	}

	public void playSoundEating() {
		playSound(eatingSound);
	}

	public void playSoundDrink() {
		playSound(drinkSound);
	}

	public void playTeleport() {
		playSound(teleportSound);
	}

	public void playZevaet() {
		isStartZevat = true;
		playSound(zevaetSound);
	}

	public void playVzdihaet() {
		isStartVzdoh = true;
		playSound(vzdihaetSound);
	}

	public void playSmehSound() {
		isStartSmeh = true;
		playSound(smehSound);
	}

	public void playHrapSound() {
		isStartHrap = true;
		playSound(hrapSound);
	}

	public void stopAllSounds() {
		soundSource.Stop();
		isStartZevat = false;
		isStartVzdoh = false;
		isStartSmeh = false;
		isStartHrap = false;
	}
}
