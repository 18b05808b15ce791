/*
 * Stores the local y positions of the top and bottom anchors when it starts, in mytop and mybot.
 */
using UnityEngine;

public class WCorect : MonoBehaviour {
	public UIAnchor top;
	public UIAnchor down;
	public UILabel lb;
	public float heght;
	public float mytop;
	public float mybot;
	// Use this for initialization
	void Start () {
		mytop = top.transform.localPosition.y;
		mybot = down.transform.localPosition.y;
	}
}
