/*
 * Turns a first-touch tap on this object into the start of a ball touch on the GameController of
 * the "Controller" object, recording myTag and the touch position. Taps are ignored while time is
 * paused or the controller reports isMove. Bonus objects also spin their first child.
 */
using UnityEngine;

public class Properties : MonoBehaviour {
public bool bonus;
	public int myTag;
	GameObject myObj;
	GameController myContr;
	// Use this for initialization
	void Start () {
	myObj = GameObject.Find("Controller");
		myContr = myObj.GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	if (Time.timeScale > 0) {
	if (Input.touchCount > 0) {
		if(Input.GetTouch(0).phase == TouchPhase.Began) {
		Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
		RaycastHit h;
		// Only the first child's collider is tested, so taps that miss it do nothing; the ray is
		// capped at 100 units.
		if (transform.GetChild(0).collider.Raycast(ray, out h, 100.0f)) {
				if (!myContr.isMove) {
				Debug.Log ("myContr.isBallTouchBegan = true");
		myContr.isBallTouchBegan = true;
		myContr.touchBallTag = myTag;
		myContr.startTouchPoint = Input.GetTouch(0).position;
		
		}
		} } }
	if (bonus) {
			transform.GetChild(0).transform.Rotate(Vector3.up,300*Time.deltaTime);
	}
	}
	}
}
