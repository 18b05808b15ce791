/*
 * Drives the pet game's NGUI screen from one integer, curentRoom, which encodes the shown room and
 * any overlays stacked on it. Most button handlers are reached by name through reflection in
 * GUIKeyTrap, GUIKP and GUIKR, and they only add or subtract fixed offsets from that integer.
 * Update reads it every frame to set panel alphas, step show and hide animations, and refresh the
 * indicator bars. A room change parks curentRoom at 0 for a one-second delay before the new room
 * appears. Pet state is read and written on playerProperties.myProp, and other scripts reach this
 * controller through the static thisScript.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class GUIcontroller : MonoBehaviour
{
    /// <summary>
    /// Animation styles, passed to ShowPanel and HidePanel as ints; Bottom does nothing in either.
    /// </summary>
    private enum FType {Center = 0, Top = 1, Bottom = 2};
    /// <summary>
    /// Highest base room number; rooms run from 1 to maxRooms, and the right arrow is disabled on
    /// reaching it.
    /// </summary>
    private const int maxRooms = 4;
	/// <summary>
	/// Seconds Update waits after an arrow press before curentRoom takes the new room.
	/// </summary>
	float waitForChengeRoom = 1f;
	/// <summary>
	/// Set in Start so other scripts can call into the controller.
	/// </summary>
	public static GUIcontroller thisScript;
	public GameObject playr;
	
	/// <summary>
	/// Target base room (1–4) chosen by the arrows; during a move it runs ahead of curentRoom,
	/// which stays at 0 until the delay ends.
	/// </summary>
	public int preSelectRoom = 1;
	/// <summary>
	/// Base room 1–4, plus 10 for a room's sub-panel (11 mini-game, 12 wardrobe, 13 food), 20 for
	/// drink (23), 112 for buyPlace, plus 1000 for the shop, 20000 level-up, 21000 warning, 23000
	/// status; 0 means moving between rooms. E.g. 1003 is the shop over the kitchen.
	/// </summary>
	public int curentRoom = 1;
	
	[HideInInspector]
	public upravleniePlayer playerControl;
	[HideInInspector]
	public UIPanel shop;
	[HideInInspector]
	public UIPanel gameRoom;
	[HideInInspector]
	public UIPanel miniGameRoom;
	
	[HideInInspector]
	public AudioGrab speecker;
	[HideInInspector]
	public GameObject speechOn;
	[HideInInspector]
	public GameObject speechOff;

	[HideInInspector]
	public UIPanel bathRoom;
	[HideInInspector]
	public UIPanel bedRoom;
	[HideInInspector]
	public UIPanel wardrobe;
	[HideInInspector]
	public UIPanel buyPlace;
	[HideInInspector]
	public UIPanel kitchen;

	[HideInInspector]
	public UIPanel food;
	[HideInInspector]
	public UIPanel drink;
	/// <summary>
	/// Set once the food grid's price labels are filled, so Update fills them only once for this
	/// component.
	/// </summary>
	bool foodLabs = false;
	bool drinkLabs = false;
	
	[HideInInspector]
	public UIPanel labelPanel;
	[HideInInspector]
	public UIPanel closeBtnPanel;
	[HideInInspector]
	public UIPanel leftRightPanel;
    public UIPanel statusPanel;
	[HideInInspector]
	public UIImageButton leftBtn;
	[HideInInspector]
	public UIImageButton rightBtn;
	
	[HideInInspector]
	public UISliderAdv indGolod;
	[HideInInspector]
	public UISliderAdv indRadost;
	[HideInInspector]
	public UISliderAdv indTonus;
	[HideInInspector]
	public UISliderAdv indMain;
	[HideInInspector]
	public UILabel labelMain;
	[HideInInspector]
	public UILabel coinLabel;
	[HideInInspector]
	public UILabel dirtyLabel;
	
	[HideInInspector]
	public UIPanel warningPanel;
	[HideInInspector]
	public UIPanel levelUpPanel;
	[HideInInspector]
	public UILabel levelUpMsg;
	
	[HideInInspector]
	public UIPanel textureTint;
	public UIAtlas myAtlas;
	
	/// <summary>
	/// True between an arrow press and the moment Update copies preSelectRoom into curentRoom.
	/// </summary>
	private bool waitingChengeRoom = false;
	private float delayChengeRoom = 0f;
	private int oldRum;
	
	/// <summary>
	/// Index of the last food item tapped; zapolnIndicators uses it for the satiety preview.
	/// </summary>
	public int selFoodNumb = 0;
	/// <summary>
	/// Index of the last drink tapped; zapolnIndicators picks which bar flashes from it.
	/// </summary>
	public int selDrinkNumb = 0;
	GameObject currentFood;
	GameObject brush;
	Vector3 curTouchScreenPoint;
	Vector3 curTouchWorldPosition;
    /// <summary>
    /// Index 0 is the sleep toggle; indices 1–3 are disabled while the pet sleeps, so the array
    /// needs at least four entries.
    /// </summary>
    public UIImageButton [] slaveBtns;
	
    /// <summary>
    /// Set on pressing wake; keeps Update from re-enabling the sleep button while the animator is
    /// still in "sleeping", and cleared once "wake_up" plays.
    /// </summary>
    public bool isGoUp = false;
	/// <summary>
	/// Same for going to bed: blocks re-enabling in "idle2" until "go_to_sleep" starts.
	/// </summary>
	public bool isGoBed = false;
    /// <summary>
    /// Set on waking; Update re-enables buttons 1–3 once the animator reaches "idle2".
    /// </summary>
    public bool isWakeStart;
    /// <summary>
    /// Seconds since speech capture started; Update ends speech after 20.
    /// </summary>
    float recordTime;
	
	/// <summary>
	/// Shared by every panel: set when a Top-style panel has fully slid in, and while set ShowPanel
	/// does nothing for any panel. Cleared when a Center or Top panel finishes hiding.
	/// </summary>
	public bool openPanelFond = false;
    /// <summary>
    /// Anchors of the one Top-style panel being animated; filled on its first ShowPanel call and
    /// cleared when HidePanel finishes, so only one Top panel slides at a time.
    /// </summary>
    public List<UIAnchor> childAnchor = new List<UIAnchor>();

    void Start()
    {
        thisScript = this;
        // Starts empty so the first Top-style ShowPanel collects its own anchors.
        childAnchor.Clear();
        playerControl = playr.GetComponent<upravleniePlayer>();
		leftRightPanel = GameObject.Find("LeftRightBtnPanel").GetComponent<UIPanel>();
		leftBtn = GameObject.Find("LeftRightBtnPanel/TopLeft/LeftBtn").GetComponent<UIImageButton>();
		rightBtn = GameObject.Find("LeftRightBtnPanel/TopRight/RightBtn").GetComponent<UIImageButton>();
		shop = GameObject.Find("magazinPanel").GetComponent<UIPanel>();
        gameRoom = GameObject.Find("GameRoom").GetComponent<UIPanel>();
        miniGameRoom = GameObject.Find("MiniGame").GetComponent<UIPanel>();
		speecker = GameObject.Find("GUIcontroller").GetComponent<AudioGrab>();
		speechOn = GameObject.Find("SpeechOnBtn");
		speechOn.SetActive (false);
		speechOff = GameObject.Find("SpeechOffBtn");
		bathRoom = GameObject.Find("BathRoom").GetComponent<UIPanel>();
		bedRoom = GameObject.Find("BedRoom").GetComponent<UIPanel>();
		wardrobe = GameObject.Find("Wardrobe").GetComponent<UIPanel>();
		buyPlace = GameObject.Find("BuyPlace").GetComponent<UIPanel>();
		kitchen = GameObject.Find("Kitchen").GetComponent<UIPanel>();
		food = GameObject.Find("Food").GetComponent<UIPanel>();
		drink = GameObject.Find("Drink").GetComponent<UIPanel>();
        // PlayerPrefs.GetInt returns 0 for a missing key, which the check further down turns into
        // room 1.
        curentRoom = PlayerPrefs.GetInt(settings.curentRoom);
		labelPanel = GameObject.Find("labelsPanel").GetComponent<UIPanel>();
		closeBtnPanel = GameObject.Find("CloseBtnPanel").GetComponent<UIPanel>();
		indGolod = GameObject.Find("IndGolod").GetComponent<UISliderAdv>();
		indRadost = GameObject.Find("IndRadost").GetComponent<UISliderAdv>();
		indTonus = GameObject.Find("IndTonus").GetComponent<UISliderAdv>();
		indMain = GameObject.Find("IndMain").GetComponent<UISliderAdv>();
		labelMain = GameObject.Find("LabelMain").GetComponent<UILabel>();
        coinLabel = GameObject.Find("CoinsLabel").GetComponent<UILabel>();
        levelUpPanel = GameObject.Find("LevelUpPanel").GetComponent<UIPanel>();
        levelUpMsg = GameObject.Find("LevelUpPanel/Centr/Msg").GetComponent<UILabel>();
        warningPanel = GameObject.Find("WarningPanel").GetComponent<UIPanel>();
		textureTint = GameObject.Find("NigthPanel").GetComponent<UIPanel>();
        
		// Night tint matches the saved sleep state.
		if (Load.LoadBool(settings.keyIsSleeping)) {
            textureTint.alpha = 1.0f;
		} else {
            textureTint.alpha = 0.0f;
		}
		// Strips offsets of 10 down to the base room: a saved 13 gives 3, 112 gives 2, 1003 gives
		// 3.
		preSelectRoom = curentRoom;
		while (preSelectRoom > 10)
			preSelectRoom -= 10;
		
		// Unless returning from the skin editor, the scene opens on the bare base room; on return
		// the saved full state, such as 12 for the wardrobe, is kept.
		if (!playerProperties.myProp.toSkinMaker) {
            curentRoom = preSelectRoom;
		}
		// The flag is consumed here so the next normal load drops to the base room.
		playerProperties.myProp.toSkinMaker = false;
		
		// The player's room index is zero-based.
		playerControl.nomKom = preSelectRoom - 1;
		// Covers a missing key (0) or a value saved mid-move.
		if (curentRoom < 1) {
            curentRoom = 1;
    		preSelectRoom = curentRoom;
            playerControl.nomKom = 0;
        }
		
        // Returning from the mini-game reopens its panel (11) and clears the flag so this happens
        // once.
        if (Load.LoadBool (settings.keyFromMiniGame)) {
            curentRoom = 11;
            Save.SaveBool(settings.keyFromMiniGame, false);
        }
		
		// An arrow at an end room is disabled and its sprite hidden by clearing its atlas; the
		// arrow handlers restore myAtlas.
		if (preSelectRoom == maxRooms) {
			rightBtn.isEnabled = false;
			rightBtn.target.atlas = null;
		}
		
		if (preSelectRoom == 1) {
			leftBtn.isEnabled = false;
			leftBtn.target.atlas = null;
		}
        
        proverkaButts();
    }
    
    /// <summary>
    /// While asleep on load, disables slave buttons 0–3; Update re-enables button 0 once the
    /// animator is in "sleeping".
    /// </summary>
    void proverkaButts() {
        if (Load.LoadBool(settings.keyIsSleeping)) {
            for (int i = 0; i <= 3; i++) {
                slaveBtns[i].isEnabled = false;
            }
        }
    }
    
	/// <summary>
	/// Stores the full encoded curentRoom, overlays included; Start decodes it.
	/// </summary>
	public void SaveBeforeChengeScene() {
        PlayerPrefs.SetInt(settings.curentRoom, curentRoom);
	}

    /// <summary>
    /// Calls the public parameterless method named Btn_Name + "Clicked", e.g. "CoinBtn" runs
    /// CoinBtnClicked; the arrows skip the click sound and unknown names are only logged.
    /// </summary>
    public void GUIKeyTrap(string Btn_Name) {
        System.Reflection.MethodInfo theMethod = GetType().GetMethod(Btn_Name + "Clicked");
		if (theMethod != null) {
            if (Btn_Name != "LeftBtn" && Btn_Name != "RightBtn")
                audioSettings.thisScript.playButtonsSound();
			theMethod.Invoke(this, null);
		}
        else
            Debug.Log("GUI control : Not found method:" + Btn_Name + "Clicked");	
    }
	
	/// <summary>
	/// Reached through GUIKP("ShowerBtn").
	/// </summary>
	public void ShowerBtnPress() {
        playerControl.createShowerBrush();
	}
	
	/// <summary>
	/// Marks the item as selected so zapolnIndicators previews it, then creates it only if its
	/// price does not exceed the coin count; otherwise the flag is cleared and the warning overlay
	/// opens.
	/// </summary>
	public void GUIKeyPress(bool isFood, int numb) {
        if (isFood) {
            selFoodNumb = numb;
            playerProperties.myProp.isFoodClick = true;
            if (foodController.thisScript.foodPriceArray[numb] <= playerProperties.myProp.kolMonet) {
                playerControl.createFood(numb);
            } else {
                playerProperties.myProp.isFoodClick = false;
                ShowWarningMsg();
            }
        }
        else {
            selDrinkNumb = numb;
            playerProperties.myProp.isDrinkClick = true;
            if (foodController.thisScript.drinkPriceArray[numb] <= playerProperties.myProp.kolMonet) {
                playerControl.createDrink(numb);
            } else {
                playerProperties.myProp.isDrinkClick = false;
                ShowWarningMsg();
            }
        }
	}
	
	/// <summary>
	/// Release of an item button: clears the selection flag so the preview stops.
	/// </summary>
	public void GUIKeyPressNo(bool isFood, int numb) {
		if (isFood)
            playerProperties.myProp.isFoodClick = false;
		else
            playerProperties.myProp.isDrinkClick = false;
	}
	
	/// <summary>
	/// Press dispatcher: calls name + "Press" if it exists, e.g. "SpeechOffBtn" runs
	/// SpeechOffBtnPress; unknown names are ignored.
	/// </summary>
	public void GUIKP(string name) {
        System.Reflection.MethodInfo theMethod = GetType().GetMethod(name + "Press");
		if (theMethod != null) {
			theMethod.Invoke(this, null);
		}
    }
	
	/// <summary>
	/// Release dispatcher, calling name + "PressNo".
	/// </summary>
	public void GUIKR(string name) {
        System.Reflection.MethodInfo theMethod = GetType().GetMethod(name + "PressNo");
		if (theMethod != null) {
			theMethod.Invoke(this, null);
		}
    }
	
	/// <summary>
	/// Opens the shop layer by adding 1000, e.g. 3 becomes 1003.
	/// </summary>
	public void CoinBtnClicked() {
        audioSettings.thisScript.stopAllSounds();
        playerProperties.myProp.isMagazin = true;
        curentRoom += 1000;
        CloudController.ShowDesire(0);
	}
	
	/// <summary>
	/// Starts a move one room left, blocked while sleeping or during "wake_up". Setting curentRoom
	/// to 0 hides every room and the arrows until Update, after waitForChengeRoom, sets it to
	/// preSelectRoom.
	/// </summary>
	public void LeftBtnClicked() {
		if (preSelectRoom > 0 && !playerProperties.myProp.isSleeping) {
			if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up")) {
                oldRum = preSelectRoom;
                preSelectRoom--;
                waitingChengeRoom = true;
                curentRoom = 0;
                delayChengeRoom = 0f;
                playerControl.vklParticle(1);
                playerControl.movePlayerLeft();
                rightBtn.isEnabled = true;
                rightBtn.target.atlas = myAtlas;
                if (preSelectRoom == 1) {
                    leftBtn.isEnabled = false;
                    leftBtn.target.atlas = null;
                }
			}
		}
	}
	
	/// <summary>
	/// Mirror of LeftBtnClicked, capped at maxRooms.
	/// </summary>
	public void RightBtnClicked() {
		if (preSelectRoom < maxRooms && !playerProperties.myProp.isSleeping) {
			if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up")) {
                oldRum = preSelectRoom;
                preSelectRoom++;
                waitingChengeRoom = true;
                curentRoom = 0;
                delayChengeRoom = 0f;
                playerControl.vklParticle(1);
                playerControl.movePlayerRight();
                leftBtn.isEnabled = true;
                leftBtn.target.atlas = myAtlas;
                if (preSelectRoom == maxRooms) {
                    rightBtn.isEnabled = false;
                    rightBtn.target.atlas = null;
                }
			}
		}
	}
	
	/// <summary>
	/// Pages the shown food or drink grid back one 600-unit page, wrapping from the first page (x =
	/// -200) to the last at -((childCount/3 - 1) * 600 + 200); with 9 buttons the pages sit at
	/// -200, -800 and -1400, so -200 jumps to -1400.
	/// </summary>
	public void LeftDownClicked() {
		if (food.alpha == 1.0f) {
			GameObject grid = GameObject.Find("Food/Down/MPanel/ButtonBox/Grid");
			Vector3 tempPos = grid.transform.localPosition;
			if (tempPos.x < -200f)
				grid.transform.localPosition = new Vector3(tempPos.x + 600f, tempPos.y, tempPos.z);
			else
				grid.transform.localPosition = new Vector3((((float)grid.transform.childCount / 3 - 1) * 600f + 200) * (-1), tempPos.y, tempPos.z);
		} else if (drink.alpha == 1.0f) {
			GameObject grid = GameObject.Find("Drink/Down/MPanel/ButtonBox/Grid");
			Vector3 tempPos = grid.transform.localPosition;
			if (tempPos.x < -200f)
				grid.transform.localPosition = new Vector3(tempPos.x + 600f, tempPos.y, tempPos.z);
			else
				grid.transform.localPosition = new Vector3((((float)grid.transform.childCount / 3 - 1) * 600f + 200) * (-1), tempPos.y, tempPos.z);
		}
	}
	/// <summary>
	/// Pages forward by 600 until the last-page position, then wraps to -200; with 9 buttons, -1400
	/// wraps to -200.
	/// </summary>
	public void RightDownClicked() {
		if (food.alpha == 1.0f) {
			GameObject grid = GameObject.Find("Food/Down/MPanel/ButtonBox/Grid");
			Vector3 tempPos = grid.transform.localPosition;
			if (tempPos.x > (((float)grid.transform.childCount / 3 - 1) * 600f + 200) * (-1))
				grid.transform.localPosition = new Vector3(tempPos.x - 600f, tempPos.y, tempPos.z);
			else
				grid.transform.localPosition = new Vector3(-200f, tempPos.y, tempPos.z);
		} else if (drink.alpha == 1.0f) {
			GameObject grid = GameObject.Find("Drink/Down/MPanel/ButtonBox/Grid");
			Vector3 tempPos = grid.transform.localPosition;
			if (tempPos.x > (((float)grid.transform.childCount / 3 - 1) * 600f + 200) * (-1))
				grid.transform.localPosition = new Vector3(tempPos.x - 600f, tempPos.y, tempPos.z);
			else
				grid.transform.localPosition = new Vector3(-200f, tempPos.y, tempPos.z);
		}
	}
    
    /// <summary>
    /// Status layer, e.g. 2 becomes 23002; Update shows it for 23001–23999.
    /// </summary>
    public void StatusBtnClicked() {
        curentRoom += 23000;
    }
    
    /// <summary>
    /// Starts speech capture and pauses the music unless a game or ball play is on; resets the
    /// timer behind Update's 20-second limit.
    /// </summary>
    public void SpeechOffBtnPress() {
        if (!(playerProperties.myProp.isPlayingGame || playerProperties.myProp.isPlayingBall)) {
            speecker.speechActive = true;
            audioSettings.thisScript.backgroundSource.Pause();
            recordTime = 0f;
        }
    }
    
    /// <summary>
    /// Ends speech capture; Update also calls this after 20 seconds of recording.
    /// </summary>
    public void SpeechOffBtnPressNo() {
        speecker.speechActive = false;
    }
    
    /// <summary>
    /// Levels 5 and 10 get the longer maturity message, other levels show their number; levelUpMsg
    /// may be null.
    /// </summary>
    public void ShowLevelUpMsg(int level) {
        if (level == 5 | level == 10) {
            if (levelUpMsg != null)
                levelUpMsg.text = "Congratulations!\nYour pet has\nbecome more mature!\nNow it is available\nmore clothes!";
        } else {
            if (levelUpMsg != null)
                levelUpMsg.text = "Hooray!\nYour pet gets\nthe level " + level;
        }
        // Layers of 1000 and up (shop, warning, status) close first, as the +20000 layer over
        // them would fall outside the level-up band. The +20000 layer must be removed by
        // OkBtnClicked, or the level-up panel stays open.
        if (curentRoom > 1000) {
            curentRoom %= 1000;
            playerProperties.myProp.isMagazin = false;
        }
        // E.g. 1003 becomes 3, then 20003; Update shows the level-up panel for 20000–20999.
        curentRoom += 20000;
    }
    
    public void FSBtnClicked() {
        Debug.Log("FSBtnClicked");
        FacebookTwitter.thisObj.nomMessage = 0;
        FacebookTwitter.thisObj.sendMessageToFacebook();
    }
    
    public void TwitBtnClicked() {
        Debug.Log("TwitBtnClicked");
        FacebookTwitter.thisObj.nomMessage = 0;
        FacebookTwitter.thisObj.sendMessageToTwitter();
    }
    
    /// <summary>
    /// Removes the level-up layer (20003 back to 3) and sets time back to normal speed.
    /// </summary>
    public void OkBtnClicked() {
        curentRoom -= 20000;
        Time.timeScale = 1f;
    }
    
    /// <summary>
    /// Adds the warning layer; Update shows the panel for 21000–21999.
    /// </summary>
    public void ShowWarningMsg() {
        curentRoom += 21000;
    }
    
    public void NoBtnClicked() {
        curentRoom -= 21000;
    }
    
    /// <summary>
    /// Swaps the warning for the shop: 21003 becomes 1003.
    /// </summary>
    public void YesBtnClicked() {
        curentRoom -= 21000;
        curentRoom += 1000;
    }
	
	/// <summary>
	/// The tonus threshold is a percentage of this level's tonus cap: a cap of 200 and
	/// porogTonusaProcForMG of 30 give 60, so tonus under 60 plays the refusal animation. myLevel
	/// must be at least 1.
	/// </summary>
	public void GameBtnClicked() {
        if (playerProperties.myProp.tonus < (playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel - 1]/100f * playerProperties.myProp.porogTonusaProcForMG)) {
			Debug.Log ("setAnimNo");
			playerControl.setAnimNo();
		}
		else {
			Debug.Log ("playBAll");
			playerControl.playBall ();
		}
	}
	
	/// <summary>
	/// Same tonus gate as GameBtnClicked; on success adds 10 to a base room, so room 1 gives 11,
	/// the mini-game panel.
	/// </summary>
	public void ShopBtnClicked() {
        if (playerProperties.myProp.tonus < (playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel - 1]/100f * playerProperties.myProp.porogTonusaProcForMG)) {
			playerControl.setAnimNo();
        } else {
            playerProperties.myProp.isMiniGames = true;
    		if (curentRoom < 10) {
				curentRoom += 10;
                CloudController.ShowDesire(0);
			}
		}
	}
	
	/// <summary>
	/// From room 2 this gives 12, which Update shows as the wardrobe; blocked while asleep or
	/// waking.
	/// </summary>
	public void ChooseBtnClicked() {
		if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up") && !playerProperties.myProp.isSleeping) {
            playerProperties.myProp.isWardrobe = true;
			if (curentRoom < 10) {
				curentRoom += 10;
                CloudController.ShowDesire(0);
			}
		}
	}
    
    /// <summary>
    /// Adds the shop layer like CoinBtnClicked, without stopping sounds or setting isMagazin.
    /// </summary>
    public void BuyCoinsBtnClicked() {
        curentRoom += 1000;
    }
	/// <summary>
	/// Saves the encoded room and sets toSkinMaker so Start, on return, keeps the saved state
	/// instead of the base room.
	/// </summary>
	public void SkinsMkrBtnClicked() {
		SaveBeforeChengeScene();
        playerProperties.myProp.toSkinMaker = true;
        playerProperties.myProp.savePlayerProps();
		Application.LoadLevel("SkinEditor");
	}
	
	/// <summary>
	/// In the kitchen (3) this gives 13, the food panel.
	/// </summary>
	public void FoodBtnClicked() {
		if (curentRoom < 10) {
			curentRoom += 10;
		}
	}
	
	/// <summary>
	/// Writes each food button's price from foodPriceArray, matching children named "Food0Btn",
	/// "Food1Btn" and so on by index, so it needs a price for each grid child.
	/// </summary>
	void zapolnFoodPropLabs() {
		GameObject gridPanels = GameObject.FindGameObjectWithTag("gridFoodTag");
		if (gridPanels != null) {
			for (int i = 0; i < gridPanels.transform.childCount; i++) {
				GameObject theBtn = gridPanels.transform.FindChild("Food" + i + "Btn").gameObject;
				if (theBtn != null) {
					GameObject priceLab = theBtn.transform.FindChild("Price").gameObject;
					priceLab.GetComponent<UILabel>().text = "" + foodController.thisScript.foodPriceArray[i];
				}
			}
		}
	}
	
	/// <summary>
	/// Same as zapolnFoodPropLabs for the drink grid and drinkPriceArray.
	/// </summary>
	void zapolnDrinkPropLabs() {
		GameObject gridPanels = GameObject.FindGameObjectWithTag("gridDrinkTag");
		if (gridPanels != null) {
			for (int i = 0; i < gridPanels.transform.childCount; i++) {
				GameObject theBtn = gridPanels.transform.FindChild("Drink" + i + "Btn").gameObject;
				if (theBtn != null) {
					GameObject priceLab = theBtn.transform.FindChild("Price").gameObject;
					priceLab.GetComponent<UILabel>().text = "" + foodController.thisScript.drinkPriceArray[i];
				}
			}
		}
	}
	
	/// <summary>
	/// From the kitchen this gives 23, the drink panel.
	/// </summary>
	public void DrinkBtnClicked() {
		if (curentRoom < 20) {
			curentRoom += 20;
		}
	}
	
    /// <summary>
    /// Toggles sleep unless the animator is in "go_to_sleep" or "wake_up". Both branches disable
    /// the sleep button, which Update re-enables in "sleeping" or "idle2"; going to bed also
    /// disables buttons 1–3 and shows the night tint.
    /// </summary>
    public void SleepBtnClicked() {
        if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("go_to_sleep"))
            if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up")) {
                if (playerProperties.myProp.isSleeping) {
                    textureTint.alpha = 0.0f;
                    isGoUp = true;
                    isWakeStart = true;
                    slaveBtns[0].isEnabled = false;
                    playerProperties.myProp.isSleeping = false;
                    playerControl.myAnimator.SetBool("wake_up", true);
                } else {
                    textureTint.alpha = 1.0f;
                    isGoBed = true;
                    slaveBtns[0].isEnabled = false;
                    for (int i = 1; i <= 3; i++) { slaveBtns[i].isEnabled = false; }
                    playerProperties.myProp.isSleeping = true;
                    playerControl.myAnimator.SetBool("abort_anim", true);
                    playerControl.myAnimator.SetBool("go_to_sleep", true);
                }
            }
    }
	
	public void TSTBtnClicked() {
		ShowWarningMsg();
	}
	
	/// <summary>
	/// Peels layers by range, each check run once in this fixed order, so a value changed by one
	/// check can still match a later one. E.g. 112 becomes 12, 23003 becomes 3, and 1013 becomes 13
	/// because the 11–19 check has already run; base rooms 1–4 match nothing.
	/// </summary>
	public void CloseBtnClicked() {
		if (curentRoom > 10 & curentRoom < 20) {
			curentRoom -= 10;
            playerProperties.myProp.isMiniGames = false;
            playerProperties.myProp.isWardrobe = false;
        }
        if (curentRoom > 20 & curentRoom < 30) {
			curentRoom -= 20;
        }
        if (curentRoom > 100 & curentRoom < 1000) {
			curentRoom -= 100;
        }
        if (curentRoom > 23000 & curentRoom < 24000) {
			curentRoom -= 23000;
        }
		if (curentRoom > 1000 & curentRoom < 10000) {
			curentRoom -= 1000;
            playerProperties.myProp.isMagazin = false;
        }
		if (curentRoom > 10000 & curentRoom < 100000) {
			curentRoom -= 10000;
		}
	}

	/// <summary>
	/// Spends needCoins if the balance covers it (equal passes) and saves the new balance;
	/// otherwise opens the warning and leaves the balance as it was.
	/// </summary>
	public bool CheckCoins(int needCoins) {
		if(needCoins > playerProperties.myProp.kolMonet) {
            Debug.Log("Denied");
			ShowWarningMsg();
			return false;
		}
        playerProperties.myProp.kolMonet -= needCoins;
        Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
        settings.updateKeychainCoins();
        settings.updateKeychainAllGame();
        return true;
	}
	
	public void FailureCheckCoins() {
	}
	
    /// <summary>
    /// Runs every frame from Update. The first matching activity, in order sleeping, playing, food
    /// pick, drink pick, flashes one bar; flash flags are cleared only in the idle branch, so one
    /// set earlier stays on until then.
    /// </summary>
    void zapolnIndicators () {
		coinLabel.text = "" + playerProperties.myProp.kolMonet;
		if (playerProperties.myProp.isSleeping) {
			indTonus.flash = true;
		} else if (playerProperties.myProp.isPlayingGame || playerProperties.myProp.isPlayingBall) {
			indRadost.flash = true;
		} else if (playerProperties.myProp.isFoodClick) {
			indGolod.flash = true;
			int tempSitost = foodController.thisScript.foodSitostPtArray[selFoodNumb];
			// Preview of fullness after eating: current satiety plus the item's, over this level's
			// cap.
			indMain.prwValue = (playerProperties.myProp.sitost + tempSitost ) / playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel-1];
		} else if (playerProperties.myProp.isDrinkClick) {
			// Drinks 0–3 flash indTonus, 4 flashes indRadost, 5 and any other index flash nothing.
			switch (selDrinkNumb) {
				case 0:case 1:case 2:case 3:
				indTonus.flash = true;
				break;
				case 4:
				indRadost.flash = true;
				break;
				case 5:
				break;
			}
		} else {
			indGolod.flash = false;
			indRadost.flash = false;
			indTonus.flash = false;
			labelMain.text = "" + playerProperties.myProp.myLevel;
			// Experience as a fraction of this level's requirement; both sides are cast to float.
			indMain.sliderValue = (float)playerProperties.myProp.myOpit / (float)playerProperties.myProp.opitPtInLevArray[playerProperties.myProp.myLevel-1];
			indMain.prwValue = 0f;
		}

		// Each bar is the current value over this level's cap; myLevel must be 1 or more.
		indRadost.sliderValue = playerProperties.myProp.radost / playerProperties.myProp.radostPtInLevArr[playerProperties.myProp.myLevel-1];
		indGolod.sliderValue  = playerProperties.myProp.sitost / playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel-1];
		indTonus.sliderValue  = playerProperties.myProp.tonus  / playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel-1];

    }
    
	/// <summary>
	/// Advances one frame of a show animation, so Update calls it every frame while the panel's
	/// range holds; does nothing while openPanelFond is set.
	/// </summary>
	public void ShowPanel(int fadeType, UIPanel targetPanel) {
        if (!openPanelFond) {
            switch (fadeType) {
                case (int)FType.Center:
                    Vector3 tempScaleC = targetPanel.gameObject.transform.localScale;
                    // A mostly hidden panel restarts from near-zero scale.
                    if (targetPanel.alpha < 0.3f) {
                        targetPanel.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
                        tempScaleC = new Vector3(0.01f, 0.01f, 1f);
                    }
                    // Grows 0.05 per call: from 0.01 it reaches 1.01 after 20 calls and stops,
                    // since the next step, 1.06, is not below 1.02.
                    tempScaleC = new Vector3(tempScaleC.x + 0.05f, tempScaleC.y + 0.05f, 1f);
                    targetPanel.alpha = 1f;
                    if (tempScaleC.x < 1.02)
                        targetPanel.gameObject.transform.localScale = tempScaleC;
                    break;
                case (int)FType.Top:
                    // The first call collects the panel's anchors and parks them at offset y = 1
                    // before making it visible.
                    if (childAnchor.Count == 0) {
                        childAnchor.AddRange(targetPanel.gameObject.GetComponentsInChildren<UIAnchor>());
                        foreach (UIAnchor tempAn in childAnchor) {
                            tempAn.relativeOffset = new Vector2(0f, 1f);
                            Debug.Log(tempAn.name);
                        }
                        targetPanel.alpha = 1.0f;
                    }
                    if (childAnchor.Count > 0) {
                        // Every anchor follows the first one's offset, moving down 0.05 per call;
                        // at 0.05 or less they snap to 0 and the panel counts as fully open.
                        Vector2 tempPos = childAnchor[0].relativeOffset;
                        tempPos = new Vector2(0f, tempPos.y - 0.05f);
                        foreach (UIAnchor tempAn in childAnchor) {
                            if (tempPos.y > 0.05f) {
                                tempAn.relativeOffset = tempPos;
                            } else {
                                tempAn.relativeOffset = new Vector2(0f, 0f);
                                openPanelFond = true;
                            }
                        }
                    }
                    break;
                case (int)FType.Bottom:
                    break;
			}
		}
	}

	/// <summary>
	/// One frame of a hide animation; Update calls it every frame for each panel out of its range,
	/// and the alpha checks skip panels already hidden.
	/// </summary>
	public void HidePanel(int fadeType, UIPanel targetPanel) {
		switch (fadeType) {
			case (int)FType.Center:
                // Shrinks 0.05 per call; at 0.05 or less the panel turns transparent and
                // openPanelFond is cleared. The small scale stays until the next ShowPanel resets
                // it.
                if (targetPanel.alpha > 0.5f) {
                    Vector3 tempScaleC = targetPanel.gameObject.transform.localScale;
                    tempScaleC = new Vector3(tempScaleC.x - 0.05f, tempScaleC.y - 0.05f, 1f);
                    if (tempScaleC.x > 0.05)
                        targetPanel.gameObject.transform.localScale = tempScaleC;
                    else {
                        targetPanel.alpha = 0f;
                        openPanelFond = false;
                    }
				}
				break;
			case (int)FType.Top:
                // Only the open Top panel passes the alpha check, and it owns the anchors in
                // childAnchor; they rise 0.05 per call until they snap to 1.
                if (targetPanel.alpha > 0.5 && childAnchor.Count > 0) {
                    Vector2 tempPos = childAnchor[0].relativeOffset;
                    tempPos = new Vector2(0f, tempPos.y + 0.05f);
                    foreach (UIAnchor tempAn in childAnchor) {
                        if (tempPos.y < 0.95f) {
                            tempAn.relativeOffset = tempPos;
                        } else {
                            tempAn.relativeOffset = new Vector2(0f, 1f);
                            targetPanel.alpha = 0f;
                        }
                    }
                    // Clearing the list lets the next Top panel collect its own anchors.
                    if (targetPanel.alpha == 0f) {
                        childAnchor.Clear();
                        openPanelFond = false;
                    }
				}
				break;
			case (int)FType.Bottom:
				break;
		}
	}
	/// <summary>
	/// Sets txt, with point filtering, as the main texture of every material on each descendant's
	/// renderer, recursing down the hierarchy; obj's own renderer is left alone. txt must be a
	/// Texture2D or the cast throws.
	/// </summary>
	public void SetTexturePreview(GameObject obj, Texture txt) {
		foreach (Transform child in obj.transform)
		{
            if (child.gameObject.renderer && child.gameObject.renderer.material) {
                if (child.gameObject.renderer.materials.Length > 1) {
                    foreach (Material mat in child.gameObject.renderer.materials) {
                        mat.mainTexture = txt;
                    }
                } else {
                    child.gameObject.renderer.material.mainTexture = txt;
                }
            }
            Texture2D txt2d = (Texture2D)txt;
            txt2d.filterMode = FilterMode.Point;
            SetTexturePreview(child.gameObject, txt2d);
		}
	}

    void Update()
    {
        // The sleep button comes back once the animator is in "sleeping" after going to bed or
        // "idle2" after waking; isGoUp and isGoBed keep it off in the frames before the animator
        // leaves the old state.
        if ((playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("sleeping") && !isGoUp) ||
                    (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle2") && !isGoBed)) {
            slaveBtns[0].isEnabled = true;
        }
        
        if (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle2") && isWakeStart) {
            isWakeStart = false;
            for (int i = 1; i <= 3; i++) { slaveBtns[i].isEnabled = true; }
        }
        if (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up")) {
            isGoUp = false;
        }
        
        if (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("go_to_sleep")) {
            isGoBed = false;
        }
        
        // Speech capture is limited to 20 seconds.
        if (playerProperties.myProp.isRecord) {
			recordTime += Time.deltaTime;
            if (recordTime > 20f)
				SpeechOffBtnPressNo();
        }
        
		// After waitForChengeRoom seconds at 0, the target room appears.
		if (waitingChengeRoom) {
			delayChengeRoom += Time.deltaTime;
			if (delayChengeRoom > waitForChengeRoom) {
				waitingChengeRoom = false;
				curentRoom = preSelectRoom;
			}
		}

		// Arrows show only over a bare base room, so they are hidden mid-move and under any
		// overlay.
		if (curentRoom == 1 || curentRoom == 2 || curentRoom == 3 || curentRoom == 4) {
			leftRightPanel.alpha = 1f;
		} else {
			leftRightPanel.alpha = 0f;
		}
		
		// Labels hide under sub-panels 11, 12 and 112 and most overlays; the close button shows
		// for the same states plus the food (13) and drink (23) panels.
		if ((curentRoom > 100 && curentRoom < 20000) ||
            (curentRoom > 23000 && curentRoom < 24000) ||
            curentRoom == 11 || curentRoom == 12 || curentRoom == 112) {
			labelPanel.alpha = 0f;
		} else {
			labelPanel.alpha = 1f;
		}
		
		if ((curentRoom > 100 && curentRoom < 20000) ||
            (curentRoom > 23000 && curentRoom < 24000) ||
            curentRoom == 11 || curentRoom == 12 ||
            curentRoom == 112 || curentRoom == 13 ||
            curentRoom == 23) {
			closeBtnPanel.alpha = 1f;
		} else {
			closeBtnPanel.alpha = 0f;
		}
		
		if (curentRoom == 1) {
			gameRoom.alpha = 1f;
		} else {
			gameRoom.alpha = 0f;
		}

		if (curentRoom == 2) {
			bedRoom.alpha = 1f;
		} else {
			bedRoom.alpha = 0f;
		}

		if (curentRoom == 3) {
			kitchen.alpha = 1f;
		} else {
			kitchen.alpha = 0f;
		}

		if (curentRoom == 4) {
			bathRoom.alpha = 1f;
		} else {
			bathRoom.alpha = 0f;
		}
		
		// The panel is shown first, and its prices are filled on a later frame while it is still
		// open, only once.
		if (curentRoom == 13) {
			if (food.alpha != 1f) {
				food.alpha = 1f;
			} else {
				if (!foodLabs) {
					zapolnFoodPropLabs();
					foodLabs = true;
				}
			}
		} else {
			food.alpha = 0f;
		}

		if (curentRoom == 23) {
			if (drink.alpha != 1f) {
				drink.alpha = 1f;
			} else {
				if (!drinkLabs) {
					zapolnDrinkPropLabs();
					drinkLabs = true;
				}
			}
		} else {
			drink.alpha = 0f;
		}
		
		// Each overlay calls ShowPanel or HidePanel every frame, stepping its animation one frame
		// at a time.
		if (curentRoom >= 20000 && curentRoom < 21000) {
			ShowPanel((int)FType.Center, levelUpPanel);
		} else {
			HidePanel((int)FType.Center, levelUpPanel);
		}

		if (curentRoom >= 21000 && curentRoom < 22000) {
			ShowPanel((int)FType.Center, warningPanel);
		} else {
			HidePanel((int)FType.Center, warningPanel);
		}

		// Shop range 1001–9999, slid in from the top.
		if (curentRoom > 1000 && curentRoom < 10000) {
			ShowPanel((int)FType.Top, shop);
		} else {
			HidePanel((int)FType.Top, shop);
		}

		if (curentRoom == 11) {
			ShowPanel((int)FType.Top, miniGameRoom);
		} else {
			HidePanel((int)FType.Top, miniGameRoom);
		}
		if (curentRoom == 12) {
			ShowPanel((int)FType.Top, wardrobe);
		} else {
			HidePanel((int)FType.Top, wardrobe);
		}
		if (curentRoom == 112) {
			ShowPanel((int)FType.Top, buyPlace);
		} else {
			HidePanel((int)FType.Top, buyPlace);
		}
        
        if (curentRoom > 23000 && curentRoom < 24000) {
			ShowPanel((int)FType.Top, statusPanel);
		} else {
			HidePanel((int)FType.Top, statusPanel);
		}

        // Indicators refresh last, after the panels for this frame are set.
        zapolnIndicators();
    }
}
