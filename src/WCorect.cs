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
		// Integer division, so for example 768 pixels gives 1 rather than 1.78.
		float scale = 1366 / Screen.height;
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		mytop = top.transform.localPosition.y;
		mybot = down.transform.localPosition.y;
	}
}
