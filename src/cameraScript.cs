using UnityEngine;

public class cameraScript : MonoBehaviour {

	public Transform targetPoint;
	public float height;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Follows only the target's height and keeps x and z.
	gameObject.transform.position = new Vector3(gameObject.transform.position.x, targetPoint.position.y+height,
	gameObject.transform.position.z);
	}
}
