/*
 * Tests the pet's needs, rewards, levels, rooms, overlays, petting, wishes, sleep and voice
 * recording, mostly from Game.Second with pet fields set directly and frames stepped. Methods on
 * Game.Pet and upravleniePlayer.thisScr are called through Game.Call. Stored values are read
 * through Load, PlayerPrefs and CryptoPlayerPrefs, and reminders through
 * EtceteraAndroid.scheduled.
 */
using System;
using UnityEngine;
using Xunit;

public class PetTests
{
	static UIPanel Panel(string name) { return Game.Get<UIPanel>(name); }

	[Fact]
	public void PauseSavesAndSchedulesRemindersResumeCancelsThemAndALaterStartRecountsTheTimeAway()
	{
		Game g = new Game();
		g.Do("frames 5");
		// Pause adds four reminders and saves the quit time, and resume removes exactly those
		// four.
		int before = EtceteraAndroid.scheduled.Count;
		g.Do("pause");
		Assert.Equal(before + 4, EtceteraAndroid.scheduled.Count);
		Assert.NotEqual("", Load.LoadString(settings.keyQuitDateTime));
		g.Do("resume");
		Assert.Equal(before, EtceteraAndroid.scheduled.Count);

		g.host.Quit();
		float joy = Load.LoadFloat(settings.keyRadost);
		// The quit time is set 10 minutes back, written with the invariant culture, before the
		// next start reads it.
		PlayerPrefs.SetString(settings.keyQuitDateTime, DateTime.Now.AddMinutes(-10).ToString(System.Globalization.CultureInfo.InvariantCulture));
		// The phone sends a resume at launch too; Awake has already recounted.
		new Game("main", g.data).Do("resume");
		// 10 minutes at 3 % a minute of a maximum of 100.
		Assert.InRange(Game.Pet.radost, joy - 30.5f, joy - 29.5f);
		// The time away lowers radost but leaves kolMonet at 100.
		Assert.Equal(100, Game.Pet.kolMonet);
	}

	[Fact]
	public void RemindersAreMovedOutOfTheNightAndTheRecountSkipsAClockSetBack()
	{
		Game g = new Game();
		for (int h = 0; h < 48; h++)
		{
			// Asks for a reminder h hours plus 1000 seconds ahead, for each hour over two days.
			// Every answer must be at least an hour away and fall between 10:00 and 22:00 local
			// time.
			int seconds = (int)Game.Call(Game.Pet, "proveritTimeNotif", (double)(h * 3600 + 1000));
			double hour = DateTime.Now.AddSeconds(seconds).TimeOfDay.TotalHours;
			Assert.True(seconds >= 3599, "at least an hour");
			// The seconds are whole, so 10:00 may come out a second early.
			Assert.True(hour >= 10 - 1 / 1800.0 && hour < 22, "reminder at " + hour);
		}
		float joy = Game.Pet.radost;
		// A negative time away, as from a clock set back, leaves radost unchanged.
		Game.Call(Game.Pet, "pereschetSvoistv", -30.0);
		Assert.Equal(joy, Game.Pet.radost);
		Game.Pet.isSleeping = true;
		Game.Pet.tonus = 50f;
		// After 600 seconds asleep from tonus 50, tonus is held at 100.
		Game.Call(Game.Pet, "pereschetSvoistv", 600.0);
		Assert.Equal(100f, Game.Pet.tonus);
	}

	[Fact]
	public void NeedsFallOverAMinuteAndDirtGrows()
	{
		Game g = Game.Second();
		float joy = Game.Pet.radost, energy = Game.Pet.tonus, food = Game.Pet.sitost, dirt = Game.Pet.dirtyArray[0];
		// Over 3000 frames, radost falls by about 3, and tonus and sitost by about 2 each.
		Game.Pet.timeDirty = 0;
		g.Do("frames 3000");
		Assert.InRange(joy - Game.Pet.radost, 2.9f, 3.1f);
		Assert.InRange(energy - Game.Pet.tonus, 1.9f, 2.1f);
		Assert.InRange(food - Game.Pet.sitost, 1.9f, 2.1f);
		// Starting timeDirty at 119.99 means two frames are enough for slot 0 to gain exactly 10.
		Game.Pet.timeDirty = 119.99;
		g.Do("frames 2");
		Assert.Equal(dirt + 10f, Game.Pet.dirtyArray[0]);
	}

	[Fact]
	public void ReachingTheMaximumAfterALowPaysOnceAndExperienceLevelsUp()
	{
		Game g = Game.Second();
		// The pet must first be low for a frame. Reaching 100 afterwards pays 10 coins and 20
		// myOpit, and the coins are stored in the keychain too.
		Game.Pet.radost = 10f;
		g.Do("frames 1");
		Game.Pet.radost = 100f;
		int coins = Game.Pet.kolMonet, exp = Game.Pet.myOpit;
		g.Do("frames 1");
		Assert.Equal(coins + 10, Game.Pet.kolMonet);
		Assert.Equal(exp + 20, Game.Pet.myOpit);
		Assert.Equal(coins + 10, CryptoPlayerPrefs.GetInt(settings.keyKeychainKolCoins));
		// Staying at 100 with no new low pays nothing more.
		Game.Pet.radost = 100f;
		g.Do("frames 1");
		Assert.Equal(coins + 10, Game.Pet.kolMonet);

		// A myOpit of 105 gives level 2 with 5 carried over, so level 1 needs 100.
		Game.Pet.myOpit = 105;
		g.Do("frames 1");
		Assert.Equal(2, Game.Pet.myLevel);
		Assert.Equal(5, Game.Pet.myOpit);
		// The level-up panel sets timeScale to 0, so radost does not change over 25 frames until
		// OK restores 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("the level 2", Game.Get<UILabel>("LevelUpPanel/Centr/Msg").text);
		float joy = Game.Pet.radost;
		g.Do("frames 25");
		Assert.Equal(joy, Game.Pet.radost);
		Assert.Contains("panel LevelUpPanel", g.Screen());
		g.Do("click LevelUpPanel/Centr/OkBtn", "frames 25");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, GUIcontroller.thisScript.curentRoom);
	}

	[Fact]
	public void LevelFiveGrowsThePetAndTheCloudFollowsTheNewHead()
	{
		Game g = Game.Second();
		Game.Pet.myLevel = 4;
		// At level 4, setting myOpit to opitPtInLevArray[3] is enough for level 5, where
		// enderMiddle replaces enderLittle.
		Game.Pet.myOpit = Game.Pet.opitPtInLevArray[3];
		g.Do("frames 1");
		Assert.Equal(5, Game.Pet.myLevel);
		Assert.True(upravleniePlayer.thisScr.enderMiddle.activeSelf);
		Assert.False(upravleniePlayer.thisScr.enderLittle.activeSelf);
		Assert.Contains("more mature", Game.Get<UILabel>("LevelUpPanel/Centr/Msg").text);
		g.Do("click LevelUpPanel/Centr/OkBtn", "frames 2");
		Vector3 head = upravleniePlayer.thisScr.enderMiddle.transform.FindChild("collider_head").position;
		// The cloud is placed 0.5 above the new model's head collider.
		Assert.Equal(head.y + 0.5f, GameObject.Find("Cloud").transform.position.y, 3);
	}

	[Fact]
	public void BarsCoinsAndLevelShowWithTheActivityFlashingAndColoursByValue()
	{
		Game g = Game.Second();
		g.Do("frames 40");
		Assert.Contains("label CoinsLabel: 100", g.Screen());
		// Each bar shows its value divided by 100.
		Assert.Equal(Game.Pet.radost / 100f, Game.Get<UISliderAdv>("IndRadost").sliderValue, 0.001f);
		Game.Pet.isSleeping = true;
		g.Do("frames 15");
		// While the pet sleeps, the tonus bar pulses in scale and radost's bar stays at 1.
		Assert.NotEqual(1f, GameObject.Find("IndTonus").transform.localScale.x);
		Assert.Equal(1f, GameObject.Find("IndRadost").transform.localScale.x);
		Game.Pet.tonus = 0f;
		Game.Pet.radost = 100f;
		g.Do("frames 2");
		// Colours follow the value: tonus 0 is red and radost 100 is green.
		Assert.Equal(Color.red, Game.Get<UISprite>("IndTonus/Foreground").color);
		Assert.Equal(Color.green, Game.Get<UISprite>("IndRadost/Foreground").color);
	}

	[Fact]
	public void StatusPanelShowsTheStatsInPercent()
	{
		Game g = Game.Second();
		Game.Pet.sitost = 55f;
		g.Do("click StatusBtn", "frames 30");
		Assert.Contains("panel StatusContent", g.Screen());
		Assert.Equal("55", Game.Get<UILabel>("LSytost").text);
		// Values are shown rounded to whole numbers.
		Assert.Equal(Mathf.RoundToInt(Game.Pet.radost), int.Parse(Game.Get<UILabel>("LRadost").text));
		g.Do("click CloseBtnPanel/TopRight/CloseBtn", "frames 30");
		Assert.DoesNotContain("StatusContent", g.Screen());
	}

	[Fact]
	public void ThePetTeleportsARoomTheCameraFollowsAndEachRoomShowsItsPanel()
	{
		Game g = Game.Second();
		g.Do("click LeftRightBtnPanel/TopRight/RightBtn", "frames 10");
		// Moving right first lifts Ender to y = 20. After 100 frames it stands at x = 4.2 with the
		// camera, and room 3 sits at 8.4, two steps of 4.2.
		Assert.Equal(20f, GameObject.Find("Ender").transform.position.y);
		g.Do("frames 100");
		Assert.Equal(4.2f, GameObject.Find("Ender").transform.position.x, 3);
		Assert.Equal(0f, GameObject.Find("Ender").transform.position.y);
		Assert.Equal(4.2f, Camera.main.transform.position.x, 3);
		Assert.Equal(1f, Panel("BedRoom").alpha);
		Assert.Equal(0f, Panel("GameRoom").alpha);
		g.Do("click LeftRightBtnPanel/TopLeft/LeftBtn", "frames 100");
		Assert.Equal(0f, Camera.main.transform.position.x, 3);
		// In the first room the left arrow is disabled.
		Assert.False(Game.Get<UIImageButton>("LeftRightBtnPanel/TopLeft/LeftBtn").isEnabled);
		Assert.Equal(1f, Panel("GameRoom").alpha);
	}

	[Fact]
	public void OverlaysStackOnTheRoomCodeAndCloseStripsThem()
	{
		Game g = Game.Second();
		GUIcontroller gui = GUIcontroller.thisScript;
		g.Do("click GameRoom/DownLeft/ShopBtn", "click CoinsPanel/TopLeft/CoinBtn");
		// The coin shop over the mini-game menu has code 1011, and each close strips one layer:
		// 1011, then 11, then 1.
		Assert.Equal(1011, gui.curentRoom);
		Assert.True(Game.Pet.isMagazin && Game.Pet.isMiniGames);
		g.Do("click CloseBtnPanel/TopRight/CloseBtn");
		Assert.Equal(11, gui.curentRoom);
		g.Do("click CloseBtnPanel/TopRight/CloseBtn");
		Assert.Equal(1, gui.curentRoom);
		Assert.False(Game.Pet.isMagazin || Game.Pet.isMiniGames);
		// 23003 closes straight to 3, while 1023 closes to 23 and then to 3.
		gui.curentRoom = 23003;
		gui.CloseBtnClicked();
		Assert.Equal(3, gui.curentRoom);
		gui.curentRoom = 1023;
		gui.CloseBtnClicked();
		Assert.Equal(23, gui.curentRoom);
		gui.CloseBtnClicked();
		Assert.Equal(3, gui.curentRoom);
		// Saving at room 3 and again under overlay code 1013 still restores room 3 on restart,
		// with Ender at x = 8.4.
		gui.SaveBeforeChengeScene();
		gui.curentRoom = 1013;
		gui.SaveBeforeChengeScene();
		g.Restart();
		Assert.Equal(3, GUIcontroller.thisScript.curentRoom);
		Assert.Equal(8.4f, GameObject.Find("Ender").transform.position.x, 3);
	}

	[Fact]
	public void StrokingAStrikeAndAHighFive()
	{
		Game g = Game.Second();
		// The touch height picks the part: 0.95 is the head and 0.55 the body.
		g.Do("touch began 0 0.95", "touch moved 0 0.9");
		Assert.True(Game.State("touch_head"));
		g.Do("touch ended 0 0.9");
		Assert.False(Game.Anim.GetBool("touch_head"));
		g.Do("frames 60", "touch began 0 0.55", "touch ended 0 0.55");
		Assert.True(Game.State("strike_body"));
		g.Do("frames 60");
		// Starting give_a_five_main at time 0 puts the pet where a tap at (0.3, 0.55) gets
		// give_a_five_yes and the yahoo sound.
		Game.Anim.Play("give_a_five_main", 0, 0);
		g.Do("touch began 0.3 0.55");
		Assert.True(Game.State("give_a_five_yes"));
		Assert.True(audioSettings.thisScript.soundSource.clip.name == "yahoo");
	}

	[Fact]
	public void StrokesPayCoinsAtTheirChanceWhenTheyEnd()
	{
		Game g = Game.Second();
		int paid = 0;
		for (int i = 0; i < 40; i++)
		{
			int coins = Game.Pet.kolMonet;
			g.Do("touch began 0 0.55", "touch moved 0 0.5", "touch ended 0 0.5", "frames 60");
			// A stroke pays either nothing or 2 coins.
			Assert.True(Game.Pet.kolMonet == coins || Game.Pet.kolMonet == coins + 2);
			if (Game.Pet.kolMonet > coins) paid++;
		}
		// Forty strokes must pay between 8 and 32 times, a wide band around a random chance.
		Assert.InRange(paid, 8, 32);
	}

	[Fact]
	public void AfterTheIdleTimeAnIdleAnimationPlays()
	{
		Game g = Game.Second();
		g.Do("frames 5");
		Assert.True(Game.State("idle2"));
		// Past the idle limit the counter resets and one of the animations in bezdAnimNameArr
		// plays.
		Game.Pet.timeBezdeistv = 100;
		g.Do("frames 1");
		Assert.True(Game.Pet.timeBezdeistv < 0.05);
		Assert.Contains(upravleniePlayer.thisScr.bezdAnimNameArr, n => Game.State(n));
	}

	[Fact]
	public void TheWishCloudShowsTheMostPressingNeed()
	{
		Game g = Game.Second();
		Game.Pet.tonus = Game.Pet.radost = Game.Pet.sitost = 90f;
		Game.Pet.dirtyArray[3] = 100f;
		// Dirt of 100 in slot 3 outranks needs at 90, so viborOblaka returns 4 and shows WishWash.
		Assert.Equal(4, Game.Call(upravleniePlayer.thisScr, "viborOblaka", 1));
		Assert.True(GameObject.Find("Cloud/WishWash") != null);
		Assert.True(GameObject.Find("Cloud/WishFood") == null);
		Game.Pet.dirtyArray[3] = 50f;
		// Dirt of 50 and sitost of 10 make food the most pressing need.
		Game.Pet.sitost = 10f;
		Game.Call(upravleniePlayer.thisScr, "viborOblaka", 1);
		Assert.True(GameObject.Find("Cloud/WishFood") != null);
		// Called with 3, it returns 3 and shows WishSleep.
		Assert.Equal(3, Game.Call(upravleniePlayer.thisScr, "viborOblaka", 3));
		Assert.True(GameObject.Find("Cloud/WishSleep") != null);
		Game.Pet.sitost = 90f;
		// With the needs at 90 and slot 3 at 50, viborOblaka(1) returns 1, and the sleep wish is
		// gone within 60 frames.
		Assert.Equal(1, Game.Call(upravleniePlayer.thisScr, "viborOblaka", 1));
		g.Do("frames 60");
		Assert.True(GameObject.Find("Cloud/WishSleep") == null);
	}

	[Fact]
	public void SleepTintsTheNightLocksTheOtherButtonsRestoresEnergyAndWakingUnlocks()
	{
		Game g = Game.Second();
		g.Do("click LeftRightBtnPanel/TopRight/RightBtn", "frames 100");
		Game.Pet.tonus = 50f;
		// Sleep darkens NigthPanel to alpha 1 and disables ChooseBtn.
		g.Do("click BedRoom/DownRight/SleepBtn");
		Assert.Equal(1f, Panel("NigthPanel").alpha);
		Assert.False(Game.Get<UIImageButton>("BedRoom/DownLeft/ChooseBtn").isEnabled);
		g.Do("frames 3000");
		Assert.True(Game.State("sleeping"));
		// 3000 frames asleep raise tonus from 50 to about 70.
		Assert.InRange(Game.Pet.tonus, 69f, 71f);
		g.Do("click LeftRightBtnPanel/TopLeft/LeftBtn");
		// The left arrow is disabled while the pet sleeps, so the click is logged as disabled.
		Assert.True(g.Logged("disabled: LeftRightBtnPanel/TopLeft/LeftBtn"));
		// Pressing SleepBtn again wakes the pet and undoes both the tint and the lock.
		g.Do("click BedRoom/DownRight/SleepBtn", "frames 100");
		Assert.False(Game.Pet.isSleeping);
		Assert.Equal(0f, Panel("NigthPanel").alpha);
		Assert.True(Game.Get<UIImageButton>("BedRoom/DownLeft/ChooseBtn").isEnabled);
	}

	[Fact]
	public void TalkRecordsWhilePressedWithTheSpriteBlinkingThenThePetSaysItBack()
	{
		Game g = Game.Second();
		UISprite rec = Game.Get<UISprite>("GameRoom/Down/RecordSprite");
		g.Do("press GameRoom/Down/SpeechOffBtn", "frames 5");
		Assert.True(Game.Pet.isRecord);
		Assert.NotNull(rec.atlas);
		string sprite = rec.spriteName;
		g.Do("frames 10");
		// The record sprite blinks, so its name changes within 10 frames, and background music
		// stops.
		Assert.NotEqual(sprite, rec.spriteName);
		Assert.False(audioSettings.thisScript.backgroundSource.isPlaying);
		// Releasing clears the sprite's atlas and plays the recording back. The pet speaks within
		// 60 frames and is done by 120, when the music resumes.
		g.Do("frames 135", "release GameRoom/Down/SpeechOffBtn");
		Assert.False(Game.Pet.isRecord);
		Assert.Null(rec.atlas);
		Assert.True(AudioGrab.thisScr.voiceSource.isPlaying);
		g.Do("frames 60");
		Assert.True(Game.State("speaking"));
		Assert.True(Game.Pet.isSpeach);
		g.Do("frames 60");
		Assert.False(Game.Pet.isSpeach);
		Assert.True(Game.State("idle2"));
		Assert.True(audioSettings.thisScript.backgroundSource.isPlaying);
	}

	[Fact]
	public void TalkIsRefusedWhileTheBallPlays()
	{
		Game g = Game.Second();
		g.Do("click GameRoom/DownRight/GameBtn", "frames 2", "touch began 0 2.5", "frames 2", "press GameRoom/Down/SpeechOffBtn", "frames 5");
		// During ball play the press starts no recording, but 400 frames later, with play over, it
		// does.
		Assert.False(Game.Pet.isRecord);
		Assert.Null(Game.Get<UISprite>("GameRoom/Down/RecordSprite").atlas);
		Assert.True(Game.State("playing_with_ball"));
		g.Do("release GameRoom/Down/SpeechOffBtn");
		Assert.False(AudioGrab.thisScr.voiceSource.isPlaying);
		g.Do("frames 400", "press GameRoom/Down/SpeechOffBtn");
		Assert.True(Game.Pet.isRecord);
	}

	[Fact]
	public void RecordingStopsByItselfAfterTwentySeconds()
	{
		Game g = Game.Second();
		g.Do("press GameRoom/Down/SpeechOffBtn", "frames 990");
		// The limit falls between 990 and 1010 frames after the press, and playback starts at
		// once.
		Assert.True(Game.Pet.isRecord);
		g.Do("frames 20");
		Assert.False(Game.Pet.isRecord);
		Assert.True(AudioGrab.thisScr.voiceSource.isPlaying);
	}
}
