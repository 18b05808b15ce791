/*
 * Plays the rocket game and the tile-turning puzzle through scripted taps, tilts, clicks and
 * frames. It then checks their labels, the result panel, coin rewards and stored records. Ride
 * flies the rocket until a result shows and records the countdown on the way. Tile and Straighten
 * find and turn the tiles of the puzzle's 4x3 grid.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
	static string Text(string name) { return Game.Get<UILabel>(name).text; }

	static rocketBoyController Rocket { get { return rocketBoyController.thisScript; } }

	/// <summary>
	/// Steps up to 2000 times until labResult has text. After step 60, every 20th step is a tap
	/// while taps remain, so 3 taps fall at steps 80, 100 and 120. Otherwise it tilts once GO!
	/// shows, or steps one frame. Each new labOtschet value is recorded once.
	/// </summary>
	static List<string> Ride(Game g, int taps, float tilt)
	{
		List<string> shown = new List<string>();
		for (int f = 0; f < 2000 && Text("labResult") == ""; f++)
		{
			if (f > 60 && f % 20 == 0 && taps-- > 0) g.Do("touch began 0 0");
			else if (Text("labOtschet") == "GO!" && tilt != 0f) g.Do("tilt " + tilt);
			else g.Do("frames 1");
			if (shown.Count == 0 || shown[shown.Count - 1] != Text("labOtschet")) shown.Add(Text("labOtschet"));
		}
		return shown;
	}

	[Fact]
	public void RocketCountsDownFliesAndPaysForTheHeight()
	{
		Game g = Game.Second("RocketBoyGame");
		int coins = Game.Pet.kolMonet;
		float joy = Game.Pet.radost;
		List<string> shown = Ride(g, 3, 0f);
		// The label starts empty, counts down from 5 to 1, then shows GO!.
		Assert.Equal(new[] { "", "5", "4", "3", "2", "1", "GO!" }, shown.GetRange(0, 7).ToArray());
		Assert.Equal("OUR SPEED: 0", Text("labSpeed"));
		int height = (int)Rocket.rocketBoy.transform.position.y;
		Assert.Equal("YOUR RESULTS " + height, Text("labResult"));
		Assert.Equal("max hight:  " + height, Text("labMaxHight"));
		Assert.Equal(1f, Game.Get<UIPanel>("resultPanel").alpha);
		// Coins grow by 5 for each full 10 of height: a height of 47 pays 4 * 5 = 20.
		Assert.Equal(coins + height / 10 * 5, Game.Pet.kolMonet);
		// radost rises by about 2 for each full 10 of height, with 1 of slack.
		Assert.True(Game.Pet.radost > joy + height / 10 * 2 - 1);
		g.Do("click resultPanel/RestartBtn", "frames 1");
		Assert.True(g.Logged("loaded RocketBoyGame"));
		Assert.Equal("", Text("labResult"));
	}

	[Fact]
	public void TapsAndCoinsRaiseTheFlightTiltSteersPastTheCoinsAndTheBestHeightStays()
	{
		Game g = Game.Second("RocketBoyGame");
		Ride(g, 5, 0f);
		int best = (int)Rocket.rocketBoy.transform.position.y;
		// Five taps must carry the rocket above a height of 20.
		Assert.True(best > 20);
		g.Do("click resultPanel/RestartBtn", "frames 1");
		Ride(g, 0, 1f);
		// A tilt of 1 holds the rocket at x = 3, away from the coins. That flight ends lower, so
		// the stored best keeps the first height.
		Assert.Equal(3f, Rocket.rocketBoy.transform.position.x, 3);
		Assert.True(Rocket.rocketBoy.transform.position.y < best);
		Assert.Equal(best, Load.LoadInt(settings.keyMaxHight));
	}

	/// <summary>
	/// Names join the row and column digits, so Tile(1, 2) is cell12/Tile.
	/// </summary>
	static UITexture Tile(int row, int col) { return GameObject.Find("cell" + row + col + "/Tile").GetComponent<UITexture>(); }

	/// <summary>
	/// Each click turns a tile by -90 degrees, so z / 90 clicks bring it back to 0; a tile at 270
	/// takes three.
	/// </summary>
	static void Straighten(Game g, int row, int col)
	{
		for (int n = (int)Tile(row, col).transform.localEulerAngles.z / 90; n > 0; n--)
			g.Do("click cell" + row + col + "/Btn");
	}

	[Fact]
	public void TurningEveryTileStraightWinsAndANewPuzzleTakesTheOtherPicture()
	{
		Game g = Game.Second("puzzleGaltelor");
		Assert.Equal("Time:  01:59", Text("labTime"));
		int coins = Game.Pet.kolMonet;
		Texture picture = Tile(0, 0).mainTexture;
		// All 12 tiles, in 4 rows of 3, must be straight for the win.
		for (int row = 0; row < 4; row++)
			for (int col = 0; col < 3; col++)
				Straighten(g, row, col);
		Assert.Equal("You win!!!", Text("labResult"));
		Assert.Equal(coins + 30, Game.Pet.kolMonet);
		// The time taken is stored as the new best under keyMinTimePuzzle and is below the default
		// of 60.
		Assert.True(Load.LoadFloat(settings.keyMinTimePuzzle) < 60f);
		g.Do("frames 60");
		Assert.Equal(1f, Game.Get<UIPanel>("resultPanel").alpha);
		// After the win, clicks no longer turn tiles.
		g.Do("click cell00/Btn");
		Assert.Equal(0f, Tile(0, 0).transform.localEulerAngles.z);
		g.Do("click resultPanel/NewBtn");
		Assert.Equal(0f, Game.Get<UIPanel>("resultPanel").alpha);
		// NewBtn hides the result and swaps in a different picture.
		Assert.NotSame(picture, Tile(0, 0).mainTexture);
	}

	[Fact]
	public void FourQuarterTurnsBringATileBackAndOneTurnedTileIsNoWin()
	{
		Game g = Game.Second("puzzleGaltelor");
		for (int row = 0; row < 4; row++)
			for (int col = 0; col < 3; col++)
				Tile(row, col).transform.localEulerAngles = new Vector3(0f, 0f, row == 3 && col == 2 ? 90f : 0f);
		g.Do("click cell00/Btn");
		Assert.Equal(270f, Tile(0, 0).transform.localEulerAngles.z);
		g.Do("click cell00/Btn", "click cell00/Btn", "click cell00/Btn");
		Assert.Equal(0f, Tile(0, 0).transform.localEulerAngles.z);
		Assert.Equal("", Text("labResult"));
		Assert.False(galtelorController.thisScript.isEndGame);
	}

	[Fact]
	public void TheTilePuzzleEndsWhenTheTimeRunsOut()
	{
		Game g = Game.Second("puzzleGaltelor");
		// A gameTime of 2 runs out within 110 frames, and after that clicks leave the tiles
		// unturned.
		galtelorController.thisScript.gameTime = 2;
		g.Do("frames 110");
		Assert.Equal("Game over!!!", Text("labResult"));
		Assert.Equal("Time:  00:00", Text("labTime"));
		Assert.Equal(1f, Game.Get<UIPanel>("resultPanel").alpha);
		float z = Tile(1, 1).transform.localEulerAngles.z;
		g.Do("click cell11/Btn");
		Assert.Equal(z, Tile(1, 1).transform.localEulerAngles.z);
	}
}
