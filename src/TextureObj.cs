using UnityEngine;

/// <summary>
/// The skin that a wardrobe cell holds.
/// </summary>
public class TextureObj : MonoBehaviour {
	public Texture texture;
	public bool active;
}
