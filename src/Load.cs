using UnityEngine;
using System.Globalization;

/// <summary>
/// Reads back what Save wrote; a key never saved gives 0, false, 0, "" or an empty array.
/// </summary>
public static class Load {
	public static int LoadInt(string key) {
		return PlayerPrefs.GetInt(key, 0);
	}

	public static bool LoadBool(string key) {
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static float LoadFloat(string key) {
		return PlayerPrefs.GetFloat(key, 0f);
	}

	public static string LoadString(string key) {
		return PlayerPrefs.GetString(key, "");
	}

	public static float[] LoadFloatArray(string key) {
		string joined = PlayerPrefs.GetString(key, "");
		if(joined == "") {
			return new float[0];
		}
		string[] parts = joined.Split(';');
		float[] values = new float[parts.Length];
		for(int i=0; i<parts.Length; i++) {
			values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
		}
		return values;
	}
}
