/*
 * Blinks a recording indicator while playerProperties reports recording. It swaps the sprite
 * between "rec_1" and "rec_0" every 0.2 seconds, and removing the atlas hides it when recording
 * stops.
 */
using UnityEngine;

public class RecordIndicate : MonoBehaviour {
	[HideInInspector]
	public GUIcontroller MC;
	public UIAtlas myAtlas;
	private UISprite selfSprite;
	private float lastTime = 0;
	// Use this for initialization
	void Start () {
		MC = GameObject.Find("GUIcontroller").GetComponent<GUIcontroller>();
		selfSprite = gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if (playerProperties.myProp.isRecord)
		{
			// The atlas doubles as the shown/hidden flag, so each new recording restarts the blink
			// on "rec_1" with a fresh timer.
			if (selfSprite.atlas == null)
			{
				selfSprite.atlas = myAtlas;
				selfSprite.spriteName = "rec_1";
				lastTime = 0;
			}
			lastTime += Time.deltaTime;
			if (lastTime > 0.2f)
			{
				lastTime = 0;
				if(selfSprite.spriteName == "rec_1")
				{
					selfSprite.spriteName = "rec_0";
				}
				else
				{
					selfSprite.spriteName = "rec_1";
				}
			}		
		} else
		{
			if (selfSprite.atlas != null)
			{
				selfSprite.atlas = null;
			}
		}
	}
}
