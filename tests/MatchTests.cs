/*
 * Tests the PuzzleScene row-sliding match board. It reads and writes GameController's arrays
 * through Game.Field and calls its methods through Game.Call. Settled starts the scene with seed 7
 * and steps frames until the board stops moving. FindSlide then plays a scoring drag the way a
 * player would, and NoMoveBoard lays out a board with no run and no move.
 */
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// Looked up on every access, so it refers to the controller of the current scene after Settled
	/// starts a new Game.
	/// </summary>
	static GameController Board { get { return GameObject.Find("Controller").GetComponent<GameController>(); } }

	/// <summary>
	/// In the third dimension, index 0 holds a ball's type, 1 a tag matched against
	/// Properties.myTag, and 3 the block mark set by a scan.
	/// </summary>
	static float[,,] Cells { get { return Game.Field<float[,,]>(Board, "newStarArr"); } }

	static int[,] Types()
	{
		// The board's 6x6 cells sit at offset 6 in both indices of stars, so cell (0, 0) is
		// stars[6, 6, 0].
		float[,,] stars = Game.Field<float[,,]>(Board, "stars");
		int[,] t = new int[6, 6];
		for (int i = 0; i < 6; i++)
			for (int j = 0; j < 6; j++) t[i, j] = (int)stars[i + 6, j + 6, 0];
		return t;
	}

	static bool HasRun(int[,] t)
	{
		// Checks every window of three in each row and each column. j stops at 3 so that j + 2
		// stays inside the 6 cells, and windows do not wrap.
		for (int i = 0; i < 6; i++)
			for (int j = 0; j < 4; j++)
				if ((t[i, j] == t[i, j + 1] && t[i, j] == t[i, j + 2]) || (t[j, i] == t[j + 1, i] && t[j, i] == t[j + 2, i])) return true;
		return false;
	}

	/// <summary>A row slide that makes a run, as the player would find it: the row and how far right.</summary>
	static int[] FindSlide()
	{
		int[,] t = Types();
		// Tries every row and every shift from 1 to 5, rotating the row right with wrap. It
		// returns the first {row, shift} that gives a run, or null if none does. With k = 1 the
		// cell at column 5 moves to column 0.
		for (int r = 0; r < 6; r++)
			for (int k = 1; k < 6; k++)
			{
				int[,] moved = (int[,])t.Clone();
				for (int j = 0; j < 6; j++) moved[r, (j + k) % 6] = t[r, j];
				if (HasRun(moved)) return new[] { r, k };
			}
		return null;
	}

	/// <summary>Types (i + 2j) mod 7: no run, no pair, no move anywhere.</summary>
	static void NoMoveBoard()
	{
		// Row 0 is 0, 2, 4, 6, 1, 3. Neighbours differ by 1 down and by 2 across, so no two equal
		// types touch. Only index 0 of each cell is written.
		for (int i = 0; i < 6; i++)
			for (int j = 0; j < 6; j++) Cells[i, j, 0] = (i + 2 * j) % 7;
	}

	static Game Settled(int seed)
	{
		Game g = new Game("PuzzleScene", null, seed);
		// Stops after 1000 frames even if the board never settles.
		for (int f = 0; f < 1000 && Board.isMove; f++) g.Do("frames 1");
		return g;
	}

	[Fact]
	public void ARowDraggedToARunExplodesScoresAndTheBallsFall()
	{
		Game g = Settled(7);
		Assert.Contains("label labScore: Score: ", g.Screen());
		float score = Board.score;
		int[] slide = FindSlide();
		Assert.NotNull(slide);
		// Row r is dragged at world y = -2.5 + r, and a shift of k is a drag of k units right from
		// x = -2.5. Row 2 with shift 3 drags from (-2.5, -0.5) to (0.5, -0.5).
		float y = -2.5f + slide[0];
		g.Do("touch began -2.5 " + y, "touch moved " + (-2.5f + slide[1]) + " " + y, "touch ended " + (-2.5f + slide[1]) + " " + y);
		Assert.True(Board.score >= score + 10);
		// The score rises when the touch ends, while isMove stays set until falling balls fill all
		// 36 places again.
		Assert.True(Board.isMove);
		g.Do("frames 200");
		Assert.Equal(36, GameObject.FindGameObjectsWithTag("tagBall").Length);
		Assert.Contains("Score: " + Board.score, Game.Get<UILabel>("labScore").text);
	}

	[Fact]
	public void ADropWithNoRunSlidesTheRowBack()
	{
		Game g = Settled(7);
		int[,] before = Types();
		int[,] moved = (int[,])before.Clone();
		int row = -1;
		// Takes the first row whose one-step shift makes no run, resetting moved after each row
		// that does make one. row stays -1 if every row makes a run.
		for (int r = 0; r < 6 && row < 0; r++)
		{
			for (int j = 0; j < 6; j++) moved[r, (j + 1) % 6] = before[r, j];
			if (!HasRun(moved)) row = r;
			else moved = (int[,])before.Clone();
		}
		float y = -2.5f + row, score = Board.score;
		g.Do("touch began -2.5 " + y, "touch moved -1.5 " + y, "touch ended -1.5 " + y, "frames 100");
		// xUnit compares the two arrays cell by cell, so every type must be back in its place.
		Assert.Equal(before, Types());
		Assert.Equal(score, Board.score);
		Assert.False(Board.isMove);
		Assert.Equal(36, GameObject.FindGameObjectsWithTag("tagBall").Length);
	}

	[Fact]
	public void ScanMarksRunsAndCrossingRunsAsOneBlock()
	{
		Settled(7);
		NoMoveBoard();
		Assert.False((bool)Game.Call(Board, "scanNewStarArr"));
		// Builds a row run at (2, 1..3) and a column run at (2..4, 1) that cross at (2, 1). All
		// five cells must get mark 1.
		for (int j = 1; j <= 3; j++) Cells[2, j, 0] = 6;
		Cells[3, 1, 0] = Cells[4, 1, 0] = 6;
		Cells[3, 2, 0] = 0;
		Assert.True((bool)Game.Call(Board, "scanNewStarArr"));
		int marked = 0;
		for (int i = 0; i < 6; i++)
			for (int j = 0; j < 6; j++)
				if (Cells[i, j, 3] != 0)
				{
					Assert.Equal(1f, Cells[i, j, 3]);
					marked++;
				}
		Assert.Equal(5, marked);
	}

	[Fact]
	public void NoMoveLeftEndsTheGameAndKeepsTheBestScore()
	{
		Game g = Settled(7);
		NoMoveBoard();
		Assert.False((bool)Game.Call(Board, "hodIs"));
		// Giving (0, 1) and (5, 2) the type at (0, 0) adds a pair and a third ball of that type,
		// which hodIs accepts as a move.
		Cells[0, 1, 0] = Cells[0, 0, 0];
		Cells[5, 2, 0] = Cells[0, 0, 0];
		Assert.True((bool)Game.Call(Board, "hodIs"));
		NoMoveBoard();
		// A score of 40 on a board with no move ends the game, shows that score as the maximum and
		// later stores it under keyMaxScorePuzzle.
		Board.score = 40;
		Game.Call(Board, "scanArrayAndResult");
		Assert.Equal("No more moves", Game.Get<UILabel>("labResult").text);
		Assert.Equal("Max score: 40", Game.Get<UILabel>("labMaxHight").text);
		g.Do("frames 60");
		Assert.Empty(GameObject.FindGameObjectsWithTag("tagBall"));
		g.Do("click resultPanel/ReloadBtn", "frames 1");
		Assert.True(g.Logged("loaded PuzzleScene"));
		Assert.Equal(40, Load.LoadInt(settings.keyMaxScorePuzzle));
	}

	[Fact]
	public void ReachingTheLevelScoreWinsAndTimeUpEnds()
	{
		Game g = Settled(7);
		int coins = Game.Pet.kolMonet;
		// One slide scores at least 10, so a level score of 5 is reached on the first move, and
		// the win pays 50 coins.
		Board.levelScore = 5;
		int[] slide = FindSlide();
		float y = -2.5f + slide[0];
		g.Do("touch began -2.5 " + y, "touch moved " + (-2.5f + slide[1]) + " " + y, "touch ended " + (-2.5f + slide[1]) + " " + y, "frames 150");
		Assert.Equal("You win!!!", Game.Get<UILabel>("labResult").text);
		Assert.Equal(coins + 50, Game.Pet.kolMonet);

		g = Settled(7);
		// With gameTime only 0.1 past myTime, ten frames are enough for the time to run out.
		Board.gameTime = Board.myTime + 0.1;
		g.Do("frames 10");
		Assert.Equal("Time is up!", Game.Get<UILabel>("labResult").text);
		Assert.Equal(1f, Game.Get<UIPanel>("resultPanel").alpha);
	}

	[Fact]
	public void ABonusBallTakesItsNeighboursWithIt()
	{
		Game g = Settled(7);
		NoMoveBoard();
		for (int j = 0; j < 3; j++) Cells[1, j, 0] = 6;
		GameObject bonus = null;
		// Finds the ball object whose myTag matches the tag stored for cell (1, 1), the middle of
		// the run.
		foreach (GameObject b in GameObject.FindGameObjectsWithTag("tagBall"))
			if (b.GetComponent<Properties>().myTag == (int)Cells[1, 1, 1]) bonus = b;
		bonus.GetComponent<Properties>().bonus = true;
		float score = Board.score;
		Game.Call(Board, "scanArrayAndResult");
		// The run of three and the rest of the 3x3 around the bonus: nine balls in one block.
		Assert.Equal(score + 10 + 5 * 6, Board.score);
	}
}
