/*
 * Builds the object trees of the four scenes in code and registers a builder for each under its
 * level name. Host's constructor calls Register, loads main and then, if asked, one mini-game.
 * Small helpers make each object under its parent at a local position and add the components and
 * inspector values that the game scripts read. Panels made at alpha 0 start hidden: Host's Visible
 * walks up the parents, so every button under such a panel refuses taps and shows nothing until
 * the panel's alpha rises. The main scene ends by building the kept audio and player-data objects,
 * which a second load of main finds and leaves alone.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes as the engine would load them: the objects, names, tags, components and inspector
/// values that the scripts look up or read, and the prefabs they instantiate.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Both tables are cleared first, so calling Register again replaces them instead of adding
		// the level names a second time.
		Engine.scenes.Clear();
		Engine.levels.Clear();
		// main stands first in this list, in keeping with MainScene as level 0; the other three
		// names are the ones the main scene's mini-game entries carry as gameSceneName.
		Engine.levels.AddRange(new[] { "main", "RocketBoyGame", "puzzleGaltelor", "PuzzleScene" });
		Engine.scenes["main"] = MainScene;
		Engine.scenes["RocketBoyGame"] = RocketBoyGame;
		Engine.scenes["puzzleGaltelor"] = PuzzleGaltelor;
		Engine.scenes["PuzzleScene"] = PuzzleScene;
	}

	#region helpers
	static GameObject Obj(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so the coordinates are local to the parent; with
		// a null parent the object sits at the root, where local and world positions agree.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static UIPanel Panel(string name, GameObject parent, float alpha)
	{
		UIPanel panel = Obj(name, parent).AddComponent<UIPanel>();
		// Alpha 0 hides the panel and everything under it from Host.Show, and Host.Button refuses
		// taps on its buttons; alpha 1 shows it.
		panel.alpha = alpha;
		return panel;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		// An empty text, the default, keeps the label out of Host.Show's output.
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>An image button with its collider, its sprite and the script that hears its taps.</summary>
	static UIImageButton Button<THook>(string name, GameObject parent, float x, float y, UIAtlas atlas) where THook : MonoBehaviour, new()
	{
		GameObject go = Obj(name, parent, x, y);
		// Host.Button taps only a button whose collider exists and is enabled, so each button gets
		// a 100 by 60 box.
		go.AddComponent<BoxCollider>().size = new Vector3(100f, 60f, 1f);
		UIImageButton button = go.AddComponent<UIImageButton>();
		// Sprite names come from the button name: ShopBtn gets ShopBtn_n, ShopBtn_h, ShopBtn_p and
		// ShopBtn_d, and its Background child starts on the normal one.
		button.target = Sprite("Background", go, atlas, name + "_n");
		button.normalSprite = name + "_n";
		button.hoverSprite = name + "_h";
		button.pressedSprite = name + "_p";
		button.disabledSprite = name + "_d";
		// THook is the script that receives the OnClick and OnPress messages Host sends to this
		// object.
		go.AddComponent<THook>();
		return button;
	}

	static UIAnchor Anchor(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UIAnchor>();
	}

	static UISliderAdv Slider(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent, x, y);
		UISprite fg = Sprite("Foreground", go, null, "bar");
		fg.transform.localScale = new Vector3(200f, 20f, 1f);
		UISliderAdv slider = go.AddComponent<UISliderAdv>();
		slider.foreground = fg.transform;
		// The same foreground sprite goes both to the slider and to UICollorBar, which is also
		// handed the slider itself.
		UICollorBar bar = go.AddComponent<UICollorBar>();
		bar.mSlider = slider;
		bar.sprite = fg;
		return slider;
	}

	/// <summary>
	/// Fifteen values, one per level up to maxLevel 15, rising by step: Levels(100, 10) gives 100,
	/// 110, ... 240, and Levels(100, 50) gives 100, 150, ... 800.
	/// </summary>
	static int[] Levels(int first, int step)
	{
		int[] arr = new int[15];
		for (int i = 0; i < 15; i++) arr[i] = first + step * i;
		return arr;
	}

	static AudioClip Clip(string name, float seconds)
	{
		// Mono clip at 44100 Hz whose sample count is seconds times the rate, truncated: 0.2
		// seconds gives 8820 samples, 120 seconds 5292000.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
	}

	static GameObject Particle(string name)
	{
		// The factory builds a bare object carrying only a ParticleSystem; Item's factory below
		// builds one carrying only a Renderer.
		return Engine.Prefab(() => { GameObject go = new GameObject(name); go.AddComponent<ParticleSystem>(); return go; });
	}

	static GameObject Item(string name)
	{
		return Engine.Prefab(() => { GameObject go = new GameObject(name); go.AddComponent<Renderer>(); return go; });
	}

	static Camera MainCamera(float x, float y, float size)
	{
		GameObject go = Obj("Main Camera", null, x, y, -10f);
		// Host.Touch turns world points into screen points through Camera.main, which in Unity is
		// the camera tagged MainCamera.
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographicSize = size;
		return cam;
	}

	/// <summary>settings, playerProperties, the sounds and the music stay through every load; a second load of main keeps them.</summary>
	static void KeptObjects()
	{
		// playerProperties is the last object built below, so finding it means the whole set
		// already exists from an earlier load of main and nothing is duplicated.
		if (GameObject.Find("playerProperties") != null) return;
		GameObject music = Obj("BackgroundMusic", null);
		AudioSource musicSource = music.AddComponent<AudioSource>();
		musicSource.clip = Clip("music", 120f);
		musicSource.loop = true;
		// The music starts here; AudioGrab later restarts this same source through
		// audioSettings.backgroundSource when a playback ends.
		musicSource.Play();
		music.AddComponent<backGroundMusicScript>();

		GameObject sounds = Obj("audioSettings", null);
		audioSettings audio = sounds.AddComponent<audioSettings>();
		audio.backgroundSource = musicSource;
		// backgroundSource is the music's source, while the effects get a second AudioSource of
		// their own on this object.
		audio.soundSource = sounds.AddComponent<AudioSource>();
		audio.backgroundSound = musicSource.clip;
		audio.mgBackgroundSound = Clip("mgMusic", 90f);
		audio.buttonsSound = Clip("button", 0.2f);
		audio.cloudSound = Clip("cloud", 0.5f);
		audio.tapSound = Clip("tap", 0.3f);
		audio.yahooSound = Clip("yahoo", 1f);
		audio.eatingSound = Clip("eating", 1f);
		audio.drinkSound = Clip("drink", 1f);
		audio.teleportSound = Clip("teleport", 0.5f);
		audio.zevaetSound = Clip("yawn", 1.5f);
		audio.vzdihaetSound = Clip("sigh", 1f);
		audio.smehSound = Clip("laugh", 2f);
		audio.hrapSound = Clip("snore", 3f);

		GameObject props = Obj("playerProperties", null);
		// settings and playerProperties share one object, the one the guard above looks for.
		props.AddComponent<settings>();
		playerProperties p = props.AddComponent<playerProperties>();
		p.maxLevel = 15;
		p.tonusPtInLevArr = Levels(100, 10);
		p.sitostPtInLevArr = Levels(100, 10);
		p.radostPtInLevArr = Levels(100, 10);
		p.opitPtInLevArray = Levels(100, 50);
		p.uvTonusPtMin = new float[15];
		// Index 0 holds 20 and index 14 holds 48, two more for each step.
		for (int i = 0; i < 15; i++) p.uvTonusPtMin[i] = 20f + 2f * i;
		p.umTonusProcMin = 2f;
		p.umTonusProcMinGame = 4f;
		p.umSitostProcMin = 2f;
		p.umSitostProcMinGame = 3f;
		p.umRadostProcMin = 3f;
		p.umRadostProcMinSleep = 1f;
		p.uvRadostPtMin = 60;
		p.uvDirtyProc = 10f;
		p.uvDirtyTime = 2f;
		p.uvDirtyTimeFood = 0.5f;
		p.porogTonusa = 30f;
		p.porogRadosti = 30f;
		p.porogSitosti = 30f;
		// Levels(10, 2) runs from 10 to 38 and Levels(20, 5) from 20 to 90, one entry per level.
		p.coinsPorogTonusa = Levels(10, 2);
		p.coinsPorogSitosti = Levels(10, 2);
		p.coinsPorogRadosti = Levels(10, 2);
		p.opitPorogTonusa = Levels(20, 5);
		p.opitPorogSitosti = Levels(20, 5);
		p.opitPorogRadosti = Levels(20, 5);
		p.porogTonusaProcForMG = 30f;
		p.porogSitostiProcForMG_Slip = 80f;
		p.porogRadostiProcForAnim = 50f;
		p.textNotifications = new[] { "I miss you!", "Where are you? Come back!", "A whole week without you...", "I am so sleepy.", "I am tired.", "I am bored.", "I am hungry!", "I am dirty!" };
		p.textNotifButts = new[] { "Play" };
	}
	#endregion

	/// <summary>Level 0: the pet in four rooms and the whole main screen.</summary>
	public static void MainScene()
	{
		Obj("Directional light", null).AddComponent<Light>();
		Camera cam = MainCamera(0f, 1f, 1.5f);
		cam.gameObject.AddComponent<enderCamera>().timeMoveCamera = 0.5f;

		GameObject atlasObj = Obj("Atlas", null);
		UIAtlas atlas = atlasObj.AddComponent<UIAtlas>();
		UIFont font = atlasObj.AddComponent<UIFont>();
		// The UI hangs under the camera at local z 110, so whatever moves the camera carries the
		// interface with it.
		GameObject ui = Obj("UI Root", cam.gameObject, 0f, 0f, 110f);

		// Of the panels made through Panel, only CoinsPanel, labelsPanel, LeftRightBtnPanel and
		// GameRoom get alpha 1; every other room and dialog begins hidden.
		GameObject coins = Obj("TopLeft", Panel("CoinsPanel", ui, 1f).gameObject, -250f, 520f);
		UIImageButton coinBtn = Button<GUIKeyHook>("CoinBtn", coins, 0f, 0f, atlas);
		Button<GUIKeyHook>("BuyCoinsBtn", coins, 120f, 0f, atlas);
		Button<GUIKeyHook>("TSTBtn", coins, 240f, 0f, atlas);
		Label("CoinsLabel", coins);

		GameObject labels = Panel("labelsPanel", ui, 1f).gameObject;
		UIAnchor top = Anchor("Top", labels);
		top.transform.localPosition = new Vector3(0f, 450f, 0f);
		UIAnchor down = Anchor("Down", labels);
		down.transform.localPosition = new Vector3(0f, -450f, 0f);
		// The three top indicators and IndMain are sliders, so Host.Show prints their values with
		// three decimals; only IndMain gets a Preview bar as well.
		Slider("IndRadost", top.gameObject, -200f, 0f);
		Slider("IndTonus", top.gameObject, 0f, 0f);
		Slider("IndGolod", top.gameObject, 200f, 0f);
		UISliderAdv indMain = Slider("IndMain", down.gameObject, 0f, 0f);
		indMain.preview = Sprite("Preview", indMain.gameObject, null, "bar").transform;
		Label("LabelMain", down.gameObject);
		UIImageButton statusBtn = Button<GUIKeyHook>("StatusBtn", down.gameObject, 250f, 0f, atlas);
		WCorect wc = labels.AddComponent<WCorect>();
		wc.top = top;
		wc.down = down;

		GameObject arrows = Panel("LeftRightBtnPanel", ui, 1f).gameObject;
		// Names such as TopLeft, Centr, Down, Msg and CloseBtn repeat across panels, so a Host
		// command must give enough of the path to pick one.
		UIImageButton leftBtn = Button<GUIKeyHook>("LeftBtn", Obj("TopLeft", arrows, -250f, 350f), 0f, 0f, atlas);
		UIImageButton rightBtn = Button<GUIKeyHook>("RightBtn", Obj("TopRight", arrows, 250f, 350f), 0f, 0f, atlas);
		// This CloseBtn sits in CloseBtnPanel, made at alpha 0, so it cannot be tapped until that
		// panel is shown; the mini-game list has a second CloseBtn of its own.
		UIImageButton closeBtn = Button<GUIKeyHook>("CloseBtn", Obj("TopRight", Panel("CloseBtnPanel", ui, 0f).gameObject, 250f, 520f), 0f, 0f, atlas);

		GameObject gameRoom = Panel("GameRoom", ui, 1f).gameObject;
		UIImageButton shopBtn = Button<GUIKeyHook>("ShopBtn", Obj("DownLeft", gameRoom, -250f, -520f), 0f, 0f, atlas);
		GameObject talk = Obj("Down", gameRoom, 0f, -520f);
		// Both speech buttons are built at the same spot under Down, and both are active at start.
		UIImageButton speechBtn = Button<GUIKeyHook>("SpeechOffBtn", talk, 0f, 0f, atlas);
		Button<GUIKeyHook>("SpeechOnBtn", talk, 0f, 0f, atlas);
		UISprite rec = Sprite("RecordSprite", talk, null, "");
		rec.gameObject.AddComponent<RecordIndicate>().myAtlas = atlas;
		UIImageButton gameBtn = Button<GUIKeyHook>("GameBtn", Obj("DownRight", gameRoom, 250f, -520f), 0f, 0f, atlas);

		GameObject bedRoom = Panel("BedRoom", ui, 0f).gameObject;
		UIImageButton chooseBtn = Button<GUIKeyHook>("ChooseBtn", Obj("DownLeft", bedRoom, -250f, -520f), 0f, 0f, atlas);
		UIImageButton sleepBtn = Button<GUIKeyHook>("SleepBtn", Obj("DownRight", bedRoom, 250f, -520f), 0f, 0f, atlas);
		GameObject kitchen = Panel("Kitchen", ui, 0f).gameObject;
		UIImageButton foodBtn = Button<GUIKeyHook>("FoodBtn", Obj("DownLeft", kitchen, -250f, -520f), 0f, 0f, atlas);
		UIImageButton drinkBtn = Button<GUIKeyHook>("DrinkBtn", Obj("DownRight", kitchen, 250f, -520f), 0f, 0f, atlas);
		UIImageButton showerBtn = Button<GUIKeyHook>("ShowerBtn", Obj("DownRight", Panel("BathRoom", ui, 0f).gameObject, 250f, -520f), 0f, 0f, atlas);

		foreach (string kind in new[] { "Food", "Drink" })
		{
			GameObject down2 = Obj("Down", Panel(kind, ui, 0f).gameObject, 0f, -400f);
			Button<GUIKeyHook>("LeftDown", down2, -300f, 0f, atlas);
			Button<GUIKeyHook>("RightDown", down2, 300f, 0f, atlas);
			GameObject box = Obj("ButtonBox", Obj("MPanel", down2));
			box.AddComponent<UIPanel>();
			GameObject grid = Obj("Grid", box, -200f, 0f);
			// The tag is the only mark that tells the food grid from the drink grid, since both
			// are named Grid.
			grid.tag = kind == "Food" ? "gridFoodTag" : "gridDrinkTag";
			// Nine food and six drink buttons, as many as foodController's prices and prefabs,
			// spaced 200 apart. For Food3Btn, GUIKeyHook.OnPress takes the text between the four
			// letters of Food and the three of Btn, 3, and passes item 3.
			for (int i = 0; i < (kind == "Food" ? 9 : 6); i++)
				Label("Price", Button<GUIKeyHook>(kind + i + "Btn", grid, 200f * i, 0f, atlas).gameObject);
		}

		UIPanel shop = Panel("magazinPanel", ui, 0f);
		GameObject shopCentr = Anchor("Centr", shop.gameObject).gameObject;
		Button<GUIKeyHook>("FSBtn", shopCentr, -150f, 0f, atlas);
		Button<GUIKeyHook>("TwitBtn", shopCentr, 150f, 0f, atlas);

		GameObject miniGames = Anchor("Centr", Panel("MiniGame", ui, 0f).gameObject).gameObject;
		GameObject mPanel = Obj("MPanel", miniGames);
		mPanel.tag = "MGMPanel";
		// The list's MPanel gets the MGMPanel tag and a 700 by 700 collider.
		mPanel.AddComponent<BoxCollider>().size = new Vector3(700f, 700f, 1f);
		GameObject buttonBox = Obj("ButtonBox", mPanel);
		buttonBox.AddComponent<UIPanel>();
		// Entries pair scene and price by index: MiniGame1 holds RocketBoyGame at 0, MiniGame2
		// PuzzleScene at 200, MiniGame3 puzzleGaltelor at 300, and MiniGame4 no scene at 400.
		string[] mgScenes = { "RocketBoyGame", "PuzzleScene", "puzzleGaltelor", "" };
		int[] mgPrices = { 0, 200, 300, 400 };
		GameObject[] playBtns = new GameObject[4], buyBtns = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Entries stand 170 apart from y 250: 250, 80, -90 and -260.
			GameObject mg = Obj("MiniGame" + (i + 1), buttonBox, 0f, 250f - 170f * i);
			MiniGameObj mgo = mg.AddComponent<MiniGameObj>();
			mgo.gameSceneName = mgScenes[i];
			mgo.price = mgPrices[i];
			// PlayBtn and BuyBtn share one spot in each entry; their arrays keep the entry order
			// and go to MiniGameMainController below.
			playBtns[i] = Button<MiniGameKeyHook>("PlayBtn", mg, 200f, 0f, atlas).gameObject;
			buyBtns[i] = Button<MiniGameKeyHook>("BuyBtn", mg, 200f, 0f, atlas).gameObject;
			Label("Price", mg, "" + mgPrices[i]);
		}
		// The list's close button lives in MiniGame0, outside ButtonBox, and answers through
		// MiniGameKeyHook rather than GUIKeyHook.
		Button<MiniGameKeyHook>("CloseBtn", Obj("MiniGame0", miniGames, 250f, 400f), 0f, 0f, atlas);

		GameObject wardrobe = Panel("Wardrobe", ui, 0f).gameObject;
		GameObject wCentr = Anchor("Centr", wardrobe).gameObject;
		GameObject wDown = Anchor("Down", wardrobe).gameObject;
		Button<WardrobeKeyHook>("EditBtn", wDown, -250f, -100f, atlas);
		Button<WardrobeKeyHook>("BuyBtn", wDown, 0f, -100f, atlas);
		Button<WardrobeKeyHook>("SetBtn", wDown, 250f, -100f, atlas);
		GameObject wBox = Obj("ButtonBox", Obj("MPanel", wDown));
		wBox.AddComponent<UIPanel>();
		wBox.AddComponent<UIDraggablePanel>();
		wBox.AddComponent<BoxCollider>();
		UIGrid wGrid = Obj("Grid", wBox).AddComponent<UIGrid>();
		wGrid.cellWidth = 180f;
		Label("SkinPrice", wDown);
		Sprite("LockSkin", wDown, null, "lock");
		Label("LevelLabel", wDown);
		Label("LevelRec", wDown);
		Button<GUIKeyHook>("SkinsMkrBtn", wDown, 250f, 100f, atlas);

		GameObject buyPlace = Anchor("Centr", Panel("BuyPlace", ui, 0f).gameObject).gameObject;
		Button<WardrobeKeyHook>("Buy1PlaceBtn", buyPlace, -200f, 0f, atlas);
		Button<WardrobeKeyHook>("Buy3PlaceBtn", buyPlace, 0f, 0f, atlas);
		Button<WardrobeKeyHook>("Buy5PlaceBtn", buyPlace, 200f, 0f, atlas);

		UIPanel statusPanel = Panel("StatusPanel", ui, 0f);
		// StatusContent is a second panel at alpha 0 inside the hidden StatusPanel, so the status
		// view shows only once both alphas are raised.
		UIPanel statusContent = Panel("StatusContent", Anchor("Centr", statusPanel.gameObject).gameObject, 0f);
		StatuControl status = statusPanel.gameObject.AddComponent<StatuControl>();
		status.selfPanel = statusPanel;
		status.LRadost = Label("LRadost", statusContent.gameObject);
		status.LTonus = Label("LTonus", statusContent.gameObject);
		// The field is Lsytost while the object is named LSytost; Host commands use the object's
		// name.
		status.Lsytost = Label("LSytost", statusContent.gameObject);
		status.SlExp = Slider("SlExp", statusContent.gameObject, 0f, -100f);
		status.SlDirt = Slider("SlDirt", statusContent.gameObject, 0f, -150f);
		ChildPanelControl child = statusPanel.gameObject.AddComponent<ChildPanelControl>();
		child.childPanel = statusContent.gameObject;
		child.cPanel = statusContent;

		GameObject warning = Obj("Centr", Panel("WarningPanel", ui, 0f).gameObject);
		// This is the only dialog message with fixed text; the level-up Msg starts empty and stays
		// out of Host.Show until something sets it.
		Label("Msg", warning, "Not enough coins! Buy more?");
		Button<GUIKeyHook>("YesBtn", warning, -100f, -100f, atlas);
		Button<GUIKeyHook>("NoBtn", warning, 100f, -100f, atlas);
		GameObject levelUp = Obj("Centr", Panel("LevelUpPanel", ui, 0f).gameObject);
		Label("Msg", levelUp);
		Button<GUIKeyHook>("OkBtn", levelUp, 0f, -100f, atlas);
		Panel("NigthPanel", ui, 0f);

		GameObject pet = Pet(atlas);

		// The object must be named GUIcontroller: each GUIKeyHook finds its controller in Start by
		// that exact name.
		GameObject guiObj = Obj("GUIcontroller", null);
		GUIcontroller gui = guiObj.AddComponent<GUIcontroller>();
		gui.playr = pet;
		gui.statusPanel = statusPanel;
		gui.myAtlas = atlas;
		// slaveBtns holds sleep, choose, left and right, in this order.
		gui.slaveBtns = new[] { sleepBtn, chooseBtn, leftBtn, rightBtn };
		WardrobeController wc2 = guiObj.AddComponent<WardrobeController>();
		wc2.plaeyr = pet;
		wc2.font = font;
		// Wardrobe models are built without colliders, so the only collider_head objects in the
		// scene belong to the pet, which CloudController.FindEnderSHead looks up by name.
		wc2.prefab = Engine.Prefab(() => Model("ender_preview", 1f, false));
		Model("Ender_middle", 1f, false).transform.parent = wCentr.transform;
		MiniGameMainController mgc = guiObj.AddComponent<MiniGameMainController>();
		mgc.gui = gui;
		mgc.playBtn = playBtns;
		mgc.buyBtn = buyBtns;
		// AudioGrab records into and plays back through this AudioSource on the controller object.
		guiObj.AddComponent<AudioGrab>().voiceSource = guiObj.AddComponent<AudioSource>();

		// After GUIcontroller, so that the tutorial's locks are the last word in each frame.
		UIPanel training = Panel("TrainingPanel", ui, 0f);
		training.gameObject.AddComponent<TrainerScript>();
		GameObject trainCentr = Obj("Centr", training.gameObject);
		Label("Msg", trainCentr);
		Button<TrainingKeyHook>("TrainingOkBtn", trainCentr, 0f, -200f, atlas);
		// The finger starts at y -700 under FingerPanel, which has no UIPanel; FingerMover bobs it
		// from wherever it stands when moving is set.
		Obj("Finger", Obj("FingerPanel", ui), 0f, -700f).AddComponent<FingerMover>();

		GameObject cloud = Obj("Cloud", null);
		CloudController cc = cloud.AddComponent<CloudController>();
		cc.offset = new Vector3(0.4f, 0.5f, -0.5f);
		cc.desires = new GameObject[4];
		// Entry i holds CloudController's wish i+1: WishWash 1, WishPlay 2, WishFood 3, WishSleep
		// 4; ShowDesire(0) in its Awake turns all four off.
		string[] wishes = { "WishWash", "WishPlay", "WishFood", "WishSleep" };
		for (int i = 0; i < 4; i++)
		{
			cc.desires[i] = Obj(wishes[i], cloud);
			cc.desires[i].AddComponent<Renderer>();
		}

		foodController food = Obj("foodController", null).AddComponent<foodController>();
		food.foodPriceArray = new[] { 5, 10, 15, 20, 25, 30, 40, 50, 60 };
		food.foodSitostPtArray = new[] { 5, 10, 15, 20, 25, 30, 40, 50, 60 };
		// Food prices equal their satiety points, 5 to 60; drink i costs drinkPriceArray[i] and
		// gives drinkPropertyArray[i], so the last drink costs 500 for 1.
		food.drinkPriceArray = new[] { 5, 10, 15, 20, 30, 500 };
		food.drinkPropertyArray = new[] { 5, 10, 15, 20, 15, 1 };
		food.foodPrefabs = new GameObject[9];
		for (int i = 0; i < 9; i++) food.foodPrefabs[i] = Item("Food" + i);
		food.drinkPrefabs = new GameObject[6];
		for (int i = 0; i < 6; i++) food.drinkPrefabs[i] = Item("Drink" + i);
		food.brushPrefab = Item("Brush");
		food.brushColliderPrefab = Engine.Prefab(() =>
		{
			GameObject go = new GameObject("BrushCollider");
			// The brush's collider is a small 0.1 by 0.1 trigger carrying brushWash with power 10.
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(0.1f, 0.1f, 1f);
			box.isTrigger = true;
			go.AddComponent<brushWash>().washPower = 10f;
			return go;
		});

		Obj("FacebookTwitter", null).AddComponent<FacebookTwitter>();
		KeptObjects();
	}

	/// <summary>A model of the pet: its skin's renderer and the named colliders, in proportion to its size.</summary>
	static GameObject Model(string name, float s, bool colliders)
	{
		GameObject model = new GameObject(name);
		// Mesh is the model's only child when GetChild(0) runs, so it is the one given the
		// Renderer.
		new GameObject("Mesh").transform.parent = model.transform;
		model.transform.GetChild(0).gameObject.AddComponent<Renderer>();
		if (!colliders) return model;
		Action<string, float, float, float, float> part = (n, x, y, w, h) =>
		{
			// Place and size scale with s: for the middle model, s 1.3, the head sits at y 1.235
			// with a 0.65 by 0.52 box; for the big one, s 1.8, at y 1.71 with 0.9 by 0.72.
			GameObject go = Obj(n, model, x * s, y * s);
			go.AddComponent<BoxCollider>().size = new Vector3(w * s, h * s, 1f);
		};
		part("collider_head", 0f, 0.95f, 0.5f, 0.4f);
		part("collider_body", 0f, 0.55f, 0.4f, 0.4f);
		part("collider_hand_r", 0.3f, 0.55f, 0.1f, 0.5f);
		part("collider_hand_l", -0.3f, 0.55f, 0.1f, 0.5f);
		part("collider_hip_l", -0.08f, 0.27f, 0.12f, 0.16f);
		part("collider_hip_r", 0.08f, 0.27f, 0.12f, 0.16f);
		part("collider_shin_l", -0.08f, 0.1f, 0.12f, 0.16f);
		part("collider_shin_r", 0.08f, 0.1f, 0.12f, 0.16f);
		return model;
	}

	static GameObject Pet(UIAtlas atlas)
	{
		GameObject pet = Obj("Ender", null);
		GameObject anim = Obj("Animator", pet);
		anim.AddComponent<Animator>();
		GameObject little = Model("ender_little", 1f, true);
		GameObject middle = Model("ender_middle", 1.3f, true);
		GameObject big = Model("ender_big", 1.8f, true);
		// All three models, at sizes 1, 1.3 and 1.8, hang under Animator, and each carries all
		// eight named colliders.
		foreach (GameObject m in new[] { little, middle, big }) m.transform.parent = anim.transform;
		upravleniePlayer up = pet.AddComponent<upravleniePlayer>();
		up.enderLittle = little;
		up.enderMiddle = middle;
		up.enderBig = big;
		up.skorostPerem = 1f;
		up.minTimeBezd = 10f;
		up.maxTimeBezd = 20f;
		up.bezdAnimNameArr = new[] { "give_a_five_main", "yawn", "hangry", "tired", "point_cloud" };
		up.probGiveCoinsFiveYes = 50;
		up.kolCoinsFiveYes = 5;
		up.probGiveCoinsTouch = 50;
		up.kolCoinsTouch = 2;
		up.particleVzriv = Particle("particleVzriv");
		up.particleVzriv2 = Particle("particleVzriv2");
		up.particleForWashing = Particle("particleForWashing");
		up.ballPrefab = Engine.Prefab(() =>
		{
			GameObject ball = new GameObject("Ball");
			// The pet's ball carries tagBall, the same tag the line-slide balls carry; its trigger
			// box is 0.3 by 0.3 and 2 deep.
			ball.tag = "tagBall";
			BoxCollider box = ball.AddComponent<BoxCollider>();
			box.size = new Vector3(0.3f, 0.3f, 2f);
			box.isTrigger = true;
			ball.AddComponent<ballController>();
			return ball;
		});
		return pet;
	}

	/// <summary>The rocket ride: the rider, the coins above it, the labels, the restart and the way back.</summary>
	public static void RocketBoyGame()
	{
		Camera cam = MainCamera(0f, 2f, 6f);
		// Here UI Root sits at the root, not under the camera, so the camera that follows the
		// rider does not carry the labels.
		GameObject ui = Obj("UI Root", null, 0f, 0f, 110f);
		foreach (string name in new[] { "labOtschet", "labSpeed", "labInfo", "labTap" }) Label(name, ui);
		GameObject result = Panel("resultPanel", ui, 0f).gameObject;
		Label("labResult", result);
		Label("labMaxHight", result);
		// RestartBtn is inside resultPanel, made at alpha 0, so it refuses taps until the result
		// shows; BackBtn is outside and can be tapped at once.
		Button<butRestartRocketBoy>("RestartBtn", result, 0f, -200f, null);
		Button<butBackToMain>("BackBtn", ui, -250f, 500f, null);
		Panel("socialPanel", ui, 0f);

		GameObject rider = Obj("RocketBoy", null);
		// The rider's 0.8 by 1 box carries coinIntersect, and the coin prefabs below are triggers.
		rider.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1f, 1f);
		rider.AddComponent<coinIntersect>();
		cameraScript follow = cam.gameObject.AddComponent<cameraScript>();
		follow.targetPoint = rider.transform;
		follow.height = 2f;

		rocketBoyController rb = Obj("Controller", null).AddComponent<rocketBoyController>();
		rb.rocketBoy = rider;
		rb.coinsPrefabs = new GameObject[2];
		// Both coin prefabs are built the same way, as a 1 by 1 by 1 trigger with a Renderer.
		for (int i = 0; i < 2; i++)
			rb.coinsPrefabs[i] = Engine.Prefab(() =>
			{
				GameObject coin = new GameObject("CoinPrefab");
				BoxCollider box = coin.AddComponent<BoxCollider>();
				box.size = new Vector3(1f, 1f, 1f);
				box.isTrigger = true;
				coin.AddComponent<Renderer>();
				return coin;
			});
		rb.addSpeedForTouch = 2;
		rb.startSpeed = 20;
		rb.addSpeedForCoin = 10;
		rb.distanceForCoins = 10;
		rb.kolCoinsForDist = 5;
		rb.radostForDistance = 2;
	}

	/// <summary>The tile-turn picture: twelve cells, each a tile and the button that turns it; the new puzzle and the way back.</summary>
	public static void PuzzleGaltelor()
	{
		MainCamera(0f, 0f, 5f);
		GameObject ui = Obj("UI Root", null, 0f, 0f, 110f);
		for (int row = 0; row < 4; row++)
			for (int col = 0; col < 3; col++)
			{
				// Names join row and column: cell12 is row 1, column 2, at x -200 + 400 = 200 and
				// y 300 - 200 = 100; the twelve cells run from cell00 to cell32.
				GameObject cell = Obj("cell" + row + col, ui, -200f + 200f * col, 300f - 200f * row);
				Obj("Tile", cell).AddComponent<UITexture>();
				// Every cell's button is named Btn, so a command picks one through its cell, such
				// as cell12/Btn.
				Button<rotateTexture>("Btn", cell, 0f, 0f, null);
			}
		Label("labTime", ui);
		Button<restartPuzzle>("NewPuzzleBtn", ui, 250f, 500f, null);
		Button<butBackToMain>("BackBtn", ui, -250f, 500f, null);
		GameObject result = Panel("resultPanel", ui, 0f).gameObject;
		Label("labResult", result);
		Label("labMaxTime", result);
		Label("labYourTime", result);
		// NewBtn sits in the hidden result panel beside its three labels, while NewPuzzleBtn above
		// stays visible.
		Button<restartPuzzleGaltelor>("NewBtn", result, 0f, -200f, null);
		galtelorController gc = Obj("galtelorController", null).AddComponent<galtelorController>();
		gc.gameTime = 120;
		gc.kolCoinsForWin = 30;
		gc.ptRadostForWin = 10;
	}

	/// <summary>The line-slide match: the board's controller, seven balls, the labels, the reload and the way back.</summary>
	public static void PuzzleScene()
	{
		MainCamera(0f, 0f, 3.5f);
		GameObject ui = Obj("UI Root", null, 0f, 0f, 110f);
		Label("labTime", ui);
		Label("labScore", ui);
		Button<butBackToMain>("BackBtn", ui, -250f, 500f, null);
		GameObject result = Panel("resultPanel", ui, 0f).gameObject;
		Label("labResult", result);
		Label("labMaxHight", result);
		// ReloadBtn, like the other result buttons, cannot be tapped until resultPanel's alpha
		// rises.
		Button<restartKamas>("ReloadBtn", result, 0f, -200f, null);

		GameController gc = Obj("Controller", null).AddComponent<GameController>();
		gc.gameTime = 120;
		gc.levelScore = 500;
		gc.kolCoinsForWin = 50;
		gc.kolRadostForWin = 20;
		gc.audioVzriv = Clip("vzriv", 0.5f);
		gc.audioLevel = Clip("level", 60f);
		gc.audioTimeOut = Clip("timeout", 2f);
		gc.audioButton = Clip("button", 0.2f);
		gc.particleVzriv = Particle("Vzriv");
		gc.ballPrefabs = new GameObject[7];
		// ballPrefabs and textureBall have seven entries each, one 8 by 8 texture per ball kind.
		gc.textureBall = new Texture[7];
		for (int i = 0; i < 7; i++)
		{
			gc.textureBall[i] = new Texture2D(8, 8);
			gc.ballPrefabs[i] = Engine.Prefab(() =>
			{
				GameObject ball = new GameObject("Ball" + i);
				ball.tag = "tagBall";
				ball.AddComponent<Properties>();
				// Each ball keeps its collider and renderer on a Body child, not on the tagged
				// root.
				GameObject body = new GameObject("Body");
				body.transform.parent = ball.transform;
				body.AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 1f);
				body.AddComponent<Renderer>().material.mainTexture = gc.textureBall[i];
				return ball;
			});
		}
	}
}
