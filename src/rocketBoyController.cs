/*
 * Runs a tap-to-launch rocket game. Start wires the labels, spawns 20 coins up the y axis and
 * starts a one-second countdown from 5, during which each new touch adds addSpeedForTouch. At zero
 * the tapping stops and showGo starts the flight 1.5 s later. In flight, FixedUpdate steers x by
 * device tilt within ±maxX, climbs by speed and lets speed decay, while coinIntersect adds speed
 * back. When speed falls below 1, gameOver shows the height, keeps the best height and pays coins
 * and radost by distance.
 */
using UnityEngine;

public class rocketBoyController : MonoBehaviour {
	
	public static rocketBoyController thisScript;
	
	public GameObject rocketBoy;
	public GameObject[] coinsPrefabs;
	public int addSpeedForTouch;
	public int startSpeed;
	public int addSpeedForCoin;
	public UILabel labOtschet;
	public UILabel labOurSpeed;
	public UILabel labResult;
	public UILabel labMaxHight;
	public UILabel labInfo;
	public UILabel labTap;
	public UIPanel resultPanel;
	public UIPanel socialPanel;
	public int distanceForCoins;
	public int kolCoinsForDist;
	public int radostForDistance;
	
	/// <summary>
	/// isNaborSkorosti allows tap acceleration during the countdown; isPolet enables movement after
	/// GO.
	/// </summary>
	bool isPolet = false;
	bool isNaborSkorosti = true;
	int tekOtschet;
	int maxOtschet = 5;
	float ourSpeed;
	float maxX = 3.0f;
	
	/// <summary>
	/// Delay before the next TAP label jump; each jump shortens it.
	/// </summary>
	float moveTapTime = 0.4f;
	// Use this for initialization
	
	void Awake(){
		thisScript = this;
	}
	
	void Start () {
		labOtschet = GameObject.Find("labOtschet").GetComponent<UILabel>();
		labOurSpeed = GameObject.Find("labSpeed").GetComponent<UILabel>();
		labResult = GameObject.Find("labResult").GetComponent<UILabel>();
		labMaxHight = GameObject.Find("labMaxHight").GetComponent<UILabel>();
		labInfo = GameObject.Find("labInfo").GetComponent<UILabel>();
		labTap = GameObject.Find("labTap").GetComponent<UILabel>();
		resultPanel = GameObject.Find("resultPanel").GetComponent<UIPanel>();
		socialPanel = GameObject.Find("socialPanel").GetComponent<UIPanel>();
		resultPanel.alpha = 0f;
		socialPanel.alpha = 0f;
		ourSpeed = startSpeed;
		otobrSpeed();
		tekOtschet = maxOtschet;
	InvokeRepeating("obrOtschet",1.0f,1.0f);
			createCoins();
				Invoke("moveLabTap", 1.0f);
	}
	void moveLabTap () {
	labTap.text = "TAP";
			float rx=0.0f;
			float ry=0.0f;
			// Alternates sides: at or right of -6.6 the label jumps to -7.4..-7.0, otherwise to
			// -6.6..-6.1.
			if (labTap.transform.position.x >= -6.6) {
			rx = Random.Range(-7.4f,-7.0f);
			} else {
			rx = Random.Range(-6.6f,-6.1f);
			}
		
			ry = Random.Range(-0.4f,0.4f);
		labTap.transform.position = new Vector3(rx, ry, labTap.transform.position.z);
		
		// Delays run 0.385, 0.370, 0.355 s and so on; the chain continues until obrOtschet cancels
		// it.
		moveTapTime -= 0.015f;
		Invoke("moveLabTap", moveTapTime);
	}
	
	void createCoins () {
		int rasstoyanie = 8;
		int previousCoin = 0;
		int newCoin = 0;
		for (int i=0; i<20; i++) {
		// Picks a prefab index different from the previous coin's, so neighbouring coins differ;
		// since previousCoin starts at 0, the first coin never uses index 0.
		while (newCoin == previousCoin) {newCoin = Random.Range(0, coinsPrefabs.Length);}
		previousCoin = newCoin;
			Instantiate(coinsPrefabs[newCoin], new Vector3(0.0f, rasstoyanie, 0.0f), Quaternion.identity);
			// Coins start at y=8 and step 10 to 14 units, as integer Range excludes 15, so the
			// 20th coin sits between 198 and 274.
			rasstoyanie +=Random.Range(10, 15);
		}
	}
	
	void obrOtschet () {
		// Shows 5, 4, 3, 2, 1 on successive seconds; after 1 the counter hits 0 and both repeating
		// calls stop.
		labOtschet.text = string.Empty + tekOtschet;
		tekOtschet--;
		if (tekOtschet == 0) {
			CancelInvoke("obrOtschet");
			CancelInvoke("moveLabTap");
			labTap.text = string.Empty;
			Invoke("showGo", 1.5f);
			// Tap acceleration ends at once, though flight only starts in showGo 1.5 s later.
			isNaborSkorosti = false;
		}
	}
	
	void showGo () {
		labOtschet.transform.localScale = new Vector3(80.0f, 80.0f, 32.0f);
		labOtschet.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
		labOtschet.text = "GO!";
		labInfo.gameObject.SetActive(false);
		zapusk();
		Invoke("hideGo", 1.0f);
	}
	void hideGo () {
		labOtschet.text = string.Empty;
	}
	void zapusk () {
		isPolet = true;
	}
	
	void otobrSpeed () {
		labOurSpeed.text = "OUR SPEED: " + (int)ourSpeed;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		// увеличение скорости для взлёта
		if ((isNaborSkorosti)&&(Input.touchCount > 0)) {
		if(Input.GetTouch(0).phase == TouchPhase.Began) {
		ourSpeed += addSpeedForTouch;
			otobrSpeed();
		}
		}
		
		// улёт
		if (isPolet) {
			
			// Tilt x scaled by 0.3 is the sideways step; a step that would reach |x| >= maxX snaps
			// to the edge on the current side.
			float newX = Input.acceleration.x*0.3f;
			float pointX = 0;
			if (Mathf.Abs(rocketBoy.transform.position.x + newX) < maxX) {
				pointX = rocketBoy.transform.position.x + newX;
			} else {
				if (rocketBoy.transform.position.x > 0) {
					pointX = maxX;
				} else {
					pointX = -maxX;
				}
			}
			
			// Climb per step is half the speed times the step; e.g. speed 20 with a 0.02 s step
			// climbs 0.2 units.
			rocketBoy.transform.position = new Vector3(pointX, rocketBoy.transform.position.y + ourSpeed*Time.fixedDeltaTime*0.5f, rocketBoy.transform.position.z);
			// Speed loses its own fraction each step, so it decays roughly exponentially: 20
			// becomes 19.6 at 0.02 s.
			ourSpeed -= ourSpeed*Time.fixedDeltaTime;
			// The cast makes flight end once speed drops below 1, not at exact zero.
			if ((int)ourSpeed <= 0) {
				ourSpeed = 0;
				isPolet = false;
				gameOver();
			}
			otobrSpeed();
		}
	}
	
	void gameOver () {
		resultPanel.alpha = 1f;
		labResult.text = "YOUR RESULTS " + (int)rocketBoy.transform.position.y;
		// The best height is updated before the label below reads it back from storage.
		if ((int)rocketBoy.transform.position.y > Load.LoadInt(settings.keyMaxHight)) {
			Save.SaveInt(settings.keyMaxHight, (int)rocketBoy.transform.position.y);
		}
		labMaxHight.text = "max hight:  " + Load.LoadInt(settings.keyMaxHight);
		// Counts whole distance units reached; e.g. height 230 with distanceForCoins 50 gives 4,
		// paying 4*kolCoinsForDist coins and 4*radostForDistance radost.
		int kolMonetForDistance = (int)rocketBoy.transform.position.y / distanceForCoins;
		playerProperties.myProp.kolMonet += kolCoinsForDist*kolMonetForDistance;
		Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins();
		playerProperties.myProp.radost += radostForDistance*kolMonetForDistance;
	}
	
	public void coinIntersect () {
		ourSpeed += addSpeedForCoin;
	}
	
	public void restartRocketBoy () {
		Application.LoadLevel("RocketBoyGame");
	}
}
