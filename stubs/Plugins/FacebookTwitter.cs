// Plain stand-in for the social sign-in and posting service: it logs which message would be
// posted where; nothing is sent.
using UnityEngine;

public class FacebookTwitter : MonoBehaviour
{
	public static FacebookTwitter thisObj;
	public int nomMessage;

	void Awake() { thisObj = this; }

	public void sendMessageToFacebook() { Debug.Log("post message " + nomMessage + " to Facebook"); }

	public void sendMessageToTwitter() { Debug.Log("post message " + nomMessage + " to Twitter"); }
}
