using UnityEngine;

/// <summary>
/// The play ball: a tap on it starts the play and sends it at a part of the pet; the part it meets
/// picks the pet's strike and the ball bounces back; after playTime the play ends.
/// </summary>
public class ballController : MonoBehaviour {
	public float flyTime = 0.5f;
	public float playTime = 5f;
	private string[] parts = new string[]{"collider_head", "collider_body", "collider_shin_r"};
	private GameObject targetPart;
	private Vector3 startPoint;
	private float playEnd;
	private bool isPlaying;

	void Start() {
		startPoint = transform.position;
	}

	void Update() {
		if(!isPlaying && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if(collider.Raycast(ray, out hit, 100.0f)) {
				isPlaying = true;
				playEnd = Time.time + playTime;
				playerProperties.myProp.isPlayingBall = true;
				upravleniePlayer.thisScr.setAnimBall();
				throwBall();
			}
		}
		if(isPlaying && Time.time >= playEnd && iTween.Count(gameObject, "MoveTo") == 0) {
			isPlaying = false;
			playerProperties.myProp.isPlayingBall = false;
			upravleniePlayer.thisScr.stopAnimBall();
		}
	}

	void throwBall() {
		targetPart = GameObject.Find(parts[Random.Range(0, parts.Length)]);
		Vector3 target = targetPart.transform.position;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(target.x, target.y, transform.position.z), "time", flyTime));
	}

	void OnTriggerEnter(Collider other) {
		if(!isPlaying || other.gameObject != targetPart) return;
		if(targetPart.name == "collider_head") {
			upravleniePlayer.thisScr.setAnimBallHead();
		} else if(targetPart.name == "collider_body") {
			upravleniePlayer.thisScr.setAnimBallBody();
		} else {
			upravleniePlayer.thisScr.setAnimBallLegs();
		}
		targetPart = null;
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("position", startPoint, "time", flyTime));
		if(Time.time + flyTime < playEnd) {
			Invoke("throwBall", flyTime);
		}
	}
}
