/*
 * Plays the pet tutorial end to end by passing scripted input strings to Game.Do, then checks the
 * training message text, which buttons are enabled, pet state and the engine's exception count.
 * The first test walks every step in order, with each OK click moving on to the next message. The
 * second checks that during the first step other buttons stay locked and the finger follows the
 * one unlocked button. Each test starts from a new Game.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Command string for Game.Do that clicks the training OK button, which moves the tutorial to
	/// its next message.
	/// </summary>
	const string Ok = "click TrainingPanel/Centr/TrainingOkBtn";

	static string Msg() { return Game.Get<UILabel>("TrainingPanel/Centr/Msg").text; }

	static bool Enabled(string path) { return Game.Get<UIImageButton>(path).isEnabled; }

	[Fact]
	public void TutorialGoesThroughBallSleepFoodAndWashThenUnlocksAll()
	{
		Game g = new Game();
		Assert.StartsWith("Hey, it is a virtual", Msg());
		g.Do(Ok, "frames 60");
		Assert.StartsWith("Let’s try", Msg());
		g.Do(Ok);
		Assert.True(Enabled("GameRoom/DownRight/GameBtn"));
		Assert.False(Enabled("CoinsPanel/TopLeft/CoinBtn"));
		// Joy is read before play so that the later check can show the ball game raised it.
		float joy = Game.Pet.radost;
		g.Do("click GameRoom/DownRight/GameBtn", "frames 2", "touch began 0 2.5", "frames 100");
		Assert.True(Game.Pet.radost > joy);
		g.Do("frames 700");
		Assert.StartsWith("You have become real", Msg());
		g.Do(Ok, "click LeftRightBtnPanel/TopRight/RightBtn", "frames 100");
		// The pet is in an idle animation while the message shows: the OK itself unlocks Sleep.
		Game.Anim.Play("yawn", 0, 0);
		g.Do("frames 150");
		Assert.StartsWith("Here we have a", Msg());
		g.Do(Ok, "click BedRoom/DownRight/SleepBtn", "frames 100");
		Assert.True(Game.Pet.isSleeping);
		g.Do("click BedRoom/DownRight/SleepBtn", "frames 100");
		Assert.StartsWith("Our pet is full of energy", Msg());
		g.Do(Ok, "click LeftRightBtnPanel/TopRight/RightBtn", "frames 250");
		Assert.StartsWith("Choose the food", Msg());
		g.Do(Ok, "click Kitchen/DownLeft/FoodBtn", "frames 5", "press Food/Down/MPanel/ButtonBox/Grid/Food0Btn", "touch moved 8.4 0.8", "release Food/Down/MPanel/ButtonBox/Grid/Food0Btn", "frames 200");
		Assert.StartsWith("Yay, our pet is full", Msg());
		g.Do(Ok, "click CloseBtnPanel/TopRight/CloseBtn", "frames 5", "click LeftRightBtnPanel/TopRight/RightBtn", "frames 250");
		Assert.StartsWith("In order to clean him", Msg());
		g.Do(Ok, "press BathRoom/DownRight/ShowerBtn");
		// Eight passes over six shower points, each followed by a move back to 12.0 1.6, give 48
		// strokes before release, and the wash message appears only after them.
		for (int i = 0; i < 8; i++)
			foreach (string part in new[] { "12.6 0.95", "12.6 0.55", "12.52 0.27", "12.68 0.27", "12.9 0.55", "12.3 0.55" })
				g.Do("touch moved " + part, "touch moved 12.0 1.6");
		g.Do("release BathRoom/DownRight/ShowerBtn", "frames 5");
		Assert.StartsWith("Here you go!", Msg());
		g.Do(Ok, "frames 2");
		// After the last OK, training is off and each button locked during the tutorial must now
		// be enabled.
		Assert.False(TrainerScript.thisScr.training);
		foreach (string b in new[] { "CoinsPanel/TopLeft/CoinBtn", "GameRoom/DownLeft/ShopBtn", "BedRoom/DownLeft/ChooseBtn", "Kitchen/DownRight/DrinkBtn", "StatusBtn" })
			Assert.True(Enabled(b), b);
		// The whole run must finish without any exception logged by the engine.
		Assert.Equal(0, Engine.exceptions);
	}

	[Fact]
	public void TutorialKeepsEveryOtherButtonLockedAndFingerOnTheUnlockedOne()
	{
		Game g = new Game();
		g.Do(Ok, "frames 60", Ok, "frames 2");
		g.Do("click GameRoom/DownLeft/ShopBtn", "click LeftRightBtnPanel/TopRight/RightBtn");
		Assert.True(g.Logged("disabled: GameRoom/DownLeft/ShopBtn"));
		Assert.True(g.Logged("disabled: LeftRightBtnPanel/TopRight/RightBtn"));
		// Room stays 1 because the blocked RightBtn click did not change rooms.
		Assert.Equal(1, GUIcontroller.thisScript.curentRoom);
		Assert.True(GameObject.Find("FingerPanel/Finger").GetComponent<FingerMover>().moving);
		Vector3 finger = GameObject.Find("FingerPanel/Finger").transform.position;
		Vector3 ball = GameObject.Find("GameRoom/DownRight/GameBtn").transform.position;
		// The third argument compares the x values to three decimal places.
		Assert.Equal(ball.x, finger.x, 3);
		// Without play the joy does not rise, so the step waits; its OK is hidden meanwhile.
		g.Do("frames 700", Ok);
		Assert.True(g.Logged("hidden: TrainingPanel/Centr/TrainingOkBtn"));
		Assert.StartsWith("Let’s try", Msg());
	}
}
