/*
 * Runs the first-play tutorial as a state machine stepped from Update. Awake collects the room
 * buttons, and InitTrainig locks them all, sets starting stats and turns training on. A state
 * shows a message and then waits for the OK button, which advances trainingState and applies the
 * unlocks queued in lockingBtns, pointing the finger at each one. Between messages the states poll
 * player stats and the current room, with WaitS delays, until the pet has played, slept, eaten and
 * been cleaned. The last state then unlocks everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainerScript : MonoBehaviour
{
    /// <summary>
    /// Order must match the order in which Awake adds buttons to btns, because the values are used
    /// as indexes.
    /// </summary>
    private enum btn
    {
        CoinBtm,
        LeftBtn,
        RightBtn,
        MiniGames,
        SpeechBtn,
        BollBtn,
        ChooseBtn,
        SleepBtn,
        FoodBtn, 
        DrinkBtn,
        ShowerBtn,
        CloseBtn
    }

    /// <summary>
    /// btns, lockingBtns and curentLockingBtns run in parallel, indexed by btn values; true means
    /// locked. lockingBtns holds what the next OK will apply, and curentLockingBtns holds what is
    /// in force now.
    /// </summary>
    List<UIImageButton> btns = new List<UIImageButton>();
	List<bool> lockingBtns = new List<bool>();
	List<bool> curentLockingBtns = new List<bool>();

    public UIPanel selfPanel;
    public UILabel msgLabel;
    public GUIcontroller guiController;
    public FingerMover fingerMover;
	private GameObject finger;

    /// <summary>
    /// Selects the case in TrainingStateMashine; it advances on each OK press and also inside
    /// states 1, 5 and 9.
    /// </summary>
    public int trainingState;
    /// <summary>
    /// Indexes msgs and moves on after each message except the final one shown in state 11.
    /// </summary>
    int msgCounter = 0;
    /// <summary>
    /// Holds a stat value when a task starts, so a later rise shows the task was done; state 11
    /// reuses it as a flag.
    /// </summary>
    float initJoy;
    /// <summary>
    /// False while a message waits for OK; the state machine does nothing until the OK press sets
    /// it again.
    /// </summary>
    bool fitBackOk;
    /// <summary>
    /// Set by WaitS and cleared in Update once timedTime drops below zero.
    /// </summary>
    bool waiting;
    /// <summary>
    /// When false, Update stops reapplying curentLockingBtns to the buttons each frame.
    /// </summary>
    bool checkActive = true;

    public bool training = false;

    protected float timedTime;

    
    
    /// <summary>
    /// Shown in order through msgCounter, so this order must match the order of the states that
    /// show them.
    /// </summary>
    string[] msgs = new string[] {
"Hey, it is a virtual\nEnder Bro that you\nshould take care of,\nso that he might grow\nand develop."
    ,
"Let’s try to get on\nwith him. For this\npurpose you should\nplay with the ball.\nPress the ball in order\nto give it to the Ender."
    ,
    "You have become real\nfriends! But your pet\nis tired. Let him\nsleep and relax a bit."
    ,
    "Here we have a\nwardrobe where your\nBro can get changed.\nAlso there is a bed\nin which your pet\ncan sleep."
    ,
    "Our pet is full of energy again! But now he is hungry! Let him go to the kitchen. There are 2 kinds of products in the kitchen: the ones that boost up his energy and the drinks that cheer him up."
    ,
    "Choose the food\nand drag it to the\nEnder’s mouth!"
    ,
    "Yay, our pet is full!\nBut now he is dirty.\nLet’s go to the\nbathroom where you\ncan clean him."
    ,
    "In order to clean him,\nrub the dirty parts\nof the body with a\nbrush! Use your finger!"
    ,
    "Here you go! Now you know how to take care of your Ender properly. From this moment on\nyou will look after him on your own. Don’t forget about your Bro and very soon you will become best friends ever!"
                                }
                            ;
    /// <summary>
    /// Holds the instance that ran Awake last.
    /// </summary>
    public static TrainerScript thisScr = null;

    // Fills the button list before playerProperties.Awake can start the training.
    void Awake()
    {
        thisScr = this;
        selfPanel = GameObject.Find("TrainingPanel").GetComponent<UIPanel>();
        msgLabel = GameObject.Find("TrainingPanel/Centr/Msg").GetComponent<UILabel>();
        guiController = GameObject.Find("GUIcontroller").GetComponent<GUIcontroller>();

        // The order of these Adds fixes each button's index and follows the btn enum; the
        // thirteenth entry, StatusBtn, has no enum name.
        btns.Add(GameObject.Find("CoinsPanel/TopLeft/CoinBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("LeftRightBtnPanel/TopLeft/LeftBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("LeftRightBtnPanel/TopRight/RightBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("GameRoom/DownLeft/ShopBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("GameRoom/Down/SpeechOffBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("GameRoom/DownRight/GameBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("BedRoom/DownLeft/ChooseBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("BedRoom/DownRight/SleepBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("Kitchen/DownLeft/FoodBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("Kitchen/DownRight/DrinkBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("BathRoom/DownRight/ShowerBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("CloseBtnPanel/TopRight/CloseBtn").GetComponent<UIImageButton>());
        btns.Add(GameObject.Find("StatusBtn").GetComponent<UIImageButton>());
    }

	/// <summary>
	/// Must run after Awake has filled btns, or the lock lists come out empty.
	/// </summary>
	public void InitTrainig()
	{
		finger = GameObject.Find("FingerPanel/Finger");
		fingerMover = finger.GetComponent<FingerMover>();

		fitBackOk = true;

		// One entry per collected button, all locked in both lists.
		for (int i = 0; i < btns.Count; ++i)
		{
			lockingBtns.Add(true);
			curentLockingBtns.Add(true);
		}

		// Stats start at 70 and every dirt slot at 40, so state 11 has dirt to wait on and states
		// 3 and 8 compare against these values.
		playerProperties.myProp.tonus = 70;
		playerProperties.myProp.radost = 70;
		playerProperties.myProp.sitost = 70;
		for (int i = 0; i < playerProperties.myProp.dirtyArray.Length; ++i )
		{
			playerProperties.myProp.dirtyArray[i] = 40;
		}

		// Disables every button at once, before the first training frame.
		TrainingCheckBtn(curentLockingBtns);
		training = true;
	}
	
	void ShowTrainingMsg(string trainingText)
	{
		msgLabel.text = trainingText;
		selfPanel.alpha = 1;
		// Pauses the state machine until TrainingOkBtmClicked.
		fitBackOk = false;
	}

	public void TrainingOkBtmClicked()
	{
		selfPanel.alpha = 0;
		// The OK press both advances the state and applies the unlocks queued while the message
		// was up, so the button a message talks about only becomes usable after it is read.
		trainingState++;
		fitBackOk = true;

		TrainingKeyLock(lockingBtns);
		TrainingCheckBtn(curentLockingBtns);
	}

	/// <summary>
	/// Copies the locks into curentLockingBtns and moves the finger to each unlocked button; with
	/// several unlocked, the finger ends on the highest index. The buttons change on the next
	/// TrainingCheckBtn, which Update runs each frame while checkActive is true.
	/// </summary>
	void TrainingKeyLock(List<bool> lockedBtns)
	{
		for (int i = 0; i < lockedBtns.Count; ++i)
		{
			curentLockingBtns[i] = lockedBtns[i];
			if (lockedBtns[i] == false)
			{
				SetFinger(i);
			}
		}
	}

	/// <summary>
	/// Loops over the lock list's length, so btns must hold at least as many entries.
	/// </summary>
	void TrainingCheckBtn(List<bool> lockedBtns)
	{
		for (int i = 0; i < lockedBtns.Count; ++i)
		{
			btns[i].isEnabled = !lockedBtns[i];
		}
	}

	/// <summary>
	/// Calling it again restarts the countdown, so a state that calls it every frame keeps waiting
	/// true until its condition has held for the full delay.
	/// </summary>
	void WaitS(float timeS)
	{
		timedTime = timeS;
		waiting = true;
	}

	void SetFinger(int selectedBtn)
	{
		// A negative index parks the finger off screen at y = -700 and stops its motion.
		if (selectedBtn >= 0)
		{
			finger.transform.position = btns[selectedBtn].gameObject.transform.position;
			fingerMover.moving = true;
		}
		else
		{
			finger.transform.position = new Vector3(0, -700, 0);
			fingerMover.moving = false;
		}
	}

    /// <summary>
    /// Runs only while no message is waiting for OK. Each case either waits for a condition or
    /// shows the next message and queues the unlock for the following task.
    /// </summary>
    void TrainingStateMashine()
    {
        if (fitBackOk)
        {
            switch (trainingState)
            {
                case 0:
                    // The OK press on the greeting moves to state 1.
                    ShowTrainingMsg(msgs[msgCounter]);
                    msgCounter++;
                    break;
                case 1:
                    // Puts a one-second gap between the greeting and the ball message.
                    WaitS(1);
                    trainingState++;
                    break;
                case 2:
                    if (waiting)
                        break;
                    ShowTrainingMsg(msgs[msgCounter]);
                    msgCounter++;
                    initJoy = playerProperties.myProp.radost;
                    // Queued only: the ball button unlocks when this message's OK is pressed.
                    lockingBtns[(int)btn.BollBtn] = false;

                    break;
                case 3:
                    // Each frame without a rise in joy restarts a 10-second wait, so the next
                    // message comes 10 seconds after joy last stood at or below its starting
                    // value.
                    if (playerProperties.myProp.radost <= initJoy)
                    { 
                        WaitS(10);
                    }
                    else
                    {
                        if (waiting)
                            break;
                        // Relocks the ball at once and queues the right arrow for the next OK;
                        // SetFinger(-1) parks the finger, since no button is unlocked.
                        lockingBtns[(int)btn.BollBtn] = true;
                        TrainingKeyLock(lockingBtns);
                        ShowTrainingMsg(msgs[msgCounter]);
                        msgCounter++;
                        lockingBtns[(int)btn.RightBtn] = false;
                        SetFinger(-1);
                        break;
                    }
                    break;
                case 4:
                    // Until room 2 is reached the 3-second wait keeps restarting; after arrival
                    // the arrow is locked at once and the message follows when the wait runs out.
                    if (guiController.curentRoom != 2)
                        WaitS(3);
                    else
                    {
                        lockingBtns[(int)btn.RightBtn] = true;
                        TrainingKeyLock(lockingBtns);
                        SetFinger(-1);
                        if (waiting)
                            break;
                        ShowTrainingMsg(msgs[msgCounter]);
                        msgCounter++;
                        lockingBtns[(int)btn.SleepBtn] = false;
                        SetFinger(-1);
                        // Stops the per-frame lock refresh while the pet sleeps, so the buttons
                        // stay as the OK sets them.
                        checkActive = false;
                        // Applies the current locks once, since the per-frame refresh is now off.
                        TrainingCheckBtn(curentLockingBtns);
                        break;
                    }
                    break;
                case 5:
                    // Moves on as soon as sleep starts, with no message.
                    if (playerProperties.myProp.isSleeping)
                    {
                        trainingState++;
                    }
                    break;
                case 6:
                    
                    // Checked each frame until sleep and the wake-up are both over; then the sleep
                    // button is relocked, the per-frame refresh resumes and the right arrow is
                    // queued.
                    if (!guiController.isWakeStart && !playerProperties.myProp.isSleeping)
                    {
						lockingBtns[(int)btn.SleepBtn] = true;
						checkActive = true;
						TrainingKeyLock(lockingBtns);
						TrainingCheckBtn(curentLockingBtns);
						ShowTrainingMsg(msgs[msgCounter]);
						msgCounter++;
						lockingBtns[(int)btn.RightBtn] = false;
						SetFinger(-1);
                    }
                    break;
                case 7:
                    if (guiController.curentRoom != 3)
                        WaitS(3);
                    else
                    {
                        lockingBtns[(int)btn.RightBtn] = true;
                        TrainingKeyLock(lockingBtns);
                        SetFinger(-1);
                        if (waiting)
                            break;
                        ShowTrainingMsg(msgs[msgCounter]);
                        msgCounter++;
                        // initJoy now holds satiety for the eating check in state 8.
                        initJoy = playerProperties.myProp.sitost;
                        lockingBtns[(int)btn.FoodBtn] = false;
                        SetFinger(-1);
                        break;
                    }
                    break;
                case 8:
                    // As in state 3, the 3-second wait restarts each frame until satiety rises
                    // above the stored value.
                    if (playerProperties.myProp.sitost <= initJoy)
                    {
                        WaitS(3);
                    }
                    else
                    {
                        lockingBtns[(int)btn.FoodBtn] = true;
                        TrainingKeyLock(lockingBtns);
                        SetFinger(-1);
                        if (waiting)
                            break;
                        ShowTrainingMsg(msgs[msgCounter]);
                        msgCounter++;
                        // Queues the close button for the next OK.
                        lockingBtns[(int)btn.CloseBtn] = false;
                        SetFinger(-1);
                        break;
                    }
                    break;
                case 9:
                    // No message is shown here, so the state advances without an OK once room 3 is
                    // current, swapping the close lock for the right arrow.
                    if (guiController.curentRoom == 3)
                    {
                        lockingBtns[(int)btn.CloseBtn] = true;
                        lockingBtns[(int)btn.RightBtn] = false;
                        TrainingKeyLock(lockingBtns);
                        trainingState++;
                    }
                    break;
                case 10:
                    if (guiController.curentRoom != 4)
                        WaitS(3);
                    else
                    {
						lockingBtns[(int)btn.RightBtn] = true;
						TrainingKeyLock(lockingBtns);
                        SetFinger(-1);
                        if (waiting)
                            break;
						lockingBtns[(int)btn.RightBtn] = true;
						TrainingKeyLock(lockingBtns);
                        ShowTrainingMsg(msgs[msgCounter]);
                        msgCounter++;
                        lockingBtns[(int)btn.ShowerBtn] = false;
                        SetFinger(-1);
                        break;
                    }
                    break;
                case 11:

                    // initJoy becomes a flag: 1 while any dirt slot is above 1, so the final
                    // message waits until every slot is at 1 or below.
                    initJoy = 0;
                    for (int i = 0; i < playerProperties.myProp.dirtyArray.Length; ++i)
                    {
                        if (playerProperties.myProp.dirtyArray[i] > 1)
                            initJoy = 1;
                    }
                    if (initJoy > 0.5f)
                        break;
                    // msgCounter is not advanced; this message's OK moves to state 12.
                    ShowTrainingMsg(msgs[msgCounter]);
                break;
                case 12:
                // Clears every lock in both lists and applies them, then parks the finger.
                for (int i = 0; i < lockingBtns.Count; ++i)
                {
                    lockingBtns[i] = false;
                    curentLockingBtns[i] = false;
                }
				Debug.Log("end training!!!");
				// Experience is set to 40 when training ends.
				playerProperties.myProp.myOpit = 40;
				training = false;
                    TrainingCheckBtn(curentLockingBtns);
                SetFinger(-1);
                // With training false Update stops stepping, and fitBackOk false keeps the machine
                // idle as well.
                fitBackOk = false;
                break;
                default:
                break;

            }
        }

    }

    // Update is called once per frame
    void Update()
    {
		// Order each frame: refresh the buttons, step the machine, then count down the wait, so a
		// WaitS started this frame already loses this frame's time.
		if (training)
		{
			
			if (checkActive)
			{
				TrainingCheckBtn(curentLockingBtns);
			}
			TrainingStateMashine();
			if (waiting)
			{
				timedTime -= Time.deltaTime;
				// WaitS(1) at 60 frames per second ends after about 61 frames.
				if (timedTime < 0)
				{
					waiting = false;
				}
			}
		}

        
    }
}
