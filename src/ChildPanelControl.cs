/*
 * Mirrors this object's UIPanel alpha onto a child object each frame: alpha 0 deactivates the
 * child and zeroes cPanel, alpha 1 reactivates both, and alphas in between change nothing.
 */
using UnityEngine;

public class ChildPanelControl : MonoBehaviour {
	public GameObject childPanel;
	public UIPanel cPanel;
	private UIPanel self;
	// Use this for initialization
	void Start () {
	self = gameObject.GetComponent<UIPanel>();
	}
	
	// Update is called once per frame
	void Update () {
	if ((childPanel.activeSelf)&(self.alpha==0.0f)){
		if (cPanel != null) {
		cPanel.alpha = 0f;
		}
	childPanel.SetActive(false);
	} else {
	if ((!childPanel.activeSelf)&(self.alpha==1.0f)) {
		childPanel.SetActive(true);
		if (cPanel != null) {
		cPanel.alpha = 1f;
		}
		
	}
	}
	
	}
}
