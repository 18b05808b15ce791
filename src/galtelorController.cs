/*
 * Runs a rotate-the-tiles picture puzzle. Each round picks a random, not yet used texture from
 * Resources/galtelorBigPic and cuts it into a 4x3 grid of 200-pixel tiles, each shown with a
 * random quarter-turn. Tile clicks in rotateTexture call proveritPuzzl, which wins once no tile is
 * turned. FixedUpdate counts play time against gameTime and ends the round on timeout. Used
 * pictures, the best time and coins persist through Save/Load.
 */
using UnityEngine;

public class galtelorController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake so other scripts' click handlers can reach the live controller through it.
	/// </summary>
	public static galtelorController thisScript;
	
	public static string keyOpenPuzzle = "keyOpenPuzzle";
	
	public UIPanel resultPlashka;
	public UILabel labTime;
	public UILabel labResult;
	public UILabel labMaxHeight;
	public UILabel labMyTime;
	public double gameTime;
	public int kolCoinsForWin;
	public int ptRadostForWin;
	[HideInInspector]
	public bool isEndGame = false;
	
	Object[] bigPicObjArray;
	int randomPicNumb;
	/// <summary>
	/// Holds the previous round's picture index; the large start value lets the first round pick
	/// index 0 as well.
	/// </summary>
	int oldPicNumb = 1000000;
	double myTime;
	Texture2D myText;
	
	void Awake(){
		thisScript = this;
	}
	// Use this for initialization
	void Start () {
		bigPicObjArray = Resources.LoadAll("galtelorBigPic/");
		resultPlashka = GameObject.Find("resultPanel").GetComponent<UIPanel>();
		labTime = GameObject.Find("labTime").GetComponent<UILabel>();
		labResult = GameObject.Find("labResult").GetComponent<UILabel>();
		labMaxHeight = GameObject.Find("labMaxTime").GetComponent<UILabel>();
		labMyTime = GameObject.Find("labYourTime").GetComponent<UILabel>();
		newPuzzle();
	}
	
	public void restartPuzzle () {
		Application.LoadLevel("puzzleGaltelor");
	}
	
	// новая пазл
	public void newPuzzle () {
		Debug.Log("newPuzzle()");
		myTime = 0;
		hideResult();
		isEndGame = false;
		
		// Runs before the pick so that, once every picture is marked used, the flags are cleared
		// and the loop below has candidates again.
		proverkaOpenedPuzzle();
		bool genernatePicNumb = true;
		while (genernatePicNumb) {
			// Retries until the index is unused and differs from last round's; e.g. with 5
			// pictures, 0 and 1 used and last pick 2, only 3 or 4 is accepted and then flagged as
			// used.
			randomPicNumb = Random.Range(0, bigPicObjArray.Length);
			if ((!Load.LoadBool(keyOpenPuzzle+randomPicNumb))&&(randomPicNumb != oldPicNumb)) {
				genernatePicNumb = false;
				Save.SaveBool(keyOpenPuzzle+randomPicNumb, true);
			}
		}
		oldPicNumb = randomPicNumb;
		
		myText = (Texture2D)bigPicObjArray[randomPicNumb];
		loadPicsInCells();
	}
	
	// загрузить в клетки кусочки из большой картинки
	void loadPicsInCells () {
	for (int i=0; i<4; i++)
	{
		for (int j=0; j<3; j++) {
			// Row i=0 goes to cells named cell3j, so texture row 0, the bottom in GetPixels
			// coordinates, lands in the cell3 row and row 3 lands in the cell0 row.
			GameObject cell = GameObject.Find("cell"+(3-i)+j);
			UITexture tex = cell.GetComponentInChildren<UITexture>();
			// Tile (i,j) starts at pixel (j*200, i*200); e.g. i=1, j=2 gives
			// Rect(400,200,200,200), so the source must be at least 600 wide and 800 high.
			tex.mainTexture = getTexFromTexByRect(myText, new Rect(j*200,i*200,200,200));
			// Integer Range excludes 4, so the start angle is 0, 90, 180 or 270; 0 means that tile
			// starts already solved.
			tex.gameObject.transform.localEulerAngles = new Vector3(0, 0, 90*Random.Range(0,4));
		}
	}
	}
	
	// получить часть текстуры по прямоугольнику
    Texture2D getTexFromTexByRect (Texture2D texForCut, Rect rectForCut) {
		// Copies the block's pixels into a new texture; Apply uploads them, and Point filtering
		// keeps tile edges from blurring.
		Color[] arrayCol = texForCut.GetPixels((int)rectForCut.x, (int)rectForCut.y, (int)rectForCut.width, (int)rectForCut.height);
		Texture2D tex = new Texture2D((int)rectForCut.width,(int)rectForCut.height);
		tex.filterMode = FilterMode.Point;
		tex.SetPixels(arrayCol);
		tex.Apply();
		return tex;
	}
	
	// проверка пазла на правильность
	public void proveritPuzzl () {
		int kolFull = 0;
		for (int i=0; i<4; i++)
	{
		for (int j=0; j<3; j++) {
			GameObject cell = GameObject.Find("cell"+(3-i)+j);
			UITexture tex = cell.GetComponentInChildren<UITexture>();
			// Counts tiles whose z rotation is above 1 degree; the puzzle is won only when this
			// count stays zero.
			if (tex.transform.localEulerAngles.z>1) {
				kolFull++;
			}
		}
	}
	if (kolFull == 0) {
			gameWin();
		}
	}
	
	// пазл собран
	void gameWin () {
			labResult.text = "You win!!!";
		// Runs before zapolnitResults so the result labels already show the updated best time.
		if (myTime < Load.LoadFloat(settings.keyMinTimePuzzle)) {
			Save.SaveFloat(settings.keyMinTimePuzzle, (float)myTime);
		}
			zapolnitResults();
			isEndGame = true;
			// The panel appears one second later, while isEndGame already stops the timer and
			// blocks further tile clicks.
			Invoke("showResult", 1.0f);
		
			playerProperties.myProp.kolMonet += kolCoinsForWin;
			// Coins are saved and pushed to the keychain; radost is changed in memory only here.
			Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
			settings.updateKeychainCoins();
			playerProperties.myProp.radost += ptRadostForWin;
	}
	
	void zapolnitResults(){
		// Splits whole seconds into parts; e.g. 125.7 gives 0 h, 2 min, 5 s and shows 02:05. Hours
		// are computed but not displayed.
		int hour = (int)myTime / 3600;
		int minute = ((int)myTime - hour*3600)/60;
		int second = (int)myTime - hour*3600 - minute*60;
		labMyTime.text = string.Format("Your time:  {0:D2}:{1:D2}",minute,second ) ;
		
		float pubMinTime = Load.LoadFloat(settings.keyMinTimePuzzle) ;
		hour = (int)pubMinTime / 3600;
		minute = ((int)pubMinTime - hour*3600)/60;
		second = (int)pubMinTime - hour*3600 - minute*60;
		labMaxHeight.text = string.Format("Min time:  {0:D2}:{1:D2}",minute,second ) ;
	}
	
	void showResult () {
		Debug.Log("resultPlashka.alpha = 1.0f");
		resultPlashka.alpha = 1.0f;
	}
	void hideResult () {
		Debug.Log("resultPlashka.alpha = 0.0f");
		resultPlashka.alpha = 0.0f;
	}
	
	// проверка заполнения всех пазлов
	void proverkaOpenedPuzzle() {
	int kolNotOpened = 0;
		for (int i=0; i<bigPicObjArray.Length; i++) {
			if (!Load.LoadBool(keyOpenPuzzle+i)) {
				kolNotOpened++;
			}
		}
		
		if (kolNotOpened == 0) {
			for (int i=0; i<bigPicObjArray.Length; i++) {
				Save.SaveBool(keyOpenPuzzle+i, false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate(){
		if (!isEndGame) {
		// Time.deltaTime inside FixedUpdate returns the fixed step, so this adds play time once
		// per physics step.
		myTime += Time.deltaTime;
			if (myTime >= gameTime) {
				// Clamping to gameTime makes the remaining-time label read 00:00 when time runs
				// out.
				myTime = gameTime;
				gameOver();
			}
		zapolnTimeLab();
		}
	}
	
	void zapolnTimeLab(){
		// Shows remaining rather than elapsed time, truncated to whole seconds.
		double oneTime = gameTime - myTime;
		int hour = (int)oneTime / 3600;
		int minute = ((int)oneTime - hour*3600)/60;
		int second = (int)oneTime - hour*3600 - minute*60;
	labTime.text = string.Format("Time:  {0:D2}:{1:D2}",minute,second ) ;
	}
	
	void gameOver () {
		Debug.Log("gameOver()");
		labResult.text = "Game over!!!";
		zapolnitResults();
		isEndGame = true;
		showResult();
	}
}
