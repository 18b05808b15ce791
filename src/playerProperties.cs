using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;

public class playerProperties : MonoBehaviour {
	
	public static playerProperties myProp;
	private bool isPorogRadosti;
	private bool isPorogSitosti;
	private bool isPorogTonusa;
	
	public int 				kolMonet;
	public int 				myLevel;
	public int 				maxLevel;
	public int 				myOpit;									//Опыт н текущем уровне.
	public float 			tonus;									// Тонус. 
	public float 			radost;									// Радость.
	public float 			sitost;									// Сытость.
	public float[] 			dirtyArray;								// Грязь.
	public string			skinName;
	public bool				isRecord;								// Флаг рекорда.
	public bool				isPlay;
	public int[]			tonusPtInLevArr;						// Необходимое кол-во тонуса на каждом уровне (т.к. тонус растёт с ростом уровня).
	public int[]			sitostPtInLevArr;						// Необходимое кол-во сытости на каждом уровне (т.к. сытость растёт с ростом уровня).
	public int[]			radostPtInLevArr;						// Необходимое кол-во радости на каждом уровне (т.к. радость растёт с ростом уровня).
	public int[]			opitPtInLevArray;						//Необходимое кол-во опыта для перехода на следующий уровень.
	public float[]			uvTonusPtMin;							// Кол-во тонуса которое восстанавливается во время сна. [уровень][за 1 минуту поспав]
	public float 			umTonusProcMin;							// Уменьшение тонуса/мин
	public float			umTonusProcMinGame;						// Уменьшение тонуса во время игр/мин;
	public float 			umSitostProcMin;						// Уменьшение сытости/мин(при бездействии).
	public float 			umSitostProcMinGame;					// Уменьшение сытости/мин во время игры.
	public float 			umRadostProcMin;						// Уменьшение радости/мин;
	public float			umRadostProcMinSleep;
	public int	 			uvRadostPtMin;							// Увеличение радости/мин во время игры.
	public float 			uvDirtyProc;							// Увеличение уровня грязи в %.
	public float 			uvDirtyTime;							// Время через которое происходит изменение уровня грязи (часы).
	public float			uvDirtyTimeFood;						// Время через которое увеличивается грязь после приёма пищи
	public float			porogTonusa;
	public float 			porogRadosti;
	public float	 		porogSitosti;
	public int[]			coinsPorogTonusa;						// Кол-во Ендокоинов за достижения тонуса.
	public int[]			coinsPorogSitosti;						// Кол-во Ендокоинов за достижения сытости.
	public int[]			coinsPorogRadosti;						// Кол-во Ендокоинов за достижения радости.
	public int[]			opitPorogTonusa;
	public int[]			opitPorogSitosti;
	public int[]			opitPorogRadosti;
	public float 			porogTonusaProcForMG;					// Порог тонуса, выше которого нельзя заходить в 4 мини игры(Memory, Puzzle, Kamasutra).
	public float			porogSitostiProcForMG_Slip;				// Порог сытости, выше которого нельзя спать и играть в MG.
	public float			porogRadostiProcForAnim;				// Порог радости, при пересечении которого Эндер танцует.
	public string[]			textNotifications;
	public string[]			textNotifButts;
	public bool 			isPlayingGame;
	public bool				isSleeping;
	public bool				isFoodClick;
	public bool				isDrinkClick;
	public bool				isPlayingBall;
	public bool				isSpeach;
	public bool				isMagazin;
	public bool				isWardrobe;
	public bool				isMiniGames;
	public bool				isWash;
	public double			timeBezdeistv;
	public double			timeDirty;
	[HideInInspector]
	public bool				toSkinMaker;
	public TrainerScript	tranScript;
	private readonly IList<int> 		_notificationIds = new List<int>();
	private bool			isPause;								// Set by a pause; the resume sent at launch finds it clear.
	private string 			notifSound = "notif.wav";
		#region Sobitiya
	private void fluryStart() {
	}
	#endregion
	void Awake() {
		foreach(string id in Load.LoadString(settings.keyNotificationIds).Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries))
			_notificationIds.Add(int.Parse(id));
		stopNotifications();
		dirtyArray = new float[6];
		DontDestroyOnLoad(this.gameObject);
		myProp = this;
		tranScript = GameObject.Find("TrainingPanel").GetComponent<TrainerScript>();
		if(!Load.LoadBool(settings.bilZapuskKey)) {
			Save.SaveBool(settings.bilZapuskKey, true);
			myLevel		= 1;
			myOpit		= 0;
			tonus 		= 20f;
			radost 		= 20f;
			sitost 		= 20f;
			isPorogRadosti = false;
			isPorogSitosti = false;
			isPorogTonusa = false;
			kolMonet 	= 100;
			for (int i = 0; i < 6; i++) {
				dirtyArray[i] = 30f;
			}
			skinName	= "enderman_01";
			Save.SaveString(settings.skinName, skinName);
			Save.SaveFloat(settings.keyRadost, radost);
			Save.SaveFloat(settings.keyTonus, tonus); 
			Save.SaveFloat(settings.keySitost, sitost);
			Save.SaveInt(settings.keyKolCoins, kolMonet);
			Save.SaveInt(settings.keyMyLevel, myLevel);
			Save.SaveInt(settings.keyMyOpit, myOpit);
			Save.SaveFloatArray(settings.keyDirty, dirtyArray);
			Save.SaveBool(settings.keyIsPorogTonusa, isPorogTonusa);
			Save.SaveBool(settings.keyIsPorogSitosti, isPorogSitosti);
			Save.SaveBool(settings.keyIsPorogRadosti, isPorogRadosti);
			settings.loadPrefsFromKeychain();
			//записываем первые рекорды в MemoryGame и Ghaus and Ghosts
			Save.SaveInt(settings.keyMaxScoreMemoryGame, 0);
			Save.SaveInt(settings.keyMaxHight, 0);
			Save.SaveFloat(settings.keyMinTimePuzzle, 60f);
			Save.SaveInt(settings.keyMaxScorePuzzle, 0);
			Save.SaveInt(settings.curentRoom, 1);
			tranScript.InitTrainig();
		} else {
			fluryStart();
			skinName 		= Load.LoadString(settings.skinName);
			settings.loadPrefsFromKeychain();
			kolMonet 		= Load.LoadInt(settings.keyKolCoins);
			isSleeping		= Load.LoadBool(settings.keyIsSleeping);
			tonus 			= Load.LoadFloat(settings.keyTonus);
			radost 			= Load.LoadFloat(settings.keyRadost);
			sitost 			= Load.LoadFloat(settings.keySitost);
			myLevel 		= Load.LoadInt(settings.keyMyLevel);
			myOpit 			= Load.LoadInt(settings.keyMyOpit);
			dirtyArray		= Load.LoadFloatArray(settings.keyDirty);
			isPorogTonusa	= Load.LoadBool(settings.keyIsPorogTonusa);
			isPorogRadosti	= Load.LoadBool(settings.keyIsPorogRadosti);
			isPorogSitosti	= Load.LoadBool(settings.keyIsPorogSitosti);
			string qDT 		= Load.LoadString(settings.keyQuitDateTime);
			TimeSpan timeOffline = System.DateTime.Now - System.DateTime.Parse(qDT, CultureInfo.InvariantCulture);
			pereschetSvoistv(timeOffline.TotalMinutes);
			//свет - если спит, то темно
			if(isSleeping)
				GameObject.Find("Directional light").GetComponent<Light>().color = Color.black;
			else
				GameObject.Find("Directional light").GetComponent<Light>().color = Color.white;
		}
	}

	void Start () {
	}
	
	void FixedUpdate () {
	}
	
	void Update() {
		if(!isWash) {
			// Frame time, which is 0 while the level-up message pauses the game.
			timeDirty += Time.deltaTime;
			if(timeDirty >= uvDirtyTime * 60f) {
				// Whole periods elapsed; after a long absence one step can add several increments.
				// Example: uvDirtyTime 2 gives a 120 s period, so timeDirty 250 adds uvDirtyProc
				// twice and leaves 10.
				int multipl = (int)timeDirty / (int)(uvDirtyTime * 60f);
				timeDirty = timeDirty % (uvDirtyTime * 60f);	
				for(int i=0; i<6; i++) {
					dirtyArray[i] += uvDirtyProc * multipl;
					if(dirtyArray[i] > 100f) dirtyArray[i] = 100;
				}
			}		
		}
		
		if(	!isPlayingGame 
			&& !isSleeping 
			&& !isPlayingBall 
			&& !isSpeach 
			&& !isMagazin 
			&& !isMiniGames 
			&& !isWardrobe 
			&& !isWash
			&& !TrainerScript.thisScr.training) {
			timeBezdeistv += Time.deltaTime;
		}
		
		#region proverka radost
		if(radost < 0f) {
			radost = 0f;
		} else if(radost >= radostPtInLevArr[myLevel-1]) {
			radost = radostPtInLevArr[myLevel-1];
			// The reward is paid only when the stat reaches the cap after having first dropped
			// below porogRadosti, so staying at the cap pays once.
			if(isPorogRadosti) {
				isPorogRadosti = false;
				kolMonet += coinsPorogRadosti[myLevel-1];
				Save.SaveInt(settings.keyKolCoins, myProp.kolMonet);
				settings.updateKeychainCoins();
				// Experience stops accruing at level 15, matching the level-up check below.
				if(myLevel < 15)
				myOpit += opitPorogRadosti[myLevel-1];
			}
		}
		if(radost < porogRadosti) {
			if(!isPorogRadosti)
				isPorogRadosti = true;
		}
		if(isPlayingGame || isPlayingBall) {
			if(radost < radostPtInLevArr[myLevel-1])
			radost += uvRadostPtMin * Time.deltaTime / 60f;
		} else {
			if(radost > 0f)
			radost -= (isSleeping? umRadostProcMinSleep : umRadostProcMin) * radostPtInLevArr[myLevel-1] / 100f * Time.deltaTime / 60f;
		}
		#endregion
		#region proverka tonus
		if(tonus < 0f) {
			tonus = 0f;
		} else if(tonus >= tonusPtInLevArr[myLevel-1]) {
			tonus = tonusPtInLevArr[myLevel-1];
			if(isPorogTonusa) {
				isPorogTonusa = false;
				kolMonet += coinsPorogTonusa[myLevel-1];
				Save.SaveInt(settings.keyKolCoins, myProp.kolMonet);
				settings.updateKeychainCoins();
				if(myLevel < 15)
				myOpit += opitPorogTonusa[myLevel-1];
			}
		}
		if(tonus < porogTonusa) {
			if(!isPorogTonusa)
				isPorogTonusa = true;
		}
		if(isSleeping) {
			if(tonus < tonusPtInLevArr[myLevel-1])
			tonus += uvTonusPtMin[myLevel-1] * Time.deltaTime / 60f;
		} else {
			if(tonus > 0f)
			tonus -= (isPlayingGame||isPlayingBall ? umTonusProcMinGame : umTonusProcMin) * tonusPtInLevArr[myLevel-1] / 100f * Time.deltaTime / 60f;
		} 
		#endregion
		#region proverka sitost
		if(sitost < 0f) {
			sitost = 0f;
		} else if(sitost >= sitostPtInLevArr[myLevel-1]) {
			sitost = sitostPtInLevArr[myLevel-1];
			if(isPorogSitosti) {
				isPorogSitosti = false;
				kolMonet += coinsPorogSitosti[myLevel-1];
				Save.SaveInt(settings.keyKolCoins, myProp.kolMonet);
				settings.updateKeychainCoins();
				if(myLevel < 15)
				myOpit += opitPorogSitosti[myLevel-1];
			}
		}		
		if(sitost < porogSitosti) {
			if(!isPorogSitosti)
				isPorogSitosti = true;
		}
		// Fullness decays in every state, sleep included, and has no gain path here.
		if(sitost > 0f)
			sitost -= (isPlayingGame||isPlayingBall ? umSitostProcMinGame : umSitostProcMin) * sitostPtInLevArr[myLevel-1] / 100f * Time.deltaTime / 60f;
		#endregion
		
		//Check opyta.
		if(myLevel < 15)
		if(myOpit >= opitPtInLevArray[myLevel-1]) {
			newLevel();
		}
	}
	
	/// <summary>
	/// Pauses the game by setting timeScale to zero; leftover experience carries into the next
	/// level.
	/// </summary>
	void newLevel() {
		Time.timeScale = 0f;
		myOpit -= opitPtInLevArray[myLevel-1];
		myLevel += 1;
		Save.SaveInt(settings.keyMyLevel, myLevel);
		GUIcontroller.thisScript.ShowLevelUpMsg(myLevel);
		GUIcontroller.thisScript.GetComponent<WardrobeController>().UpdateSkinsStatus();
		// Levels 5 and 10 trigger the growth step.
		if(myLevel == 5 || myLevel == 10) {
			upravleniePlayer.thisScr.vzroslenie();
		}
		CloudController.FindEnderSHead();
	}
	
	#region savePlayerProps
	
	/// <summary>
	/// Coins are mirrored to the encrypted store right after saving, so the two stay in step.
	/// </summary>
	public void savePlayerProps() {
		Save.SaveString(settings.skinName, skinName);
		Save.SaveInt(settings.keyMyLevel, myLevel);
		Save.SaveInt(settings.keyMyOpit, myOpit);
		Save.SaveFloat(settings.keyRadost, radost);
		Save.SaveFloat(settings.keyTonus, tonus);
		Save.SaveBool(settings.keyIsSleeping, isSleeping);
		Save.SaveFloat(settings.keySitost, sitost);
		Save.SaveInt(settings.keyKolCoins, kolMonet);
		settings.updateKeychainCoins();
		Save.SaveFloatArray(settings.keyDirty, dirtyArray);
		Save.SaveBool(settings.keyIsPorogRadosti, isPorogRadosti);
		Save.SaveBool(settings.keyIsPorogSitosti, isPorogSitosti);
		Save.SaveBool(settings.keyIsPorogTonusa, isPorogTonusa);
	}
	#endregion
	
	
	void OnApplicationQuit() {
	}
	
	void OnApplicationFocus(bool focusStatus) {
	}
	
	/// <summary>
	/// On pause the quit time is stored before stats are saved and reminders scheduled; on the
	/// resume after it that stored time drives the offline recalculation, which Awake has done at
	/// launch.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus) {
			isPause = true;
			// Written and read back in the invariant culture, so a change of the device's language
			// or region between sessions reads the same time.
			Save.SaveString(settings.keyQuitDateTime, System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
			savePlayerProps();
			GUIcontroller.thisScript.SaveBeforeChengeScene();
			makeNotifications();
		} else if(isPause) {
			isPause = false;
			string qDT 		= Load.LoadString(settings.keyQuitDateTime);
			TimeSpan timeOffline = System.DateTime.Now - System.DateTime.Parse(qDT, CultureInfo.InvariantCulture);
			pereschetSvoistv(timeOffline.TotalMinutes);
			stopNotifications();
		}
	}
	
	//вкл/выкл нотификаций при уходе/возвращении в игру.
	void makeNotifications() {
		// One day is the default and upper limit, so a stat with no change never wins the minimum.
		int minTime = 86400;
		float timeToTonus = 86400f;
		float timeToTonusAwake = 86400f;
		if(isSleeping) {
			timeToTonus = (tonusPtInLevArr[myLevel-1] - tonus) / uvTonusPtMin[myLevel-1] * 60f;
		} else {
			// Minutes until empty, turned into seconds. Example: half energy at 5% per minute
			// takes 50 / 5 = 10 min, which is 600 s.
			timeToTonusAwake = tonus / tonusPtInLevArr[myLevel-1] * 100f / umTonusProcMin * 60f;
		}
		float timeToRadost = 86400f;
		if(!isSleeping) {
			timeToRadost = radost / radostPtInLevArr[myLevel-1] * 100f / umRadostProcMin * 60f;
		} else {
			timeToRadost = radost / radostPtInLevArr[myLevel-1] * 100f / umRadostProcMinSleep * 60f;
		}
		float timeToSitost = sitost / sitostPtInLevArr[myLevel-1] * 100f / umSitostProcMin * 60f;
		float timeToDirty = 86400f;
		float minDirt = 100f;
		for(int i=0; i<6; i++) {
			if(dirtyArray[i] < minDirt)
				minDirt = dirtyArray[i];
		}
		if(minDirt < 100f) {
			// Time until the cleanest part reaches 100: missing percent divided by percent per
			// period gives periods, times hours per period, times 60.
			timeToDirty = (100f - minDirt) / uvDirtyProc* uvDirtyTime * 60f;
		}
		int typeMinTime = 0;
		// Index order must match textNotifications: slots 3 to 7 hold the stat reminders, 0 to 2
		// hold the 1, 3 and 7 day reminders.
		int[] masHR = new int[]{(int)timeToTonus, (int)timeToTonusAwake, (int)timeToRadost, (int)timeToSitost, (int)timeToDirty};
		for(int i=0; i<5; i++) {
			if(masHR[i] < minTime) {
				minTime = masHR[i];
				typeMinTime = i;
			}
		}
		
		int id = EtceteraAndroid.scheduleNotification(proveritTimeNotif(minTime), "Ender ", textNotifications[typeMinTime + 3], string.Empty, string.Empty);
		_notificationIds.Add(id);

		id = EtceteraAndroid.scheduleNotification(proveritTimeNotif(86400d), "Ender ", textNotifications[0], string.Empty, string.Empty);
		_notificationIds.Add(id);
		id = EtceteraAndroid.scheduleNotification(proveritTimeNotif(86400d*3d), "Ender ", textNotifications[1], string.Empty, string.Empty);
		_notificationIds.Add(id);
		id = EtceteraAndroid.scheduleNotification(proveritTimeNotif(86400d*7d), "Ender ", textNotifications[2], string.Empty, string.Empty);
		_notificationIds.Add(id);
		Save.SaveString(settings.keyNotificationIds, string.Join(";", _notificationIds));
	}
	/// <summary>
	/// Returns seconds from now, at least one hour, moved out of the 22:00 to 10:00 window to 10:00
	/// on the same or next day.
	/// </summary>
	int proveritTimeNotif(double addSeconds) {
		if(addSeconds < 3600d) {
			addSeconds = 3600d; //1hour
		}
		DateTime startDT = DateTime.Now; //время 100%
		DateTime notifDT = startDT.AddSeconds(addSeconds); //время 100% + необходимое время свойства/оригинальное время нотификации (86400)
		DateTime notifTime = notifDT; //время нотификации
		// Example: a reminder due at 23:30 is moved to 10:00 the next day; one due at 03:00 moves
		// to 10:00 the same day.
		if(notifDT.Hour >= 22) { //спать(т.е. если по времени нотификации можно спать) 
			DateTime tom = notifDT.AddDays(1d);
			notifTime = new DateTime(tom.Year, tom.Month, tom.Day, 10, 0, 0);
		} else if(notifDT.Hour < 10){
			DateTime ydl = notifDT;
			notifTime = new DateTime(ydl.Year, ydl.Month, ydl.Day, 10, 0, 0);
		}
		
		return (int)notifTime.Subtract(startDT).TotalSeconds;
	}

	/// <summary>
	/// Cancels the reminders scheduled since the last call, those of an earlier session included.
	/// </summary>
	void stopNotifications() {
		foreach(int id in _notificationIds) {
			EtceteraAndroid.cancelNotification(id);
		}
		_notificationIds.Clear();
	}

	/// <summary>
	/// Negative spans, such as a clock set back, leave stats unchanged. Offline decay always uses
	/// the awake happiness rate, even while asleep.
	/// </summary>
	void pereschetSvoistv(double minutes) {
		if(minutes >=0) {
			radost -= (float)minutes * umRadostProcMin * radostPtInLevArr[myLevel-1] / 100f;
			if(radost < 0)
				radost = 0f;
			if(!isSleeping) {
				tonus -= (float)minutes * umTonusProcMin * tonusPtInLevArr[myLevel-1] / 100f;
				if(tonus < 0)
					tonus = 0f;
			} else {
				tonus += (float)minutes * uvTonusPtMin[myLevel-1];
				if(tonus > tonusPtInLevArr[myLevel-1])
					tonus = tonusPtInLevArr[myLevel-1];
			}
			sitost -= (float)minutes * umSitostProcMin * sitostPtInLevArr[myLevel-1] / 100f;
			if(sitost < 0)
				sitost = 0f;
			// Offline minutes become seconds in the dirt timer; Update then applies the whole
			// periods at once.
			timeDirty += (float)minutes * 60f;
		}
	}
	
	public void setTimeBezdZero() {
		timeBezdeistv = 0;
	}
}
