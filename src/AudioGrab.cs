using UnityEngine;

/// <summary>
/// The pet repeats what the player says: while speechActive is set the microphone records (at most
/// maxRecordTime seconds) and the pet listens; when it is cleared the recording is played back
/// higher and the pet speaks until the playback ends.
/// </summary>
public class AudioGrab : MonoBehaviour {
	public static AudioGrab thisScr;
	public AudioSource voiceSource;
	public int maxRecordTime = 20;
	public int frequency = 44100;
	public float voicePitch = 1.5f;
	public float cliPlayTime;								// Время проигрывания записи.
	private float recordLength;
	private bool isPlayBack;
	private bool isSpeechActive;

	public bool speechActive {
		get { return isSpeechActive; }
		set {
			if(value == isSpeechActive) return;
			isSpeechActive = value;
			if(value) {
				startRecord();
			} else {
				stopRecord();
			}
		}
	}

	void Awake() {
		thisScr = this;
	}

	void startRecord() {
		isPlayBack = false;
		voiceSource.Stop();
		voiceSource.clip = Microphone.Start(null, false, maxRecordTime, frequency);
		playerProperties.myProp.isRecord = true;
		playerProperties.myProp.isSpeach = true;
		upravleniePlayer.thisScr.setAnimListen();
	}

	void stopRecord() {
		recordLength = (float)Microphone.GetPosition(null) / frequency;
		Microphone.End(null);
		playerProperties.myProp.isRecord = false;
		voiceSource.pitch = voicePitch;
		voiceSource.Play();
		cliPlayTime = 0f;
		isPlayBack = true;
		upravleniePlayer.thisScr.setAnimSpeaking();
	}

	void Update() {
		if(isPlayBack) {
			cliPlayTime += Time.deltaTime;
			// The higher voice plays the recording faster.
			if(cliPlayTime >= recordLength / voicePitch) {
				isPlayBack = false;
				voiceSource.Stop();
				upravleniePlayer.thisScr.needStopSpeeking = true;
				playerProperties.myProp.isSpeach = false;
				audioSettings.thisScript.backgroundSource.Play();
			}
		}
	}
}
