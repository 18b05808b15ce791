/*
 * Tests the wardrobe, slot buying, the mini-game menu and the coin shop through clicks and frame
 * steps. It checks grid contents, coins, stored values and curentRoom codes. Wardrobe moves one
 * room right and opens the choose panel, and Active treats a path as shown when GameObject.Find
 * returns it. Some tests follow a purchase across Restart calls or across scene loads recorded in
 * the log.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Path prefix of the wardrobe cells; trimmed of its last slash it names the grid itself.
	/// </summary>
	const string Cells = "Wardrobe/Down/MPanel/ButtonBox/Grid/";

	static Game Wardrobe(Game g)
	{
		// Moves one room right and waits 100 frames before ChooseBtn, then steps 25 more frames.
		g.Do("click LeftRightBtnPanel/TopRight/RightBtn", "frames 100", "click BedRoom/DownLeft/ChooseBtn", "frames 25");
		return g;
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so an inactive button counts as hidden.
	/// </summary>
	static bool Active(string path) { return GameObject.Find(path) != null; }

	[Fact]
	public void WardrobeListsTheSkinsAndABoughtSkinStaysBoughtAndSet()
	{
		Game g = Wardrobe(Game.Second());
		Assert.Contains("panel Wardrobe", g.Screen());
		Transform grid = GameObject.Find(Cells.TrimEnd('/')).transform;
		// 15 skin cells, enderman_01 to enderman_15, followed by the B and A cells.
		Assert.Equal(17, grid.childCount);
		Assert.Equal("enderman_01", grid.GetChild(0).GetComponent<TextureObj>().texture.name);
		Assert.Equal("enderman_15", grid.GetChild(14).GetComponent<TextureObj>().texture.name);
		Assert.Equal("B", grid.GetChild(15).name);
		Assert.Equal("A", grid.GetChild(16).name);
		Assert.Equal("choose", grid.GetChild(0).FindChild("StateSprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("lock_level", grid.GetChild(4).FindChild("StateSprite").GetComponent<UISprite>().spriteName);
		// SkinKeyNN names cell NN counting from 0, so SkinKey04 is child 4, which holds
		// enderman_05.
		g.Do("click " + Cells + "SkinKey03");
		Assert.Equal("Requred", Game.Get<UILabel>("LevelRec").text);
		Assert.False(Active("Wardrobe/Down/BuyBtn") || Active("Wardrobe/Down/SetBtn"));

		// Level 4 unlocks SkinKey04, and 500 coins cover its price of 200, leaving 300 after Buy
		// and Set.
		Game.Pet.myLevel = 4;
		Game.Pet.kolMonet = 500;
		g.Do("click " + Cells + "SkinKey04");
		Assert.Equal("200", Game.Get<UILabel>("SkinPrice").text);
		g.Do("click Wardrobe/Down/BuyBtn", "click Wardrobe/Down/SetBtn");
		Assert.Equal(300, Game.Pet.kolMonet);
		Assert.Equal("enderman_05", Load.LoadString(settings.skinName));
		// Set puts the cell's own texture object on the pet mesh, not a copy of it.
		Assert.Same(grid.GetChild(4).GetComponent<TextureObj>().texture, GameObject.Find("ender_little/Mesh").GetComponent<Renderer>().material.mainTexture);

		// After two restarts ChooseBtn is clicked without moving rooms, so the restored room must
		// be the bedroom.
		g = g.Restart().Restart();
		g.Do("click BedRoom/DownLeft/ChooseBtn", "frames 25", "click " + Cells + "SkinKey04");
		// A bought skin offers only Set, while SkinKey05, never bought, offers Buy again.
		Assert.False(Active("Wardrobe/Down/BuyBtn"));
		Assert.True(Active("Wardrobe/Down/SetBtn"));
		g.Do("click " + Cells + "SkinKey05");
		Assert.True(Active("Wardrobe/Down/BuyBtn"));
	}

	[Fact]
	public void SlotsAreBoughtWithCoinsAndNewOrEditSkinOpensTheSkinEditor()
	{
		Game g = Wardrobe(Game.Second());
		g.Do("click " + Cells + "A", "frames 25");
		// Cell A opens the slot panel under room code 112.
		Assert.Equal(112, GUIcontroller.thisScript.curentRoom);
		g.Do("click BuyPlace/Centr/Buy1PlaceBtn");
		// Buy1PlaceBtn leads to room code 21112, with UserCels stored as 1.
		Assert.Equal(21112, GUIcontroller.thisScript.curentRoom);
		Assert.Equal(1, Load.LoadInt("UserCels"));
		GUIcontroller.thisScript.curentRoom = 112;
		Game.Pet.kolMonet = 2500;
		// With 2500 coins, three slots leave 500, so they cost 2000. UserCels goes from 1 to 4 and
		// the grid from 17 to 20 children.
		g.Do("frames 25", "click BuyPlace/Centr/Buy3PlaceBtn");
		Assert.Equal(12, GUIcontroller.thisScript.curentRoom);
		Assert.Equal(4, Load.LoadInt("UserCels"));
		Assert.Equal(4, CryptoPlayerPrefs.GetInt(settings.keychainKeyCells));
		Assert.Equal(500, Game.Pet.kolMonet);
		Assert.Equal(20, GameObject.Find(Cells.TrimEnd('/')).transform.childCount);
		g.Do("frames 25", "click " + Cells + "B");
		Assert.True(g.Logged("loaded SkinEditor"));
		// B loads SkinEditor with SM_action 1 stored and toSkinMaker set on the pet.
		Assert.Equal(1, Load.LoadInt("SM_action"));
		Assert.True(Game.Pet.toSkinMaker);
	}

	[Fact]
	public void MiniGameMenuBuysWithCoinsPlayOpensTheGameWithTheMusicKeptAndBackReopensTheMenu()
	{
		Game g = Game.Second();
		g.Do("click GameRoom/DownLeft/ShopBtn", "frames 25");
		Assert.Contains("panel MiniGame", g.Screen());
		const string mg = "MiniGame/Centr/MPanel/ButtonBox/";
		// MiniGame1 can be played from the start, while MiniGame2 must be bought first.
		Assert.True(Active(mg + "MiniGame1/PlayBtn"));
		Assert.False(Active(mg + "MiniGame2/PlayBtn"));
		g.Do("click " + mg + "MiniGame2/BuyBtn", "frames 25");
		// Without enough coins the buy opens the warning under room code 21011, and No closes it.
		Assert.Equal(21011, GUIcontroller.thisScript.curentRoom);
		g.Do("click WarningPanel/Centr/NoBtn", "frames 25");
		Game.Pet.kolMonet = 250;
		g.Do("click " + mg + "MiniGame2/BuyBtn");
		// 250 coins leave 50, so MiniGame2 costs 200, and the purchase is stored as
		// keyKeychainGame2 = 1.
		Assert.Equal(50, Game.Pet.kolMonet);
		Assert.True(Active(mg + "MiniGame2/PlayBtn"));
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("keyKeychainGame2"));
		// With 50 coins MiniGame4 also ends on the warning and takes no coins.
		g.Do("click " + mg + "MiniGame4/BuyBtn", "frames 25");
		Assert.Equal(21011, GUIcontroller.thisScript.curentRoom);
		Assert.Equal(50, Game.Pet.kolMonet);
		g.Do("click WarningPanel/Centr/NoBtn", "frames 25");

		// Play loads PuzzleScene while keeping playerProperties, switches the background to
		// mgMusic and stores room 11 in PlayerPrefs.
		g.Do("click " + mg + "MiniGame2/PlayBtn");
		Assert.True(g.Logged("loaded PuzzleScene"));
		Assert.NotNull(GameObject.Find("playerProperties"));
		Assert.True(Game.Pet.isPlayingGame);
		Assert.Equal("mgMusic", audioSettings.thisScript.backgroundSource.clip.name);
		Assert.True(audioSettings.thisScript.backgroundSource.isPlaying);
		Assert.Equal(11, PlayerPrefs.GetInt(settings.curentRoom));

		// BackBtn returns to the MiniGame panel, clears isPlayingGame and switches the background
		// back to music.
		g.Do("click BackBtn", "frames 25");
		Assert.Contains("panel MiniGame", g.Screen());
		Assert.False(Game.Pet.isPlayingGame);
		Assert.Equal("music", audioSettings.thisScript.backgroundSource.clip.name);
		Assert.True(audioSettings.thisScript.backgroundSource.isPlaying);
	}

	[Fact]
	public void MiniGameMenuCloseReloadsTheMainSceneAndPettingWorksAgain()
	{
		Game g = Game.Second();
		g.Do("click GameRoom/DownLeft/ShopBtn", "frames 25", "click MiniGame/Centr/MiniGame0/CloseBtn", "frames 1");
		Assert.True(g.Logged("loaded main"));
		// Exactly one playerProperties may exist after main reloads, so the kept object is not
		// doubled.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "playerProperties");
		Assert.Equal(1, GUIcontroller.thisScript.curentRoom);
		Assert.Equal(0, Engine.exceptions);
		// A touch on the pet at (0, 0.95) must still start touch_head after the reload.
		g.Do("touch began 0 0.95", "touch moved 0 0.9");
		Assert.True(Game.State("touch_head"));
	}

	[Fact]
	public void ShopWarningYesAndNoAndSharing()
	{
		Game g = Game.Second();
		g.Do("click CoinsPanel/TopLeft/CoinBtn", "frames 25");
		Assert.Contains("panel magazinPanel", g.Screen());
		// Each share button logs a post of message 0 to its service.
		g.Do("click magazinPanel/Centr/FSBtn", "click magazinPanel/Centr/TwitBtn");
		Assert.True(g.Logged("post message 0 to Facebook"));
		Assert.True(g.Logged("post message 0 to Twitter"));
		g.Do("click CloseBtnPanel/TopRight/CloseBtn", "frames 25", "click CoinsPanel/TopLeft/TSTBtn", "frames 25");
		Assert.Contains("panel WarningPanel", g.Screen());
		// Yes on the TST warning moves to room code 1001 and shows the shop in place of the
		// warning.
		g.Do("click WarningPanel/Centr/YesBtn", "frames 25");
		Assert.Equal(1001, GUIcontroller.thisScript.curentRoom);
		Assert.DoesNotContain("panel WarningPanel", g.Screen());
		Assert.Contains("panel magazinPanel", g.Screen());
		// BuyCoinsBtn opens the same magazinPanel as CoinBtn.
		g.Do("click CloseBtnPanel/TopRight/CloseBtn", "frames 25", "click CoinsPanel/TopLeft/BuyCoinsBtn", "frames 25");
		Assert.Contains("panel magazinPanel", g.Screen());
		// No on the warning returns straight to room code 1.
		g.Do("click CloseBtnPanel/TopRight/CloseBtn", "frames 25", "click CoinsPanel/TopLeft/TSTBtn", "click WarningPanel/Centr/NoBtn");
		Assert.Equal(1, GUIcontroller.thisScript.curentRoom);
	}
}
