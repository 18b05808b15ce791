/*
 * Drives the game-room, kitchen and bath buttons with scripted clicks, presses, touches and frame
 * steps. It then checks the pet's values, animator states, coins and the objects on screen. Most
 * tests start from Game.Second, and ToRoom walks right from there. The last test reads pixels from
 * the pet mesh's texture through Skin and DirtPixels to see how dirtyArray values are painted onto
 * the skin and cleared.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class KitchenBathTests
{
	/// <summary>
	/// Joined with a button name for press and release commands, and trimmed of its last slash to
	/// find the grid object itself.
	/// </summary>
	const string Grid = "Food/Down/MPanel/ButtonBox/Grid/";

	/// <summary>
	/// Clicks the right arrow room - 1 times with 100 frames after each click, so ToRoom(3) makes
	/// two moves and ToRoom(1) none.
	/// </summary>
	static Game ToRoom(int room)
	{
		Game g = Game.Second();
		for (int i = 1; i < room; i++) g.Do("click LeftRightBtnPanel/TopRight/RightBtn", "frames 100");
		return g;
	}

	[Fact]
	public void ABallWhenThePetHasTheEnergyAndPlayingRaisesJoy()
	{
		Game g = Game.Second();
		g.Do("click GameRoom/DownRight/GameBtn", "frames 2");
		Assert.NotNull(GameObject.FindGameObjectWithTag("tagBall"));
		float joy = Game.Pet.radost;
		g.Do("touch began 0 2.5", "frames 2");
		Assert.True(Game.Pet.isPlayingBall);
		Assert.True(Game.State("playing_with_ball"));
		g.Do("frames 100");
		Assert.True(Game.Pet.radost > joy);
		Assert.True(g.Logged("ball "));
		// Play ends on its own within these 300 frames, and both the pet flag and the animator
		// bool must be cleared.
		g.Do("frames 300");
		Assert.False(Game.Pet.isPlayingBall);
		Assert.False(Game.Anim.GetBool("playing_with_ball"));
	}

	[Fact]
	public void TooTiredThePetRefusesAndShowsTheSleepWish()
	{
		Game g = Game.Second();
		// With tonus at 10 the game button creates no ball, and the pet shows the no state with
		// the sleep wish instead.
		Game.Pet.tonus = 10f;
		g.Do("click GameRoom/DownRight/GameBtn");
		Assert.Null(GameObject.FindGameObjectWithTag("tagBall"));
		Assert.True(Game.State("no"));
		Assert.NotNull(GameObject.Find("Cloud/WishSleep"));
		g.Do("click GameRoom/DownLeft/ShopBtn");
		Assert.Equal(1, GUIcontroller.thisScript.curentRoom);
	}

	[Fact]
	public void FoodPanelShowsPricesAndAnItemDraggedToTheMouthIsEatenForItsPrice()
	{
		Game g = ToRoom(3);
		g.Do("click Kitchen/DownLeft/FoodBtn", "frames 3");
		Assert.Contains("panel Food", g.Screen());
		// The price shown, 15, is what the drop charges below: kolMonet falls to 85 and sitost
		// rises by up to 15.
		Assert.Equal("15", Game.Get<UILabel>(Grid + "Food2Btn/Price").text);
		float food = Game.Pet.sitost;
		g.Do("press " + Grid + "Food2Btn", "touch moved 8.4 0.8");
		// While the item is still being dragged, the IndMain slider shows a preview value before
		// anything is charged.
		Assert.True(Game.Get<UISliderAdv>("IndMain").prwValue > 0f);
		g.Do("release " + Grid + "Food2Btn");
		Assert.Equal(85, Game.Pet.kolMonet);
		Assert.InRange(Game.Pet.sitost, food + 14.9f, food + 15f);
		Assert.True(Game.State("eating"));

		// A second drag released at (5, 0.5) instead of (8.4, 0.8) is not charged and leaves no
		// Food2 object behind.
		g.Do("frames 60", "press " + Grid + "Food2Btn", "touch moved 5 0.5", "release " + Grid + "Food2Btn");
		Assert.Equal(85, Game.Pet.kolMonet);
		Assert.Null(GameObject.Find("Food2"));
	}

	[Fact]
	public void FoodPagesWrapAround()
	{
		Game g = ToRoom(3);
		Transform grid = GameObject.Find(Grid.TrimEnd('/')).transform;
		g.Do("click Kitchen/DownLeft/FoodBtn", "frames 3", "click Food/Down/RightDown");
		// The pages sit at x = -200, -800 and -1400. Right from -1400 wraps to -200, and left from
		// -200 wraps back to -1400.
		Assert.Equal(-800f, grid.localPosition.x);
		g.Do("click Food/Down/RightDown", "click Food/Down/RightDown");
		Assert.Equal(-200f, grid.localPosition.x);
		g.Do("click Food/Down/LeftDown");
		Assert.Equal(-1400f, grid.localPosition.x);
	}

	[Fact]
	public void TooFewCoinsOpenTheWarningAndNothingIsServed()
	{
		Game g = ToRoom(3);
		// Ten coins are below the 15 that Food2Btn costs, so the press goes straight to room code
		// 21013. The warning panel only counts as on screen after 25 frames.
		Game.Pet.kolMonet = 10;
		g.Do("click Kitchen/DownLeft/FoodBtn", "frames 3", "press " + Grid + "Food2Btn");
		Assert.Equal(21013, GUIcontroller.thisScript.curentRoom);
		Assert.False(Game.Pet.isFoodClick);
		Assert.Null(GameObject.Find("Food2"));
		g.Do("frames 25");
		Assert.Contains("panel WarningPanel", g.Screen());
	}

	[Fact]
	public void DrinksRaiseEnergyJoyOrTheLevel()
	{
		Game g = ToRoom(3);
		// 600 coins cover both drinks: Drink4 costs 30 and Drink5 costs 500, which leaves the 70
		// checked at the end.
		Game.Pet.kolMonet = 600;
		const string drinks = "Drink/Down/MPanel/ButtonBox/Grid/";
		g.Do("click Kitchen/DownRight/DrinkBtn", "frames 3");
		Assert.Equal(23, GUIcontroller.thisScript.curentRoom);
		float joy = Game.Pet.radost;
		g.Do("press " + drinks + "Drink4Btn", "touch moved 8.4 0.8", "release " + drinks + "Drink4Btn");
		Assert.InRange(Game.Pet.radost, joy + 14.9f, joy + 15f);
		g.Do("frames 60", "press " + drinks + "Drink5Btn", "touch moved 8.4 0.8", "release " + drinks + "Drink5Btn");
		// Drink5 raises myLevel by one, and the new level is written under keyMyLevel at once.
		Assert.Equal(2, Game.Pet.myLevel);
		Assert.Equal(2, Load.LoadInt(settings.keyMyLevel));
		Assert.Equal(600 - 30 - 500, Game.Pet.kolMonet);
	}

	[Fact]
	public void TheBrushLowersTheDirtOfThePartItRubs()
	{
		Game g = ToRoom(4);
		// Both slots start equal, so a change in slot 0 alone shows which part the brush touched.
		Game.Pet.dirtyArray[0] = 40f;
		Game.Pet.dirtyArray[1] = 40f;
		g.Do("press BathRoom/DownRight/ShowerBtn");
		Assert.True(Game.Pet.isWash);
		g.Do("touch moved 12.6 0.95", "touch moved 12.0 1.6");
		// Each pair of moves over the same spot lowers slot 0 by 10: 40, then 30, then 20 after
		// the second pair. Slot 1 stays at 40 throughout.
		Assert.Equal(30f, Game.Pet.dirtyArray[0]);
		Assert.Equal(40f, Game.Pet.dirtyArray[1]);
		Assert.True(Game.State("washing"));
		Assert.NotNull(GameObject.Find("particleForWashing"));
		g.Do("touch moved 12.6 0.95", "touch moved 12.6 1.6", "release BathRoom/DownRight/ShowerBtn");
		Assert.Equal(20f, Game.Pet.dirtyArray[0]);
		Assert.False(Game.Pet.isWash);
		Assert.Null(GameObject.Find("Brush"));
		Assert.False(Game.Anim.GetBool("washing"));
	}

	/// <summary>
	/// Read again on every call, since the texture object on the mesh is replaced when the dirt
	/// changes.
	/// </summary>
	static Texture2D Skin() { return (Texture2D)GameObject.Find("ender_little/Mesh").GetComponent<Renderer>().material.mainTexture; }

	/// <summary>Grey dirt drawn over the white skin, opaque.</summary>
	static int DirtPixels(int x, int y, int w, int h)
	{
		int n = 0;
		// A pixel counts only when alpha is exactly 1 and red is below 1, which skips pure white
		// pixels and any transparent one.
		foreach (Color c in Skin().GetPixels(x, y, w, h))
			if (c.a == 1f && c.r < 1f) n++;
		return n;
	}

	[Fact]
	public void DirtShowsOnTheSkinByStageAndWashesOff()
	{
		Game g = Game.Second();
		// The base skin image must exist under the game's data folder before dirt is painted on
		// it.
		Assert.True(File.Exists(Path.Combine(g.data, "Skins", "basic", "enderman_01.png")));
		Game.Pet.dirtyArray[0] = 100f;
		g.Do("frames 1");
		// Stage 5 of 5, two pixels a stage, in each piece of the head.
		Assert.Equal(10, DirtPixels(8, 56, 8, 8));
		Assert.Equal(10, DirtPixels(24, 48, 8, 8));
		Texture2D before = Skin();
		Game.Pet.dirtyArray[0] = 60f;
		g.Do("frames 1");
		// Here 60 maps to stage 3 of 5, and 3 stages times 2 pixels gives 6.
		Assert.Equal(6, DirtPixels(8, 56, 8, 8));
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(before == null, "the skin it replaced is destroyed");
		// Slots 4 and 5 paint the same row, the arms.
		Game.Pet.dirtyArray[4] = Game.Pet.dirtyArray[5] = 100f;
		g.Do("frames 1");
		Assert.Equal(4, DirtPixels(43, 62, 2, 2));
		// The 2x2 block at (43, 62) and the 2x30 strip at (41, 32) both carry arm dirt, with 4 and
		// 10 pixels.
		Assert.Equal(10, DirtPixels(41, 32, 2, 30));
		// Slots 2 and 3 share the legs' row, which shows the dirtier and stays as it is.
		Game.Pet.dirtyArray[2] = 100f;
		Game.Pet.dirtyArray[3] = 0f;
		g.Do("frames 1");
		before = Skin();
		g.Do("frames 1");
		// Getting the same texture object back after a frame with no change shows that the skin is
		// not rebuilt every frame.
		Assert.Same(before, Skin());
		Assert.Equal(10, DirtPixels(34, 32, 2, 30));
		Game.Pet.dirtyArray[0] = 0f;
		g.Do("frames 1");
		// Back at 0, slot 0 leaves no dirt pixels in the head rectangle.
		Assert.Equal(0, DirtPixels(8, 56, 8, 8));
	}
}
