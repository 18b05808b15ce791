/*
 * Runs the mini-game menu. At Start it finds the panel, resizes its collider and clip area on
 * screens with a width-to-height ratio near 0.75, finds the objects MiniGame1 to MiniGame4 and
 * shows a play or buy button for each. Button clicks arrive through GUIKeyTrap, which stores the
 * chosen game index and calls the public method named after the button plus "Clicked". Buying
 * deducts coins, saves the purchase flag and refreshes that game's buttons; playing saves state
 * and loads the game's scene.
 */
using UnityEngine;

public class MiniGameMainController : MonoBehaviour {

    public GUIcontroller gui = null;
    public GameObject[] miniGame = null;
    public GameObject[] buyBtn = null;
    public GameObject[] playBtn = null;

    public MiniGameObj mgb = null;

    // переменныя системы
    GameObject mPanel;
    GameObject buttonBox;
    /// <summary>
    /// Sets the size of miniGame and the loop count in Start; buyBtn and playBtn need at least this
    /// many entries or playOrBuyBtn indexes past their end.
    /// </summary>
    int maxMiniGame = 4;
    /// <summary>
    /// Set by GUIKeyTrap before the handler runs; the Clicked handlers index miniGame with it.
    /// </summary>
    int selectedGame = -1;
    // Use this for initialization
    void Start() {
        mPanel = GameObject.FindGameObjectWithTag("MGMPanel");
        buttonBox = mPanel.transform.FindChild("ButtonBox").gameObject;

        float currScreenRatio = (float)Screen.width / (float)Screen.height;

        // A 768x1024 screen gives 0.75 and falls in this range.
        if ((currScreenRatio > 0.74f) && (currScreenRatio < 0.76f))
        {
            BoxCollider boxC = mPanel.GetComponent<BoxCollider>();
            boxC.center = new Vector3(boxC.center.x, 50, boxC.center.z);
            boxC.size = new Vector3(boxC.size.x, 800, boxC.size.z);

            UIPanel mPan = buttonBox.GetComponent<UIPanel>();
            mPan.clipRange = new Vector4(0, 50, 700, 800);
        }

        miniGame = new GameObject[maxMiniGame];

        for (int i = 0; i < maxMiniGame; i++)
        {
            // Index 0 maps to MiniGame1, the same offset MiniGameKeyHook removes when it passes
            // tmp - 1.
            miniGame[i] = GameObject.Find("MiniGame" + (i + 1));
            playOrBuyBtn(i);
        }
    }
    public void GUIKeyTrap(string Btn_Name, int gameNumber) // вся кнопковая обработка отсюда идет
    {
        selectedGame = gameNumber;
        // A button named "PlayBtn" invokes PlayBtnClicked; names with no matching public method do
        // nothing and play no sound.
        System.Reflection.MethodInfo mi = this.GetType().GetMethod(Btn_Name + "Clicked");
        if (mi != null)
        {
            audioSettings.thisScript.playButtonsSound();
            mi.Invoke(this, System.Type.EmptyTypes);
        }
    }

    void playOrBuyBtn(int nomBut)
    {
        bool isBuy;
        //первый всегда открыт
        if (nomBut == 0)
        {
            // Game 1 (index 0) is free, so its saved purchase flag is never read.
            playBtn[nomBut].SetActive(true);
            buyBtn[nomBut].SetActive(false);
        }
        else
        {
            // Purchase flags are keyed by the one-based game number, the same key tryBuyGame
            // writes.
            isBuy = Load.LoadBool(settings.keyBuyGame + (nomBut + 1));

            if (isBuy)
            {
                playBtn[nomBut].SetActive(true);
                buyBtn[nomBut].SetActive(false);
            }
            else
            {
                buyBtn[nomBut].SetActive(true);
                playBtn[nomBut].SetActive(false);
            }
        }
    }

    public void BuyBtnClicked()
    {
        tryBuyGame();
    }

    public void PlayBtnClicked()
    {
        string scenName = miniGame[selectedGame].GetComponent<MiniGameObj>().gameSceneName;

        // A game whose scene name was left empty does nothing on Play.
        if (scenName != string.Empty)
        {
            gui.SaveBeforeChengeScene();
            playerProperties.myProp.isPlayingGame = true;
            playerProperties.myProp.savePlayerProps();
            audioSettings.thisScript.playMGBackgroundSound();
            Application.LoadLevel(scenName);
        }
    }

    public void CloseBtnClicked()
    {
        gui.SaveBeforeChengeScene();
        playerProperties.myProp.isMiniGames = false;
        // Loads the first scene in the build list.
        Application.LoadLevel(0);
    }

    // Update is called once per frame
    void Update() {

    }

    void tryBuyGame()
    {
        int mon = miniGame[selectedGame].GetComponent<MiniGameObj>().price;

        // With 100 coins and a price of 60, 40 remain and are saved before the purchase flag; with
        // 50 coins the warning is shown and nothing is saved.
        if (playerProperties.myProp.kolMonet >= mon)
        {
            playerProperties.myProp.kolMonet -= mon;
            Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);

            Save.SaveBool(settings.keyBuyGame + (selectedGame + 1), true);

            settings.updateKeychainCoins();
            settings.updateKeychainAllGame();

            // Redraws only the bought game's buttons, so Play replaces Buy.
            playOrBuyBtn(selectedGame);
        }
        else
        {
            GUIcontroller.thisScript.ShowWarningMsg();
        }
    }
}
