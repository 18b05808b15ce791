/*
 * Runs the pet character in a Unity scene. It picks the body model from the saved level and turns
 * touches into taps, strokes and item drags. It also plays idle animations with desire clouds,
 * teleports the pet between rooms and redraws dirt on its skin. Each frame Update reads the
 * animator's current state and clears the matching bools so each transition fires once, then
 * handles touch phases Began, Moved and Ended, and finally refreshes the dirt. Game state is
 * shared through playerProperties.myProp: stats, coins, the idle timer, and the wash, menu and
 * ball flags. Dirt lives in 30 mask pieces cut out by skinMap; DirtVisual edits them and rebuilds
 * a 64×64 texture for the preview.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Expects its first child to carry the Animator, and the scene to hold objects named
/// collider_hand_r, collider_head, collider_body, collider_shin_l, collider_shin_r, collider_hip_l
/// and collider_hip_r, which Update raycasts by name.
/// </summary>
public class upravleniePlayer : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the latest instance; reads before then return null.
	/// </summary>
	public static upravleniePlayer thisScr;
	/// <summary>
	/// Changed only by movePlayerLeft and movePlayerRight, which keep it in the range 0 to 4.
	/// </summary>
	public int nomKom; //число соббвтсвует комантае, в которой находится эндермен, идёт отсчёт слева направо
	public float skorostPerem; //скорость перемещения эндермена из комнаты в комнату
	public GameObject ballPrefab;
	public GameObject particleVzriv; //частицы, появляющиеся при перемещении эндермена
	public GameObject particleVzriv2; //частицы, появляющиеся при перемещении эндермена с его месте
	public GameObject particleForWashing;
	/// <summary>
	/// Bounds for randTimeBezd, the idle time that must pass before FixedUpdate starts an idle
	/// animation; a new value is drawn after each one.
	/// </summary>
	public float minTimeBezd, maxTimeBezd;
	/// <summary>
	/// Animator bool names indexed by idle animation number; index 4 can be returned by
	/// viborOblaka, so the array needs at least five entries.
	/// </summary>
	public string[] bezdAnimNameArr;
	/// <summary>
	/// The chances are percentages compared with Random.Range(0, 100), so 30 means a 30% chance;
	/// the matching kolCoins fields are the amounts added.
	/// </summary>
	public int probGiveCoinsFiveYes;
	public int kolCoinsFiveYes;
	public int probGiveCoinsTouch;
	public int kolCoinsTouch;
	public GameObject enderLittle;
	public GameObject enderMiddle;
	public GameObject enderBig;
	/// <summary>
	/// Mouth position for each vozrast; a dragged food or drink within 0.3 units of it counts as
	/// held to the mouth.
	/// </summary>
	private Vector2[] mouthPoint = new Vector2[]{new Vector2(8.4f, 0.9f), new Vector2(8.4f, 1.2f), new Vector2(8.4f, 1.67f)};
	/// <summary>
	/// Height of the teleport particles for each vozrast.
	/// </summary>
	private float[] particleY = new float[]{0.8f, 1f, 1.2f};

    [HideInInspector]
	public Animator myAnimator;
    /// <summary>
    /// vozrast is 0, 1 or 2, chosen in Awake from the saved level and raised by vzroslenie; it
    /// indexes mouthPoint and particleY and matches the active model.
    /// </summary>
    [HideInInspector]
	public int vozrast;
    /// <summary>
    /// Tap candidates for head, body and shin set on touch Began; the Ended branch turns one into a
    /// strike only if the touch lasted at most 0.1 s since startTBTime.
    /// </summary>
    private bool isTBH, isTBB, isTBF;
    /// <summary>
    /// Dirt from 0 to 100 maps onto dirtStateCount stages, and each stage adds artefactCount dirt
    /// pixels to every piece of a skinMap row.
    /// </summary>
    public int dirtStateCount = 5;
    public int artefactCount = 2;
    /// <summary>
    /// True while the dragged item was last within 0.3 of the mouth; lets the Ended branch eat or
    /// drink even if the animator has not yet entered waiting_food.
    /// </summary>
    private bool isFoodNear;

    /// <summary>
    /// Each Vector4 is a rect (x, y, width, height) in a 64×64 skin texture. cutSkin and
    /// sobratSkinIzArr walk it row by row, so a piece's list index is row × 6 + column. DirtVisual
    /// measures a row's dirt stage from its column 3 only.
    /// </summary>
    public Vector4[,] skinMap = new Vector4[5,6]{{new Vector4(8,56,8,8),new Vector4(8,40,8,8),new Vector4(0,48,8,8),new Vector4(8,48,8,8),new Vector4(16,48,8,8),new Vector4(24,48,8,8)},
                                            {new Vector4(43,62,2,2),new Vector4(43,30,2,2),new Vector4(41,32,2,30),new Vector4(43,32,2,30),new Vector4(45,32,2,30),new Vector4(47,32,2,30)},
                                            {new Vector4(4,35,8,4),new Vector4(4,21,8,4),new Vector4(0,25,4,10),new Vector4(4,25,8,10),new Vector4(12,25,4,10),new Vector4(16,25,8,10)},
                                            {new Vector4(34,62,2,2),new Vector4(34,30,2,2),new Vector4(32,32,2,30),new Vector4(34,32,2,30),new Vector4(36,32,2,30),new Vector4(38,32,2,30)},
                                            {new Vector4(52,47,8,9),new Vector4(52,47,8,9),new Vector4(52,47,8,9),new Vector4(52,47,8,9),new Vector4(52,47,8,9),new Vector4(52,47,8,9)}};

    /// <summary>
    /// Threshold compared with playerProperties.myProp.timeBezdeistv in FixedUpdate.
    /// </summary>
    private double randTimeBezd;
    private double startTBTime;
    private GameObject currentFood;
    private GameObject brush;
    private GameObject brushCollider; //этот объект используется для рсчета коллайдера щётки при взаимодействии с собой
    private GameObject currentDrink;

	private Vector3 curTouchScreenPoint; //текущие координаты точки косания экрана
	private Vector3 curTouchWorldPosition; //координаты точки касания в игре
	private ArrayList arrChastiTela; //массив с текстурами для всех частей тела, формируется на основании текстуры скина(для отображения грязи)
	private ArrayList arrChastiTelaDirty; //массив с текстурами для всех частей тела, формируется на основании текстуры грязи(для отображения анимации грязи)
	private Texture2D dirtSkin; //the last composed dirty skin
	/// <summary>
	/// Set whenever a cloud is shown; Update hides the cloud once the animator is back in idle2 and
	/// no cloud-related bool is still pending.
	/// </summary>
	public bool isOblako;
	public bool needStopSpeeking; //флаг нужно ли остановить проигрывание анимации разговора после того, как закончилась озвучка
	private GameObject enderMesh;

	void  Awake ()  {
		thisScr = this;
		// Every animation call in this class goes through this Animator, so the first child must
		// have one.
		myAnimator=transform.GetChild(0).GetComponent<Animator>();
        randTimeBezd = UnityEngine.Random.Range(minTimeBezd, maxTimeBezd);
		int kolKamer=PlayerPrefs.GetInt(settings.curentRoom);
		// The saved room is folded into 1..10: below 1 becomes 1, and 10 is subtracted until it is
		// at most 10. For example, 23 gives 3, and x = (3 − 1) × 4.2 = 8.4.
		if(kolKamer<1) kolKamer=1;
		while(kolKamer>10) kolKamer-=10;
		gameObject.transform.position=new Vector3((kolKamer-1)*4.2f, 0, 0);
		arrChastiTela=new ArrayList();
		arrChastiTelaDirty=new ArrayList();

		// A saved sleeping flag starts the sleeping state directly at normalized time 0.
		if(Load.LoadBool(settings.keyIsSleeping)){
			myAnimator.Play("sleeping",0,0);
		}

		// Exactly one of the three models stays active. Level 4 gives vozrast 0, levels 5 to 9
		// give 1, and level 10 and up gives 2.
		if(Load.LoadInt(settings.keyMyLevel)<5){
			vozrast=0;
			enderLittle.SetActive(true);
			enderMiddle.SetActive(false);
			enderBig.SetActive(false);
		}else if(Load.LoadInt(settings.keyMyLevel)<10){
			vozrast=1;
			enderMiddle.SetActive(true);
			enderLittle.SetActive(false);
			enderBig.SetActive(false);
		}else{
			vozrast=2;
			enderBig.SetActive(true);
			enderLittle.SetActive(false);
			enderMiddle.SetActive(false);
		}

		CloudController.FindEnderSHead();
	}

	/// <summary>
	/// Only levels exactly 5 and 10 swap models; at any other level the call only logs.
	/// </summary>
	public void vzroslenie(){ //анимирование взрослоения эндермена
		Debug.Log("vzroslenie");
		if(playerProperties.myProp.myLevel==5){
			vozrast=1;
			enderLittle.SetActive(false);
			enderMiddle.SetActive(true);
		}else if(playerProperties.myProp.myLevel==10){
			vozrast=2;
			enderMiddle.SetActive(false);
			enderBig.SetActive(true);
		}
	}

	public void setAnimHangry() { //анимация голода
		myAnimator.SetBool("hangry", true);
	}

	/// <summary>
	/// Shows cloud 4 with its sound. isOblako lets Update hide the cloud after the no animation
	/// ends, idle2 is reached and the no bool has been cleared.
	/// </summary>
	public void setAnimNo(){
		myAnimator.SetBool("abort_anim", true);
		myAnimator.SetBool("no", true);
		
		int kakoeOblako=4;
		CloudController.ShowDesire(kakoeOblako);
		audioSettings.thisScript.playCloudSound();
		isOblako=true;
	}

	public void butSleep() {
	}

	/// <summary>
	/// Acts only in the frame a touch begins. The screen point takes its depth from the plane z =
	/// −1, so ScreenToWorldPoint places the drink on that plane, 0.1 above the finger; Update then
	/// drags it while curentRoom is 23.
	/// </summary>
	public void  createDrink ( int nomDrink )  {
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				curTouchScreenPoint=new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, Camera.main.WorldToScreenPoint(new Vector3(0, 0, -1)).z);
				curTouchWorldPosition=Camera.main.ScreenToWorldPoint(curTouchScreenPoint);
				currentDrink=(GameObject)Instantiate(foodController.thisScript.drinkPrefabs[nomDrink], new Vector3(curTouchWorldPosition.x, curTouchWorldPosition.y+0.1f, -1), Quaternion.identity);
				myAnimator.SetBool("abort_anim", true);
			}
		}
	}

	/// <summary>
	/// Same placement as createDrink, but takes the prefab from foodPrefabs into currentFood, which
	/// Update drags while curentRoom is 13.
	/// </summary>
	public void  createFood ( int nomFood )  {
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				curTouchScreenPoint=new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, Camera.main.WorldToScreenPoint(new Vector3(0, 0, -1)).z);
				curTouchWorldPosition=Camera.main.ScreenToWorldPoint(curTouchScreenPoint);
				currentFood=(GameObject)Instantiate(foodController.thisScript.foodPrefabs[nomFood], new Vector3(curTouchWorldPosition.x, curTouchWorldPosition.y+0.1f, -1), Quaternion.identity);
				myAnimator.SetBool("abort_anim", true);
			}
		}
	}

	/// <summary>
	/// Places two objects under the same finger: the visible brush on the z = −1 plane and the
	/// collider object on the z = 0 plane. isWash blocks stroking and taps until the touch ends and
	/// both objects are destroyed.
	/// </summary>
	public void  createShowerBrush () { //создаёт щётку для мытья
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				curTouchScreenPoint=new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, Camera.main.WorldToScreenPoint(new Vector3(0, 0, -1)).z);
				curTouchWorldPosition=Camera.main.ScreenToWorldPoint(curTouchScreenPoint);
				brush=(GameObject)Instantiate(foodController.thisScript.brushPrefab, new Vector3(curTouchWorldPosition.x, curTouchWorldPosition.y, -1), Quaternion.identity);

				curTouchScreenPoint=new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0)).z);
				curTouchWorldPosition=Camera.main.ScreenToWorldPoint(curTouchScreenPoint);
				brushCollider=(GameObject)Instantiate(foodController.thisScript.brushColliderPrefab, new Vector3(curTouchWorldPosition.x, curTouchWorldPosition.y, 0), Quaternion.identity);
				playerProperties.myProp.isWash=true;
				myAnimator.SetBool("abort_anim", true);
			}
		}
	}

	void  FixedUpdate () {
		// Fires once the idle timer reaches randTimeBezd; the timer itself is advanced elsewhere
		// and reset by touches.
		if(playerProperties.myProp.timeBezdeistv>=randTimeBezd){
			int randomAnim=0;
			bool next=true;
			while(next){
				// The int overload of Random.Range excludes its upper bound, so the pick runs from
				// 0 to Length − 2; a 0 becomes 1 half the time.
				randomAnim=UnityEngine.Random.Range(0, bezdAnimNameArr.Length-1);
				if(randomAnim==0 && UnityEngine.Random.Range(0, 100)<50) randomAnim=1;
				next=false;
				// Redraws when 2 is picked while sitost is above its threshold, 3 while tonus is
				// above, or 0 while either is below. Each threshold is the level's value / 100 × a
				// percent; for example, 200 / 100 × 30 = 60.
				if(randomAnim==2 && playerProperties.myProp.sitost>playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogSitostiProcForMG_Slip ||
					randomAnim==3 && playerProperties.myProp.tonus>playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogTonusaProcForMG ||
					randomAnim==0 && playerProperties.myProp.sitost<playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogSitostiProcForMG_Slip ||
					randomAnim==0 && playerProperties.myProp.tonus<playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogTonusaProcForMG
					){
					next=true;
				}
			}

			randomAnim=viborOblaka(randomAnim); //выбирает запрос, который отображается в случае анимации безделья
			// viborOblaka may turn 1 into 4, so the sound and the animator bool follow the
			// returned number.
			if(randomAnim==1){
				audioSettings.thisScript.playZevaet();
			}else if(randomAnim==3){
				audioSettings.thisScript.playVzdihaet();
			}
			myAnimator.SetBool(bezdAnimNameArr[randomAnim], true);
			// A fresh wait is drawn and the timer reset, so the next idle animation needs another
			// full wait.
			randTimeBezd=UnityEngine.Random.Range(minTimeBezd, maxTimeBezd);
			playerProperties.myProp.timeBezdeistv=0;
		}
	}

	private int viborOblaka(int nomAnim){  //выбирает запрос, который отображается в случае анимации безделья
        // Animation 2 shows cloud 3 and 3 shows cloud 4. For 1 the result depends on needs and
        // dirt, and any other number shows no cloud.
        int whatCloud = 0;
        if (nomAnim == 2){
            whatCloud = 3;
        }
        else if (nomAnim == 3){
            whatCloud = 4;
        }
        else if (nomAnim == 1) {
			bool naUroveneCherti=false;
            // A need is low when its stat is below (level value / 100) × its porog percent. Any
            // low need, or any dirt slot at exactly 100, switches animation 1 to 4 and picks a
            // cloud.
            if (playerProperties.myProp.tonus<playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogTonusa ||
                playerProperties.myProp.sitost<playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogSitosti ||
                playerProperties.myProp.radost<playerProperties.myProp.radostPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogRadosti){ 
				naUroveneCherti=true;
			}

			for(int i=0; i<6; i++){
				if(playerProperties.myProp.dirtyArray[i]==100f){
					naUroveneCherti=true;
					break;
				}
			}

			if(naUroveneCherti){
				nomAnim=4;
				// The start cloud is random in 1..4. The loop steps upward, wrapping from 4 to 1,
				// past clouds that don't fit: 4 needs tonus not above threshold, 3 sitost not
				// above, 2 radost not above and tonus not below, 1 some dirt slot at 100 or more.
				// Example: starting at 3 with sitost high moves to 4; high tonus moves it to 1; no
				// dirt moves it to 2, which stays if radost is low.
				whatCloud = UnityEngine.Random.Range(1, 5);
				bool prodolzat = true;
				while(prodolzat){
					bool demonstriruemGryaz=false;
					if(whatCloud==1){
						for(int i=0; i<6; i++){
							if(playerProperties.myProp.dirtyArray[i]>=100f){
								demonstriruemGryaz=true;
								break;
							}
						}
					}
					if(whatCloud==4 && playerProperties.myProp.tonus>playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogTonusa ||
						whatCloud==3 && playerProperties.myProp.sitost>playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogSitosti ||
						whatCloud==2 && playerProperties.myProp.radost>playerProperties.myProp.radostPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogRadosti ||
						whatCloud==2 && playerProperties.myProp.tonus<playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel-1]/100f*playerProperties.myProp.porogTonusa ||
						whatCloud==1 && !demonstriruemGryaz
					){
						whatCloud++;
						if(whatCloud>4) whatCloud=1;
					}else{
						prodolzat=false;
					}
				}
			}else{ //если никакого затруднения нету, то ничего и не показываем
				whatCloud=0;
			}
        }else{
            whatCloud = 0;
        }

		// Cloud 0 means there is nothing to ask for, so no cloud or sound is shown.
		if(whatCloud>0){ //если есть необходимость показать что-то, то анимируем облака
			isOblako=true;
			CloudController.ShowDesire(whatCloud);
			audioSettings.thisScript.playCloudSound();
		}

		// Returns the animation number, which is 4 instead of 1 when a need or dirt cloud was
		// chosen.
		return nomAnim;
	}

	void  Update () {
		// Waits until the animator has actually entered speaking before sending off_speaking; sent
		// while still in idle2, the flag would be cleared later in this same frame.
		if(needStopSpeeking){
			if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("speaking")){
				Debug.Log("needStopSpeeking="+needStopSpeeking+" speaking="+myAnimator.GetCurrentAnimatorStateInfo(0).IsName("speaking"));
				needStopSpeeking=false;
				stopAnimSpeaking();
			}
		}
		// idle2 is the reset point: the interrupt bools are cleared here, and a shown cloud is
		// hidden only if no bool that shows one is still pending.
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle2")){
			myAnimator.SetBool("off_speaking", false);
			
			myAnimator.SetBool("abort_anim", false);
			
			myAnimator.SetBool("stop_anim", false);

			if(this.isOblako && !myAnimator.GetBool("yawn") && !myAnimator.GetBool("hangry") && !myAnimator.GetBool("tired") && !myAnimator.GetBool("no") && !myAnimator.GetBool("point_cloud")){ //убираем облако, если оно есть
				isOblako=false;
				CloudController.ShowDesire(0);
			}
		}

		// Each one-shot bool is cleared as soon as the animator enters its state, so it does not
		// stay set after the transition it triggered.
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("yawn")){
			myAnimator.SetBool("yawn", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("give_a_five_main")){
			myAnimator.SetBool("give_a_five_main", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("give_a_five_yes")){
			myAnimator.SetBool("give_a_five_yes", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("eating")){
			myAnimator.SetBool("eating", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("strike_head")){
			myAnimator.SetBool("strike_head", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("strike_body")){
			myAnimator.SetBool("strike_body", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("strike_foot")){
			myAnimator.SetBool("strike_foot", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("ball_strike_head")){
			myAnimator.SetBool("ball_strike_head", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("ball_strike_body")){
			myAnimator.SetBool("ball_strike_body", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("ball_strike_legs")){
			myAnimator.SetBool("ball_strike_legs", false);
		}

		// Entering eating also drops waiting_food, which the drag code sets near the mouth.
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("eating")){
			myAnimator.SetBool("waiting_food", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("go_to_sleep")){
			myAnimator.SetBool("go_to_sleep", false);
		}

		// Waking stops all sounds, which also ends the snoring started further below.
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up")){
			audioSettings.thisScript.stopAllSounds();
			myAnimator.SetBool("wake_up", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("sleeping")){
			myAnimator.SetBool("sleeping", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("no")){
			myAnimator.SetBool("no", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("hangry")){
			myAnimator.SetBool("hangry", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("tired")){
			myAnimator.SetBool("tired", false);
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("point_cloud")){
			myAnimator.SetBool("point_cloud", false);
		}
		
		// The isStart flags keep these sounds from restarting every frame while the state lasts.
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("give_a_five_no") && !audioSettings.thisScript.isStartVzdoh){
			audioSettings.thisScript.playVzdihaet();
		}

		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("stretch") && !audioSettings.thisScript.isStartZevat && !playerProperties.myProp.isMagazin){
			audioSettings.thisScript.playZevaet();
		}
		
		// Laughter follows touch_body: it starts when the animator enters the state, and all
		// sounds stop once it leaves.
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("touch_body") && !audioSettings.thisScript.isStartSmeh){
			audioSettings.thisScript.playSmehSound();
		}else if(!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("touch_body") && audioSettings.thisScript.isStartSmeh){
			audioSettings.thisScript.stopAllSounds();
		}

		// mood flips between 1 and 2 around porogRadostiProcForAnim. A value equal to the
		// threshold leaves it as is, and other mood values are not changed here.
		if(playerProperties.myProp.radost<playerProperties.myProp.porogRadostiProcForAnim && myAnimator.GetInteger("mood")==1){
			myAnimator.SetInteger("mood", 2);
		}else if(playerProperties.myProp.radost>playerProperties.myProp.porogRadostiProcForAnim && myAnimator.GetInteger("mood")==2){
			myAnimator.SetInteger("mood", 1);
		}

		if(!audioSettings.thisScript.isStartHrap){
			if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("sleeping") && !playerProperties.myProp.isMagazin){
				audioSettings.thisScript.playHrapSound();
			}
		}

		// Touch is ignored while the wardrobe or mini games are open; the dirt refresh at the end
		// of Update still runs.
		if(!playerProperties.myProp.isWardrobe && !playerProperties.myProp.isMiniGames){

			if (Input.touchCount > 0) {
				RaycastHit hit;

				// On Began the idle timer is reset and colliders are checked in the order hand,
				// head, body, shins. The first hit wins, so a ray through both hand and head
				// counts only as the hand.
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					if(!TrainerScript.thisScr.training){
						playerProperties.myProp.setTimeBezdZero();
						Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
						if(!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("go_to_sleep") &&
							!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up")){
							if(GameObject.Find("collider_hand_r").collider.Raycast(ray, out hit, 100.0f)){
								// A hand touch matters only during give_a_five_main. The coin roll
								// succeeds when Random.Range(0, 100) is below
								// probGiveCoinsFiveYes.
								if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("give_a_five_main")){
									audioSettings.thisScript.playYahoo();
									myAnimator.SetBool("give_a_five_yes", true);
									if(UnityEngine.Random.Range(0, 100)<probGiveCoinsFiveYes){
										playerProperties.myProp.kolMonet+=kolCoinsFiveYes;
										settings.updateKeychainCoins();
									}
								}
							}else if(GameObject.Find("collider_head").collider.Raycast(ray, out hit, 100.0f)){
								// Head, body and shin only mark a tap candidate and its start
								// time; whether it becomes a strike is decided on Ended.
								isTBH=true;
								startTBTime=Time.time;
							}else if(GameObject.Find("collider_body").collider.Raycast(ray, out hit, 100.0f)){
								isTBB=true;
								startTBTime=Time.time;
							}else if(GameObject.Find("collider_shin_l").collider.Raycast(ray, out hit, 100.0f) ||
								GameObject.Find("collider_shin_r").collider.Raycast(ray, out hit, 100.0f)){
								isTBF=true;
								startTBTime=Time.time;
							}
						}
					}
				}
			}

			if (Input.touchCount > 0) {
				// Any movement drops the head tap candidate. Stroking is skipped while washing or
				// while a food or drink is being placed.
				if(Input.GetTouch(0).phase == TouchPhase.Moved){
					isTBH=false;
					playerProperties.myProp.setTimeBezdZero();
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					if(!playerProperties.myProp.isWash && !playerProperties.myProp.isFoodClick && !playerProperties.myProp.isDrinkClick){
						if(!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("go_to_sleep") &&
							!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up")
							&& !TrainerScript.thisScr.training){ //если анимация "засыпание"или "просыпание" не проигрывается
							RaycastHit hit;
							if(GameObject.Find("collider_head").collider.Raycast(ray, out hit, 100.0f)){
								if(!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("touch_head")){
									// stop_anim is raised only while the animator is not yet in
									// touch_head, breaking off the current animation once rather
									// than on every move frame.
									myAnimator.SetBool("stop_anim", true);
								}
								myAnimator.SetBool("touch_head", true);
								myAnimator.SetBool("touch_body", false);
								myAnimator.SetBool("touch_legs", false);
							}else if(GameObject.Find("collider_body").collider.Raycast(ray, out hit, 100.0f)){
								if(!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("touch_body")){
									myAnimator.SetBool("stop_anim", true);
								}
								myAnimator.SetBool("touch_body", true);
								myAnimator.SetBool("touch_head", false);
								myAnimator.SetBool("touch_legs", false);
							}else if(GameObject.Find("collider_shin_r").collider.Raycast(ray, out hit, 100.0f) ||
								GameObject.Find("collider_shin_l").collider.Raycast(ray, out hit, 100.0f) ||
								GameObject.Find("collider_hip_r").collider.Raycast(ray, out hit, 100.0f) ||
								GameObject.Find("collider_hip_l").collider.Raycast(ray, out hit, 100.0f)){
								if(!myAnimator.GetCurrentAnimatorStateInfo(0).IsName("touch_legs")){
									myAnimator.SetBool("stop_anim", true);
								}
								myAnimator.SetBool("touch_legs", true);
								myAnimator.SetBool("touch_body", false);
								myAnimator.SetBool("touch_head", false);
							}else{
								if(myAnimator.GetBool("touch_head")){
									myAnimator.SetBool("touch_head", false);
									giveCoinsForTouch(0);
								}
								if(myAnimator.GetBool("touch_body")){
									myAnimator.SetBool("touch_body", false);
									giveCoinsForTouch(1);
								}
								if(myAnimator.GetBool("touch_legs")){
									myAnimator.SetBool("touch_legs", false);
									giveCoinsForTouch(2);
								}
							}
						}
					}

					// Depth comes from the z = −1.5 plane, so dragged items follow the finger on
					// that plane.
					curTouchScreenPoint=new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, Camera.main.WorldToScreenPoint(new Vector3(0, 0, -1.5f)).z);
					curTouchWorldPosition=Camera.main.ScreenToWorldPoint(curTouchScreenPoint);
					if(GUIcontroller.thisScript.curentRoom==4 && brush!=null){ //перетаскивает щётку, когда игрок моется
						brush.transform.position= new Vector3(curTouchWorldPosition.x, curTouchWorldPosition.y+0.05f, -1.5f);

						// The collider object follows on the z = 0 plane, matching where
						// createShowerBrush placed it.
						curTouchScreenPoint=new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0)).z);
						curTouchWorldPosition=Camera.main.ScreenToWorldPoint(curTouchScreenPoint);
						brushCollider.transform.position= new Vector3(curTouchWorldPosition.x, curTouchWorldPosition.y, 0);
					}else if(GUIcontroller.thisScript.curentRoom==13 && currentFood!=null){ //перетаскивает предложенную еду
						currentFood.transform.position= new Vector3(curTouchWorldPosition.x, curTouchWorldPosition.y+0.1f, -1.5f);
						// Straight-line x/y distance to mouthPoint[vozrast]. For example, food at
						// (8.6, 1.0) with vozrast 0 gives √(0.04 + 0.01) ≈ 0.22, under 0.3, so
						// waiting_food is set.
						float dist=Mathf.Sqrt(Mathf.Pow(currentFood.transform.position.x-mouthPoint[vozrast].x, 2)+Mathf.Pow(currentFood.transform.position.y-mouthPoint[vozrast].y, 2));
						if(dist<0.3f){
							isFoodNear=true;
							myAnimator.SetBool("waiting_food", true);
						}else{
							isFoodNear=false;
							myAnimator.SetBool("waiting_food", false);
						}
					}else if(GUIcontroller.thisScript.curentRoom==23 && currentDrink!=null){ //перетаскивает предложенный напиток
						currentDrink.transform.position= new Vector3(curTouchWorldPosition.x, curTouchWorldPosition.y+0.1f, -1.5f);
						float dist=Mathf.Sqrt(Mathf.Pow(currentDrink.transform.position.x-mouthPoint[vozrast].x, 2)+Mathf.Pow(currentDrink.transform.position.y-mouthPoint[vozrast].y, 2));
						if(dist<0.3f){
							isFoodNear=true;
							myAnimator.SetBool("waiting_food", true);
						}else{
							isFoodNear=false;
							myAnimator.SetBool("waiting_food", false);
						}
					}
				
				}
			}

			if (Input.touchCount > 0) {
				// A release at most 0.1 s after Began counts as a tap, and only one candidate
				// fires, in the order head, body, foot. Each strike stops all sounds, plays the
				// tap, resets AudioGrab's play time and restarts the background source if it is
				// silent.
				if(Input.GetTouch(0).phase == TouchPhase.Ended){
					playerProperties.myProp.setTimeBezdZero();
					if(!playerProperties.myProp.isWash && !TrainerScript.thisScr.training){
						if((Time.time - startTBTime) <= 0.1f){
							if(isTBH){//strike head
								Debug.Log("strike Head");
								audioSettings.thisScript.stopAllSounds();
								audioSettings.thisScript.playTapSound();
								AudioGrab.thisScr.cliPlayTime=0;
								if(!audioSettings.thisScript.backgroundSource.isPlaying){
									audioSettings.thisScript.backgroundSource.Play();
								}
								myAnimator.SetBool("abort_anim", true);
								myAnimator.SetBool("strike_head", true);
								isTBH=false;
							}else if(isTBB){//strike body
								Debug.Log("strike body");
								audioSettings.thisScript.stopAllSounds();
								audioSettings.thisScript.playTapSound();
								AudioGrab.thisScr.cliPlayTime=0;
								if(!audioSettings.thisScript.backgroundSource.isPlaying){
									audioSettings.thisScript.backgroundSource.Play();
								}
								myAnimator.SetBool("abort_anim", true);
								myAnimator.SetBool("strike_body", true);
								isTBB=false;
							}else if(isTBF){//strike foot
								Debug.Log("strike foot");
								audioSettings.thisScript.stopAllSounds();
								audioSettings.thisScript.playTapSound();
								AudioGrab.thisScr.cliPlayTime=0;
								if(!audioSettings.thisScript.backgroundSource.isPlaying){
									audioSettings.thisScript.backgroundSource.Play();
								}
								myAnimator.SetBool("abort_anim", true);
								myAnimator.SetBool("strike_foot", true);
								isTBF=false;
							}
						}
						// All candidates are cleared after every release, whether or not a strike
						// fired, so a longer press never strikes later.
						isTBH=isTBB=isTBF=false;

						// Releasing while stroking ends the stroke and rolls for coins, the same
						// as sliding off the body.
						if(myAnimator.GetBool("touch_head")){
							myAnimator.SetBool("touch_head", false);
							giveCoinsForTouch(0);
						}

						if(myAnimator.GetBool("touch_body")){
							myAnimator.SetBool("touch_body", false);
							giveCoinsForTouch(1);
						}

						if(myAnimator.GetBool("touch_legs")){
							myAnimator.SetBool("touch_legs", false);
							giveCoinsForTouch(2);
						}
					}

					if (GUIcontroller.thisScript.curentRoom==4 && brush!=null) { //если мы в ванной комнате, опускаем щётку и убираем её
						myAnimator.SetBool("washing", false);
						Destroy(brush);
						Destroy(brushCollider);
						playerProperties.myProp.isWash=false;
					}else if(GUIcontroller.thisScript.curentRoom==13 && currentFood!=null){ //начинаем есть, если мы в столовом зале и еда была поднесена ко рту
						// Eats if the animator reached waiting_food or the item was last within
						// range; otherwise the item is destroyed and nothing is charged.
						if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("waiting_food") || isFoodNear){
							eating();
						}else{
							Destroy(currentFood);  //при убирании пальца еда удаляется
							isFoodNear=false;
						}
					}else if(GUIcontroller.thisScript.curentRoom==23 && currentDrink!=null){ //начинаем пить, если напиток был поднесён ко рту
						if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("waiting_food") || isFoodNear){
							drinking();
						}else{
							Destroy(currentDrink);  //при убирании пальца напиток удаляется
							isFoodNear=false;
						}
					}
				}
			}
		}

		if(arrChastiTela.Count==0){ //формируем массив с текстурами для отображения грязи
			DirtInit();
		}else{ //показываем грязь
			DirtVisual(0);
			DirtVisual(1);
			DirtVisual(2);
			DirtVisual(3);
			DirtVisual(4);
			DirtVisual(5);
		}
	}

	private void eating() { //включает анимацию еды, добавляет сытость
		audioSettings.thisScript.playSoundEating();
		myAnimator.SetBool("eating", true);
		// Price and satiety come from the arrays at GUIcontroller's selFoodNumb, so that index
		// must still match the food being held. The new balance is saved before the keychain is
		// updated.
		playerProperties.myProp.kolMonet-=foodController.thisScript.foodPriceArray[GUIcontroller.thisScript.selFoodNumb];
		Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins();
		playerProperties.myProp.sitost+=foodController.thisScript.foodSitostPtArray[GUIcontroller.thisScript.selFoodNumb];
		// uvDirtyTimeFood is multiplied by 60 before being added to timeDirty.
		playerProperties.myProp.timeDirty+=playerProperties.myProp.uvDirtyTimeFood*60;
		Destroy(currentFood);
		isFoodNear=false;
	}

	private void drinking() { //включает анимацию пития, увеличивает опредленное свойство в зависимости от напитка
		audioSettings.thisScript.playSoundDrink();
		myAnimator.SetBool("eating", true);
		playerProperties.myProp.kolMonet-=foodController.thisScript.drinkPriceArray[GUIcontroller.thisScript.selDrinkNumb];
		Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins();
		// Drinks 0 to 3 add to tonus, 4 adds to radost, and 5 adds to myLevel, which is saved. Any
		// other index is still charged but changes no stat.
		switch(GUIcontroller.thisScript.selDrinkNumb){
		case 0:
			playerProperties.myProp.tonus+=foodController.thisScript.drinkPropertyArray[GUIcontroller.thisScript.selDrinkNumb];
			break;
		case 1:
			playerProperties.myProp.tonus+=foodController.thisScript.drinkPropertyArray[GUIcontroller.thisScript.selDrinkNumb];
			break;
		case 2:
			playerProperties.myProp.tonus+=foodController.thisScript.drinkPropertyArray[GUIcontroller.thisScript.selDrinkNumb];
			break;
		case 3:
			playerProperties.myProp.tonus+=foodController.thisScript.drinkPropertyArray[GUIcontroller.thisScript.selDrinkNumb];
			break;
		case 4:
			playerProperties.myProp.radost+=foodController.thisScript.drinkPropertyArray[GUIcontroller.thisScript.selDrinkNumb];
			break;
		case 5:
			playerProperties.myProp.myLevel+=foodController.thisScript.drinkPropertyArray[GUIcontroller.thisScript.selDrinkNumb];
			Save.SaveInt(settings.keyMyLevel, playerProperties.myProp.myLevel);
			break;
		}
		Destroy(currentDrink);
		isFoodNear=false;
	}

	/// <summary>
	/// The chance is probGiveCoinsTouch out of 100. On success the balance is saved and the
	/// keychain updated.
	/// </summary>
	private void giveCoinsForTouch(int bodyPartNom){ //начисление монет за гладки
		if(UnityEngine.Random.Range(0, 100)<probGiveCoinsTouch){
			playerProperties.myProp.kolMonet+=kolCoinsTouch;
			Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
			settings.updateKeychainCoins();
		}
	}

	public void  movePlayerLeft () { //перемещение эндермена налево
		// Blocked in the leftmost room and while an iTween MoveBy runs on this object.
		if(nomKom>0 && iTween.Count(gameObject, "MoveBy")==0){
			audioSettings.thisScript.playTeleport();
			nomKom--;
			// The body is lifted 20 units out of view at once. The camera moves 0.5 s later,
			// arrival particles play after the camera's timeMoveCamera, and the body drops back
			// 0.4 s after that, 0.9 s plus timeMoveCamera after the call.
			transform.position=new Vector3(transform.position.x-4.2f, transform.position.y+20, transform.position.z);
			Invoke("moveCameraLeft", 0.5f); //перемещение камеры
			myAnimator.SetBool("abort_anim", true);
		}
	}

	public void  movePlayerRight () { //перемещение эндермена направо
		// Room index stops at 4. Leaving to the right also removes the ball and ends ball play.
		if(nomKom<4 && iTween.Count(gameObject, "MoveBy")==0){
			audioSettings.thisScript.playTeleport();
			nomKom++;
			destroyBall();
			transform.position=new Vector3(transform.position.x+4.2f, transform.position.y+20, transform.position.z);
			Invoke("moveCameraRight", 0.5f); //перемещение камеры
			myAnimator.SetBool("abort_anim", true);
		}
	}

	void  moveCameraLeft () {
		enderCamera.thisScript.moveCameraLeft();
		Invoke("playVzriv2", enderCamera.thisScript.timeMoveCamera);
	}

	void  moveCameraRight () {
		enderCamera.thisScript.moveCameraRight();
		Invoke("playVzriv2", enderCamera.thisScript.timeMoveCamera);
	}

	void  playVzriv2 () {
		vklParticle(2);
		Invoke("makePlayerVisible", 0.4f);
	}

	/// <summary>
	/// Lowers the body by the same 20 units the move methods added, bringing it back into view in
	/// the new room.
	/// </summary>
	void  makePlayerVisible () {
		transform.position=new Vector3(transform.position.x, transform.position.y-20, transform.position.z);
	}

	/// <summary>
	/// 1 spawns particleVzriv and any other value spawns particleVzriv2, both at the current x and
	/// at particleY[vozrast].
	/// </summary>
	public void  vklParticle ( int nom ) { //запуск партиклов для перемещения эндермена
		if(nom==1){
			Instantiate(particleVzriv, new Vector3(transform.position.x, particleY[vozrast], -0.2f), Quaternion.identity);
		}else{
			Instantiate(particleVzriv2, new Vector3(transform.position.x, particleY[vozrast], -0.2f), Quaternion.identity);
		}
	}

	public void  playBall () { //создание игрового мяча
		destroyBall(); //каждый раз перед созданием нового убиваем уже существующий
		Instantiate(ballPrefab, new Vector3(0, 2.5f, -1), Quaternion.identity);
	}

	/// <summary>
	/// Finds the ball by the tag tagBall, so one tagged object is removed per call; the ball flags
	/// are cleared even when no ball exists.
	/// </summary>
	private void destroyBall(){
		GameObject bObj=GameObject.FindGameObjectWithTag("tagBall");
		if(bObj!=null){
			Destroy(bObj);
		}
		playerProperties.myProp.isPlayingBall=false;
		myAnimator.SetBool("playing_with_ball", false);
	}

	public void stopAnimBall(){
		myAnimator.SetBool("playing_with_ball", false);

	}

	/// <summary>
	/// abort_anim breaks off the current animation before ball play starts.
	/// </summary>
	public void  setAnimBall () {
		myAnimator.SetBool("abort_anim", true);
		myAnimator.SetBool("playing_with_ball", true);
	}

	/// <summary>
	/// Ball hits react only while the animator is in playing_with_ball; otherwise the call just
	/// logs.
	/// </summary>
	public void  setAnimBallHead () {
		Debug.Log("ball head");
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("playing_with_ball")){
			myAnimator.SetBool("ball_strike_head", true);
		}
	}

	public void  setAnimBallBody () {
		Debug.Log("ball body");
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("playing_with_ball")){
			myAnimator.SetBool("ball_strike_body", true);
		}
	}

	public void  setAnimBallLegs () {
		Debug.Log("ball legs");
		if(myAnimator.GetCurrentAnimatorStateInfo(0).IsName("playing_with_ball")){
			myAnimator.SetBool("ball_strike_legs", true);
		}
	}

	public void  setAnimEating () { //включает анимацию еды, хотя звук еды есть отдельный
		myAnimator.SetBool("eating", true);
	}

	/// <summary>
	/// Resets the idle timer so that no idle animation starts while listening.
	/// </summary>
	public void  setAnimListen () { //показывает, что мы слушаем команды
		playerProperties.myProp.timeBezdeistv=0;
		myAnimator.SetBool("listen", true);
		Debug.Log("obnulenie 2");
	}

	/// <summary>
	/// Only clears listen.
	/// </summary>
	public void  setAnimSpeaking () {
		Debug.Log("setAnimSpeaking");
		myAnimator.SetBool("listen", false);
	}

	/// <summary>
	/// off_speaking stays set until Update next sees idle2.
	/// </summary>
	public void  stopAnimSpeaking () {
		Debug.Log("stopAnimSpeaking");
		myAnimator.SetBool("off_speaking",true);
	}

	/// <summary>
	/// Only the pausing call is handled; resuming does nothing here.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {

		if(pauseStatus){
			SaveDirtyTexture();
		}
	}

	/// <summary>
	/// Reads the rect's pixels, so the source texture must be readable. The piece uses point
	/// filtering so its pixels stay sharp.
	/// </summary>
	private Texture2D getTexFromTexByRect(Texture2D texForCut, Rect rectForCut){ //вырезает кусок из текстуры и возвращает его
		Color[] availPixels=texForCut.GetPixels((int)rectForCut.x, (int)rectForCut.y, (int)rectForCut.width, (int)rectForCut.height);
		Texture2D resultTex=new Texture2D((int)rectForCut.width, (int)rectForCut.height);
		resultTex.filterMode=FilterMode.Point;
		resultTex.SetPixels(availPixels);
		resultTex.Apply();
		return resultTex;
	}

	/// <summary>
	/// Clears the target, then adds 30 pieces in skinMap order (row × 6 + column), the layout that
	/// DirtVisual and sobratSkinIzArr index by.
	/// </summary>
	public void cutSkin(Texture2D tex, ArrayList targetArray){ //вырезает из текстуры скина все части и закидывает их в выходной массив в соответсвующем порядке
		if(targetArray.Count>0){
			targetArray.Clear();
		}

		for(int i=0; i<5; i++){
			for(int j=0; j<6; j++){
				targetArray.Add(getTexFromTexByRect(tex, new Rect(skinMap[i,j].x, skinMap[i,j].y, skinMap[i,j].z, skinMap[i,j].w)));
			}
		}
	}

	/// <summary>
	/// Every pixel is first set transparent, so areas outside skinMap stay empty. Each piece must
	/// match its rect's size, since SetPixels writes width × height colours; where rects overlap,
	/// later pieces overwrite earlier ones.
	/// </summary>
	public Texture2D sobratSkinIzArr(ArrayList sourceArray){ //собирает из кусков текстуру скина
		Texture2D resultTex=new Texture2D(64,64);
		Color clearColor=new Color(0, 0, 0, 0);
		for(int i=0; i<64; i++){
			for(int j=0; j<64; j++){
				resultTex.SetPixel(j, i, clearColor);
			}
		}

		for(int i=0; i<5; i++){
			for(int j=0; j<6; j++){
				resultTex.SetPixels((int)skinMap[i,j].x, (int)skinMap[i,j].y, (int)skinMap[i,j].z, (int)skinMap[i,j].w, ((Texture2D)sourceArray[i*6+j]).GetPixels());
			}
		}

		resultTex.filterMode=FilterMode.Point;
		resultTex.Apply();
		return resultTex;
	}

	public void DirtInit(){
		// The skin is looked up under basic/ first, and under userSkins/ when that returns null.
		Texture2D resTex=SkinsManager.TextureForName("basic/"+playerProperties.myProp.skinName);
		if(resTex==null){
			resTex=SkinsManager.TextureForName("userSkins/"+playerProperties.myProp.skinName);
		}
		cutSkin(resTex, arrChastiTela);
		resTex=SkinsManager.TextureForName("auxiliary/EndermenDirtyMask");
		cutSkin(resTex, arrChastiTelaDirty);

		// Raising slot 0 by 100 lifts its target stage to at least dirtStateCount, so
		// DirtVisual(0) rebuilds and publishes a texture now unless the mask already sits at that
		// stage. The slot is restored afterwards, and the next Update's DirtVisual(0) cleans the
		// extra pixels back down to the real stage.
		float currentDirt=playerProperties.myProp.dirtyArray[0];
		playerProperties.myProp.dirtyArray[0]+=100;
		DirtVisual(0);
		playerProperties.myProp.dirtyArray[0]=currentDirt;
	}

	public void SaveDirtyTexture(){
		if(arrChastiTelaDirty.Count>0){
		}
	}

	public void DirtVisual(int bodyPart){
		// Holds the pieces composed in this call only; they are destroyed once the full texture is
		// built.
		ArrayList finalDirtTextures=new ArrayList();
		finalDirtTextures.Clear();
		// Dirt value to target stage: dirt × dirtStateCount / 100, truncated. For example, dirt 60
		// with 5 stages gives stage 3, and dirt 100 gives 5. Slots 2 and 3, like 4 and 5, share a
		// row, which takes the dirtier of the two.
		int nomForModDirty=(int)(Mathf.Max(playerProperties.myProp.dirtyArray[bodyPart], playerProperties.myProp.dirtyArray[bodyPart<2 ? bodyPart : bodyPart^1])*dirtStateCount/100f);
		// Slot numbers map onto skinMap rows: 0 stays 0, 1 becomes 2, 2 and 3 become 3, and 4 and
		// 5 become 1.
		if(bodyPart==1){
			bodyPart=2;
		}else if(bodyPart==2){
			bodyPart=3;
		}else if(bodyPart==3){
			bodyPart=3;
		}else if(bodyPart==4){
			bodyPart=1;
		}else if(bodyPart==5){
			bodyPart=1;
		}

		// The current stage is read back from the mask: non-white pixels in column 3 of the row,
		// divided by artefactCount. With 7 such pixels and artefactCount 2, the stage is 3.
		int nomForArtef=0;
		int pieceWid=((Texture2D)arrChastiTela[bodyPart*6+3]).width;
		int pieceHei=((Texture2D)arrChastiTela[bodyPart*6+3]).height;
		for(int i=0; i<pieceWid; i++){
			for(int j=0; j<pieceHei; j++){
				if(((Texture2D)arrChastiTelaDirty[bodyPart*6+3]).GetPixel(i, j)!=Color.white){
					nomForArtef++;
				}
			}
		}

		nomForArtef=nomForArtef/artefactCount;

		// Nothing is redrawn while the stage is unchanged, so the six calls made every frame
		// mostly only count pixels.
		if(nomForModDirty!=nomForArtef){
			if(nomForModDirty>nomForArtef){ //добавляем грязь
				// Each of the row's six pieces gets (target − current) × artefactCount new dirt
				// pixels. Going from stage 3 to 5 with artefactCount 2 adds 4 per piece.
				nomForArtef=(nomForModDirty-nomForArtef)*artefactCount;
				for(int i=0; i<6; i++){
					int wid=((Texture2D)arrChastiTela[bodyPart*6+i]).width;
					int hei=((Texture2D)arrChastiTela[bodyPart*6+i]).height;
					bool next=false;
					for(int z=0; z<nomForArtef; z++){
						int num=0;
						next=false;
						// Random pixels are tried until a white one is found. After more misses
						// than the piece has pixels, that pixel is given up, so a full piece stops
						// gaining dirt.
						while(!next){
							int rndX=UnityEngine.Random.Range(0, wid);
							int rndY=UnityEngine.Random.Range(0, hei);
							if(((Texture2D)arrChastiTelaDirty[bodyPart*6+i]).GetPixel(rndX, rndY)==Color.white){ //если пиксель белый, то делаем его грязным
								// Dirt is an opaque grey with r = g = b between 0 and 0.4, so its
								// red is never 1 and the composition step treats it as dirt.
								Color resColor=new Color();
								resColor.r=UnityEngine.Random.Range(0.0f, 0.4f);
								resColor.g=resColor.r;
								resColor.b=resColor.r;
								resColor.a=1f;
								((Texture2D)arrChastiTelaDirty[bodyPart*6+i]).SetPixel(rndX, rndY, resColor);
								next=true;
							}else{
								num++;
								if(num>wid*hei){ //если не получается найти пиксель для замены цвета, то выходим из цикла
									next=true;
								}
							}
						}
					}

					((Texture2D)arrChastiTelaDirty[bodyPart*6+i]).Apply();
				}
			}else{ //уменьшаем грязь
				// Removal takes (current − target) × artefactCount pixels out of each piece,
				// scanning column by column and turning the first non-white ones white.
				nomForArtef=((nomForArtef-nomForModDirty)*artefactCount);
				for(int i=0; i<6; i++){
					int wid=((Texture2D)arrChastiTela[bodyPart*6+i]).width;
					int hei=((Texture2D)arrChastiTela[bodyPart*6+i]).height;
					// A piece is cleaned only when it has more pixels than target × artefactCount.
					if(wid*hei>nomForModDirty*artefactCount){ //если пикселей в текстуре больше, чем количество грязи, то очищаем лишнюю грязь в части тела
						int nomToClear=nomForArtef;
						for(int j=0; j<wid; j++){
							for(int z=0; z<hei; z++){
								if(((Texture2D)arrChastiTelaDirty[bodyPart*6+i]).GetPixel(j, z)!=Color.white && nomToClear>0){
									nomToClear--;
									((Texture2D)arrChastiTelaDirty[bodyPart*6+i]).SetPixel(j, z, Color.white);
								}
							}
						}

						((Texture2D)arrChastiTelaDirty[bodyPart*6+i]).Apply();
					}
				}
			}

			// All 30 pieces are composed, not just this row: a mask pixel whose red is not 1 shows
			// its dirt colour, and any other shows the skin pixel.
			for(int i=0; i<arrChastiTela.Count; i++){ //собираем финальную грязную текстуру и всех частей
				int wid=((Texture2D)arrChastiTela[i]).width;
				int hei=((Texture2D)arrChastiTela[i]).height;
				finalDirtTextures.Add(new Texture2D(wid, hei));
				for(int j=0; j<wid; j++){
					for(int z=0; z<hei; z++){
						if(((Texture2D)arrChastiTelaDirty[i]).GetPixel(j, z).r!=1) //если это пиксель грязь, то отображаем её, иначе рисуем исходный пиксель из текстуры скина
							((Texture2D)finalDirtTextures[i]).SetPixel(j, z, ((Texture2D)arrChastiTelaDirty[i]).GetPixel(j, z));
						else
							((Texture2D)finalDirtTextures[i]).SetPixel(j, z, ((Texture2D)arrChastiTela[i]).GetPixel(j, z));
					}
				}

				((Texture2D)finalDirtTextures[i]).filterMode=FilterMode.Point;
				((Texture2D)finalDirtTextures[i]).Apply();
			}

			// The composed 64×64 texture replaces the pet's preview texture each time the stage
			// changes; the pieces and the texture it replaces are destroyed.
			if(dirtSkin!=null) Destroy(dirtSkin);
			dirtSkin=sobratSkinIzArr(finalDirtTextures);
			GUIcontroller.thisScript.SetTexturePreview(gameObject, dirtSkin);
			foreach(Texture2D piece in finalDirtTextures) Destroy(piece);
		}
	}
}
