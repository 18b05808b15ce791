/*
 * Holds a mini-game's coin price and scene name; an empty scene name makes Play do nothing.
 */
using UnityEngine;

public class MiniGameObj : MonoBehaviour {
    public int price;
    public string gameSceneName = string.Empty;
}
