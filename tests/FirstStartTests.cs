/*
 * Checks that a fresh Game writes its default stored values and shows the greeting text. It then
 * checks that a Restart after 50 frames drops the greeting but keeps coins, skinName and tonus.
 */
using UnityEngine;
using Xunit;

public class FirstStartTests
{
	[Fact]
	public void FirstStartSavesDefaultsAndSecondStartLoadsThem()
	{
		Game first = new Game();
		Assert.Contains("label CoinsLabel: 100", first.Screen());
		Assert.Contains("Hey, it is a virtual", first.Screen());
		Assert.Equal(1, CryptoPlayerPrefs.GetInt(settings.keyKeychainGame1));
		Assert.Equal(1, CryptoPlayerPrefs.GetInt(settings.keychainKeySkin_3));
		Assert.Equal(0, CryptoPlayerPrefs.GetInt(settings.keychainKeySkin_4));
		Assert.Equal(60f, Load.LoadFloat(settings.keyMinTimePuzzle));
		Assert.Equal(6, Load.LoadFloatArray(settings.keyDirty).Length);
		Assert.InRange(Game.Pet.tonus, 69.9f, 70f);
		first.Do("frames 50");
		Game second = first.Restart();
		Assert.DoesNotContain("Hey, it is a virtual", second.Screen());
		Assert.Contains("label CoinsLabel: 100", second.Screen());
		Assert.Equal("enderman_01", Game.Pet.skinName);
		// The range here is wider than in the first start because tonus may fall slightly during
		// the 50 frames before the restart.
		Assert.InRange(Game.Pet.tonus, 69f, 70f);
		Assert.Equal(0, Engine.exceptions);
	}
}
