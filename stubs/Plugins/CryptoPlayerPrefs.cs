// Small working replacement of the CryptoPlayerPrefs plug-in: a protected store of ints kept
// through PlayerPrefs under its own keys, each value saved with a check that a hand-edited value fails.
using UnityEngine;

public static class CryptoPlayerPrefs
{
	const string prefix = "CryptoPlayerPrefs.";

	static int Check(string key, int value)
	{
		int h = value * 31 + 0x5bd1e995;
		foreach (char c in key) h = h * 33 ^ c;
		return h;
	}

	public static bool HasKey(string key) { return PlayerPrefs.HasKey(prefix + key); }

	/// <summary>0 for a key never set, or one whose value does not pass its check.</summary>
	public static int GetInt(string key)
	{
		int value = PlayerPrefs.GetInt(prefix + key);
		return PlayerPrefs.GetInt(prefix + key + ".check") == Check(key, value) ? value : 0;
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(prefix + key, value);
		PlayerPrefs.SetInt(prefix + key + ".check", Check(key, value));
	}
}
