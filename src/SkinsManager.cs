using UnityEngine;
using System.IO;

/// <summary>
/// Keeps the skins as PNG files in the Skins folder under persistentDataPath; a name such as
/// "basic/enderman_01" is the file basic/enderman_01.png there.
/// </summary>
public static class SkinsManager {
	public static string _PathBase {
		get { return Path.Combine(Application.persistentDataPath, "Skins"); }
	}

	/// <summary>
	/// A file that is already there is kept unless overwrite is set.
	/// </summary>
	public static void SaveTextureWithName(Texture2D tex, string name, bool overwrite) {
		string path = Path.Combine(_PathBase, name + ".png");
		if(overwrite || !File.Exists(path)) {
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, tex.EncodeToPNG());
		}
	}

	/// <summary>
	/// Null when there is no such file.
	/// </summary>
	public static Texture2D TextureForName(string name) {
		string path = Path.Combine(_PathBase, name + ".png");
		if(!File.Exists(path)) {
			return null;
		}
		Texture2D tex = new Texture2D(2, 2);
		tex.LoadImage(File.ReadAllBytes(path));
		tex.name = Path.GetFileName(name);
		return tex;
	}

	public static string ExtractFileName(string path) {
		return Path.GetFileName(path);
	}
}
