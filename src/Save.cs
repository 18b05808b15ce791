using UnityEngine;
using System.Globalization;

/// <summary>
/// Writes the game's values to PlayerPrefs; Load reads them back under the same keys.
/// </summary>
public static class Save {
	public static void SaveInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	// A bool is kept as the int 1 or 0.
	public static void SaveBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static void SaveFloat(string key, float value) {
		PlayerPrefs.SetFloat(key, value);
	}

	public static void SaveString(string key, string value) {
		PlayerPrefs.SetString(key, value);
	}

	// The values are joined into one string, separated by ';'.
	public static void SaveFloatArray(string key, float[] values) {
		string[] parts = new string[values.Length];
		for(int i=0; i<values.Length; i++) {
			parts[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
		}
		PlayerPrefs.SetString(key, string.Join(";", parts));
	}
}
