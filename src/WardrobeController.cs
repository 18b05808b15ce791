/*
 * Runs the wardrobe screen: it makes sure the skin folders exist on disk and seeds them from
 * bundled textures, then builds a scrollable grid of skin cells. The grid holds the basic skins,
 * then user skins up to the number of bought cells, then empty cells and an add-slot cell. The
 * lists lvl, price and buyedSkn are indexed like skinKey, and indices below 15 are treated as
 * priced, level-gated skins. Clicks reach GUIKeyTrap by GameObject name and are dispatched to
 * selection or to a matching ...Clicked method. Purchases deduct coins, persist them through Save
 * and settings keychain updates, and refresh the cell state sprites.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class WardrobeController : MonoBehaviour {
	/// <summary>
	/// Fallback count of user skin cells when the saved count is out of range.
	/// </summary>
	public const int defaultBuyedCell = 1;

	public static WardrobeController thisScript;
	[HideInInspector]
	public UILabel skinPrice;
	[HideInInspector]
	public UIImageButton setBtn;
	[HideInInspector]
	public UISprite lockSkin;
	[HideInInspector]
	public UILabel levelLabel;
	[HideInInspector]
	public UILabel levelRec;
	[HideInInspector]
	public GameObject editBtn;

	public GameObject selfObj;
	public GameObject grid;
	public GameObject previewModel;
	public GameObject buyBtn;
	public UIPanel buttonBox;
	public int emptyCels;
	public GameObject prefab;
	public GameObject plaeyr;
	public UIFont font;
	private bool previewModelVisible = false;

	public int buyedCels;

	/// <summary>
	/// Required level, price and bought flag per priced skin; all three are filled in SkinLoader at
	/// the same index as the skin's button in skinKey.
	/// </summary>
	private List<float> lvl=new List<float>();
	private List<int> price=new List<int>();
	private List<bool> buyedSkn=new List<bool>();
	/// <summary>
	/// Cell buttons in grid order: basic skins, then user skins, then empty "B" cells; the "A"
	/// add-slot cell is not in this list.
	/// </summary>
	private List<UIImageButton> skinKey=new List<UIImageButton>(); 
	public List<bool> activeSkin=new List<bool>();
	/// <summary>
	/// Index into skinKey of the highlighted cell, or -1 before the first selection.
	/// </summary>
	public int selectedSkin=-1;

	/// <summary>
	/// Runs before Start, so the folders SkinLoader reads already exist; a folder is seeded from
	/// Resources only when neither a file nor a directory exists at its path.
	/// </summary>
	void Awake(){
		UnityEngine.Object[] tArr;
		if (!ChekcOnDisk("basic")) {
			CreateDir ("basic");
			tArr = Resources.LoadAll ("Skins/basic", typeof(Texture));

			for(int i=0;i<tArr.Length;i++){
				SkinsManager.SaveTextureWithName(tArr[i] as Texture2D,"basic/"+tArr[i].name, false);
			}
		}

		
		if (!ChekcOnDisk("auxiliary")) {
			CreateDir ("auxiliary");

			tArr = Resources.LoadAll ("Skins/auxiliary", typeof(Texture));
		
			for(int i=0;i<tArr.Length;i++){
				SkinsManager.SaveTextureWithName(tArr[i] as Texture2D,"auxiliary/"+tArr[i].name, false);
			}
		}

		if (!ChekcOnDisk("userSkins")) {
			CreateDir ("userSkins");
		}
	}

	void Start(){
		thisScript=this;
		// Start must set thisScript and find these widgets before SkinLoader, which writes to them
		// through SkinKeyClicked.
		selfObj=GameObject.Find ("Wardrobe");
		GameObject.Find ("SkinsMkrBtn").SetActive (false);
		editBtn=GameObject.Find ("Wardrobe/Down/EditBtn");
		buyBtn=GameObject.Find ("Wardrobe/Down/BuyBtn");
		setBtn=GameObject.Find ("Wardrobe/Down/SetBtn").GetComponent<UIImageButton> ();
		grid=GameObject.Find ("Wardrobe/Down/MPanel/ButtonBox/Grid");
		buttonBox=GameObject.Find ("Wardrobe/Down/MPanel/ButtonBox").GetComponent<UIPanel>();
		previewModel=GameObject.Find ("Wardrobe/Centr/Ender_middle");
		skinPrice=GameObject.Find("SkinPrice").GetComponent<UILabel>();
		lockSkin=GameObject.Find("LockSkin").GetComponent<UISprite>();
		levelLabel=GameObject.Find ("LevelLabel").GetComponent<UILabel>();
		levelRec=GameObject.Find ("LevelRec").GetComponent<UILabel>();
		buyedCels = Load.LoadInt ("UserCels");
		// A saved count below 1 or above 199 is reset to 1 and written back so Load and the
		// keychain agree.
		if (buyedCels < defaultBuyedCell | buyedCels > 199) {
			buyedCels = defaultBuyedCell;
			Save.SaveInt ("UserCels", buyedCels);
			settings.updateKeychainCels();
		}

		SkinLoader ();

	}

	void SkinLoader(){
		string[] files;
		string name;
		int j=0;
		Texture2D tex=new Texture2D(64,64);
		
		// Fifteen entries are added, in the same order as the sorted basic skin files; lvl is
		// zero-based, so lvl 2 is shown as "3 LEVEL".
		lvl.Add (0);
		price.Add (0);
		buyedSkn.Add (true);
		lvl.Add (1);
		price.Add (100);
		buyedSkn.Add (false);
		lvl.Add (1);
		price.Add (100);
		buyedSkn.Add (false);
		lvl.Add (2);
		price.Add (150);
		buyedSkn.Add (false);
		lvl.Add (3);
		price.Add (200);
		buyedSkn.Add (false);
		lvl.Add (3);
		price.Add (200);
		buyedSkn.Add (false);
		lvl.Add (4);
		price.Add (300);
		buyedSkn.Add (false);
		lvl.Add (4);
		price.Add (300);
		buyedSkn.Add (false);
		lvl.Add (5);
		price.Add (400);
		buyedSkn.Add (false);
		lvl.Add (6);
		price.Add (550);
		buyedSkn.Add (false);
		lvl.Add (6);
		price.Add (550);
		buyedSkn.Add (false);
		lvl.Add (7);
		price.Add (700);
		buyedSkn.Add (false);
		lvl.Add (7);
		price.Add (700);
		buyedSkn.Add (false);
		lvl.Add (8);
		price.Add (1000);
		buyedSkn.Add (false);
		lvl.Add (9);
		price.Add (1500);
		buyedSkn.Add (false);

		// Copies the fifteen keychain purchase values into Save flags before UpdateBuyedSkins
		// reads those flags; any nonzero keychain value counts as bought.
		for (int i=0;i<15;i++) {
			if(CryptoPlayerPrefs.GetInt(settings.keychainKeySkin_+i)==0){
				Save.SaveBool(settings.keySkin+i,false);
			}else{
				Save.SaveBool(settings.keySkin+i,true);
			}
		}
		UpdateBuyedSkins ();

		files=System.IO.Directory.GetFiles(SkinsManager._PathBase+"/basic");
		// Ordinal sort keeps the file order stable so each texture lines up with its level and
		// price index.
		Array.Sort (files, StringComparer.Ordinal);
		foreach(string f in files){
			name=SkinsManager.ExtractFileName(f);
			// Drops the last four characters, so a file name such as knight.png becomes knight.
			name=name.Remove(name.Length-4,4);
			tex=SkinsManager.TextureForName("basic/"+name);
			tex.name=name;

			// Zero-pads single digits, giving SkinKey03, so every name has the 7-character prefix
			// that GUIKeyTrap strips.
			if(j<10){
				skinKey.Add(CreateButton("SkinKey0"+j,"SKIN",tex));
			}else{
				skinKey.Add(CreateButton("SkinKey"+j,"SKIN",tex));
			}
			j++;
			activeSkin.Add(true);
		}

		files=System.IO.Directory.GetFiles(SkinsManager._PathBase+"/userSkins");
		// Only as many user skins as bought cells are shown; with 3 cells and 5 files, 3 are shown
		// and none stay empty, while with 1 file 2 empty cells are added.
		emptyCels=buyedCels;
		foreach(string f in files){
			if (emptyCels>0) {
				name=SkinsManager.ExtractFileName(f);
				name=name.Remove(name.Length-4,4);
				Debug.Log (name);
				tex=SkinsManager.TextureForName("userSkins/"+name);
				tex.name=name;
				skinKey.Add(CreateButton("BaaaKey"+j,"SKIN",tex));
				j++;
				activeSkin.Add(true);
				emptyCels--;
			}
		}
		if (emptyCels>0) {
			AddEmptyCell(emptyCels);
		}
		PlayerPrefs.SetInt ("ECells", emptyCels);
		UpdateSkinsStatus ();
		// Selects the first cell so the preview and the buttons show a valid state.
		SkinKeyClicked (0);
		CreateButton ("A", "AddSlot", null);
	}

	public void UpdateBuyedSkins(){
		for (int i=0; i<buyedSkn.Count; i++) {
			buyedSkn[i]=Load.LoadBool(settings.keySkin+i);
		}
	}

	public void UpdateSkinsStatus(){
		for (int i=0; i<skinKey.Count; i++) {
			// Empty and add-slot cells have no TextureObj or StateSprite, so they are skipped.
			if(skinKey[i].name!="A"&skinKey[i].name!="B"){

				UISprite s=skinKey[i].gameObject.transform.FindChild("StateSprite").GetComponent<UISprite>();
				s.atlas=null;
				// Locks when the required level lvl+1 exceeds the player's level; the current-skin
				// check comes after, so "choose" overrides the lock icon.
				if(i<15&&lvl[i]+1>playerProperties.myProp.myLevel){
					s.atlas=GUIcontroller.thisScript.myAtlas;
					s.spriteName="lock_level";
				}
				if(skinKey[i].GetComponent<TextureObj>().texture.name==playerProperties.myProp.skinName){
					s.atlas=GUIcontroller.thisScript.myAtlas;
					s.spriteName="choose";
				}

			}
		}
	}

	public void AddEmptyCell(int count){
		for (int i=0; i<count; i++) {
			skinKey.Add(CreateButton("B","EMPTY",null));

		}
	}
	/// <summary>
	/// Builds one grid cell; call becomes the GameObject name that WardrobeKeyHook sends back on
	/// click, and name becomes the preview model's name.
	/// </summary>
	UIImageButton CreateButton(string call,string name,Texture texture){
		int depth;
		GameObject g;

		depth = NGUITools.CalculateNextDepth(grid);
		g = NGUITools.AddChild(grid);
		g.name=call;
		UIImageButton button = g.AddComponent<UIImageButton>();
		button.target = NGUITools.AddWidget<UISprite>(g);
		button.target.name = "Background";
		button.target.depth = depth;
		button.target.atlas=GUIcontroller.thisScript.myAtlas;
		button.target.spriteName="skin";
		button.target.transform.localScale = new Vector3(170f,208f,1f);
		button.target.MakePixelPerfect();
		button.normalSprite = "skin_on";
		button.hoverSprite = "skin_on";
		button.pressedSprite = "skin_n";
		button.disabledSprite="skin";

		BoxCollider boxCol = NGUITools.AddWidgetCollider(g);
		boxCol.center=new Vector3(0,0,-21);
		boxCol.size=new Vector3(170,208,1);

		UISprite image = NGUITools.AddWidget<UISprite>(g);
		
		if (texture!=null) {
			GameObject model = Instantiate(prefab) as GameObject;
			model.transform.parent=g.transform;
			model.layer = 8;
			model.name = name;
			model.transform.localScale = new Vector3 (120, 120, 120);
			model.transform.localPosition = new Vector3 (0, 20, 2);
			model.SetActive(true);
			GUIcontroller.thisScript.SetTexturePreview(g,texture);
			// TextureObj carries the cell's texture, which selection, editing and equipping read
			// back by index.
			TextureObj tObj=g.AddComponent<TextureObj>();
			tObj.texture=texture;
			tObj.active=false;
			
			// UpdateSkinsStatus looks up this child by name to draw the lock or chosen icon.
			image.name = "StateSprite";
			image.spriteName=string.Empty;
			image.transform.localPosition = new Vector3 (40,-75, 0f);
			image.transform.localScale = new Vector3 (35,35, 0f);
		}else{
			if(call=="A"){
				image.name = "AddSprite";
				image.atlas=GUIcontroller.thisScript.myAtlas;
				image.spriteName="add_slot";
				image.transform.localPosition = new Vector3 (0, 0, 0f);
				image.transform.localScale = new Vector3 (156,194, 0f);
			}
			if(call=="B"){
				image.name = "EmptySprite";
				image.atlas=GUIcontroller.thisScript.myAtlas;
				image.spriteName="empty_slot";
				image.transform.localPosition = new Vector3 (0, 0, 0f);
				image.transform.localScale = new Vector3 (156,194, 0f);
			}
		}

		g.AddComponent<UIDragPanelContents>();

		g.AddComponent<WardrobeKeyHook>();
		
		// Resets the scroll position and re-lays out the grid after every added cell.
		grid.transform.parent.GetComponent<UIDraggablePanel> ().ResetPosition();
		
		grid.GetComponent<UIGrid> ().Reposition ();
		
		return g.GetComponent<UIImageButton>();
	}
	
	public void GUIKeyTrap(string Btn_Name){
		if(Btn_Name.IndexOf("SkinKey")>-1|Btn_Name.IndexOf("BaaaKey")>-1){
			// Both prefixes are seven characters long, so SkinKey03 gives 3 and BaaaKey17 gives
			// 17.
			int tInt=int.Parse(Btn_Name.Remove(0,7));
			// Clicking the already selected cell does nothing, which keeps the sprite rotation
			// below in step.
			if(tInt>-1&tInt!=selectedSkin){
				if(selectedSkin>-1){
					ReleaseBtn(selectedSkin);
				}
				SkinKeyClicked(tInt);
			}
		}else{
			object[] p=new object[]{};
			// Other names map to a public method by suffix, so BuyBtn calls BuyBtnClicked and B
			// calls BClicked.
			System.Reflection.MethodInfo m = this.GetType().GetMethod(Btn_Name+"Clicked");
			if(m!=null){
				m.Invoke(this,p);
			}else{
				Debug.Log ("Wardrobe main controller : Not found method:"+Btn_Name+"Clicked");
			}
		}
	}
	
	public void AClicked() {
		// Adds 100 once; the Buy...Place handlers subtract it again after a successful purchase.
		if(GUIcontroller.thisScript.curentRoom<100){
			GUIcontroller.thisScript.curentRoom+=100;
		}
	}
	
	public void BClicked() {
		// SM_action 1 is set when an empty cell is opened and 2 when an existing skin is edited,
		// each saved before the SkinEditor scene loads.
		Save.SaveInt ("SM_action",1);
		GUIcontroller.thisScript.SaveBeforeChengeScene ();
		playerProperties.myProp.toSkinMaker = true;
		playerProperties.myProp.savePlayerProps ();
		Application.LoadLevel ("SkinEditor");
	}
	
	public void EditBtnClicked() {
		Save.SaveInt ("SM_action",2);
		// The skin's texture name is stored so the editor can pick up the selected skin.
		Save.SaveString ("SM_name",skinKey[selectedSkin].GetComponent<TextureObj>().texture.name);
		GUIcontroller.thisScript.SaveBeforeChengeScene ();
		playerProperties.myProp.toSkinMaker = true;
		playerProperties.myProp.savePlayerProps ();
		Application.LoadLevel ("SkinEditor");

	}
	public void ReleaseBtn(int Btn) {
		// Rotates the normal, disabled and hover sprites; starting from skin_on, skin_on and skin,
		// one rotation gives skin, skin_on and skin, and a second restores the original, so select
		// and release toggle the look.
		skinKey[Btn].normalSprite = skinKey[Btn].disabledSprite;
		skinKey[Btn].disabledSprite = skinKey[Btn].hoverSprite;
		skinKey[Btn].hoverSprite = skinKey[Btn].normalSprite;
		skinKey[Btn].target.spriteName = skinKey[Btn].normalSprite;
		if(Btn<15){
			skinPrice.text=string.Empty;
		}
	}
	public void SkinKeyClicked(int Btn) {
		skinKey[Btn].normalSprite = skinKey[Btn].disabledSprite;
		skinKey[Btn].disabledSprite = skinKey[Btn].hoverSprite;
		skinKey[Btn].hoverSprite = skinKey[Btn].normalSprite;
		skinKey[Btn].target.spriteName = skinKey[Btn].normalSprite;
		GUIcontroller.thisScript.SetTexturePreview (previewModel,skinKey[Btn].GetComponent<TextureObj>().texture);
		selectedSkin=Btn;
		if (Btn < 15) {
			editBtn.SetActive(false);
			levelLabel.text=(lvl[Btn]+1f).ToString()+" LEVEL";
			skinPrice.text=string.Empty;
			// For whole-number levels this matches the lock test in UpdateSkinsStatus: lvl 2 is
			// unlocked from level 3.
			if(lvl[Btn]<playerProperties.myProp.myLevel){
				lockSkin.atlas=null;
				levelRec.text=string.Empty;
				if(buyedSkn[Btn]){
					buyBtn.SetActive(false);
					setBtn.gameObject.SetActive(true);
					if(skinKey[Btn].GetComponent<TextureObj>().texture .name==playerProperties.myProp.skinName){
						setBtn.isEnabled=false;
					}else{
						setBtn.isEnabled=true;
					}
				}else{
					buyBtn.SetActive(true);
					setBtn.gameObject.SetActive(false);
					skinPrice.text=price[Btn].ToString();
				}
			}else{
				lockSkin.atlas=GUIcontroller.thisScript.myAtlas;
				levelRec.text="Requred";
				buyBtn.SetActive(false);
				setBtn.gameObject.SetActive(false);
			}
		}else{
			// Indices 15 and above are user skins: editable, always settable, with no price or
			// level.
			editBtn.SetActive(true);
			lockSkin.atlas=null;
			buyBtn.SetActive(false);
			setBtn.gameObject.SetActive(true);
			setBtn.isEnabled=true;
			skinPrice.text=string.Empty;
			levelLabel.text=string.Empty;
			levelRec.text=string.Empty;
		}
	}

	public void BuyBtnClicked() {
		// The buy button is shown only for indices below 15, so price has an entry here.
		int p = price [selectedSkin];
		if (playerProperties.myProp.kolMonet >= p) {
			Debug.Log ("buySkin");
			playerProperties.myProp.kolMonet-=p;
			Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
			buyedSkn[selectedSkin]=true;
			Save.SaveBool(settings.keySkin+selectedSkin,true);
			// The keychain copies are refreshed after the Save writes so that both stores hold the
			// new coin total and purchase flags.
			settings.updateKeychainAllSkin();
			settings.updateKeychainCoins();
			UpdateSkinsStatus();
			
			buyBtn.SetActive(false);
			setBtn.gameObject.SetActive(true);
			setBtn.isEnabled=true;
		} else {
			GUIcontroller.thisScript.ShowWarningMsg();
			Debug.Log ("showDialog");
		}
	}
	
	public void SetBtnClicked() {
		Debug.Log ("Set Skin");
		// A priced skin is equipped only if bought and its name is saved; a user skin's name is
		// set on playerProperties only.
		if (selectedSkin<15) {
			if(buyedSkn[selectedSkin]){
				GUIcontroller.thisScript.SetTexturePreview(plaeyr,skinKey[selectedSkin].GetComponent<TextureObj>().texture);
				playerProperties.myProp.skinName=skinKey[selectedSkin].GetComponent<TextureObj>().texture.name;
				Save.SaveString(settings.skinName,playerProperties.myProp.skinName);
				setBtn.isEnabled=false;
				UpdateSkinsStatus();
			}
			
		}else{
			GUIcontroller.thisScript.SetTexturePreview(plaeyr,skinKey[selectedSkin].GetComponent<TextureObj>().texture);
			playerProperties.myProp.skinName=skinKey[selectedSkin].GetComponent<TextureObj>().texture.name;
			setBtn.isEnabled=false;
			UpdateSkinsStatus();
		}
	}

	public void Buy1PlaceBtnClicked() {
		// One cell costs 1000 coins, three cost 2000 and five cost 4000; cells are added to the
		// grid at once and the new count is persisted.
		if (playerProperties.myProp.kolMonet >= 1000) {
			playerProperties.myProp.kolMonet-=1000;
			Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
			AddEmptyCell(1);
			buyedCels++;
			emptyCels++;
			Save.SaveInt ("UserCels",buyedCels);
			settings.updateKeychainCels();
			settings.updateKeychainCoins();
			// Undoes the +100 that AClicked added.
			GUIcontroller.thisScript.curentRoom-=100;
		} else {
			GUIcontroller.thisScript.ShowWarningMsg();
		}
	}
	public void Buy3PlaceBtnClicked() {
		if (playerProperties.myProp.kolMonet >= 2000) {
			playerProperties.myProp.kolMonet-=2000;
			Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
			AddEmptyCell(3);
			buyedCels+=3;
			emptyCels+=3;
			Save.SaveInt ("UserCels",buyedCels);
			settings.updateKeychainCels();
			settings.updateKeychainCoins();
			GUIcontroller.thisScript.curentRoom-=100;
		} else {
			GUIcontroller.thisScript.ShowWarningMsg();
		}
	}
	public void Buy5PlaceBtnClicked() {
		if (playerProperties.myProp.kolMonet >= 4000) {
			playerProperties.myProp.kolMonet-=4000;
			Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
			AddEmptyCell(5);
			buyedCels+=5;
			emptyCels+=5;
			Save.SaveInt ("UserCels",buyedCels);
			settings.updateKeychainCels();
			settings.updateKeychainCoins();
			GUIcontroller.thisScript.curentRoom-=100;
		} else {
			GUIcontroller.thisScript.ShowWarningMsg();
		}
	}

	/// <summary>
	/// Returns true if the path exists as either a file or a directory.
	/// </summary>
	bool ChekcOnDisk (string fileName)
	{
		string p = Path.Combine (SkinsManager._PathBase, fileName);
		bool ret = false;
		if(File.Exists(p)) {
			ret = true;  			
		}else if(Directory.Exists(p)) {
			ret=true;   		
		}
		return ret;
	}
	
	/// <summary>
	/// Returns whether the directory exists after the create call; the result is only logged.
	/// </summary>
	bool CreateDir(string dirName){
		string p = Path.Combine (SkinsManager._PathBase, dirName);
		Directory.CreateDirectory (p);
		if (Directory.Exists (p)) {
			Debug.Log ("Directory "+dirName+" create");
			Debug.Log (Path.Combine (SkinsManager._PathBase, dirName));
			return true;
		} else {
			Debug.Log ("Directory "+dirName+" not create");
			return false;
		}
	}

}
