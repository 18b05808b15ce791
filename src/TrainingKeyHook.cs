/*
 * Sends a click on its object to the TrainerScript on the object named "TrainingPanel", which
 * Start finds, moving the tutorial past its current message.
 */
using UnityEngine;

public class TrainingKeyHook : MonoBehaviour {

    public TrainerScript MC;
    GameObject Ggo;
 
	// Use this for initialization
	void Start () {
        Ggo = GameObject.Find("TrainingPanel");
        if (Ggo != null)
        {
            MC = Ggo.transform.GetComponent<TrainerScript>();
        }
        else
        {
            Debug.Log("Training key hook : Not finded TrainingPanel");
        }
	}
	
	void OnClick()
	{
		MC.TrainingOkBtmClicked();
	}
}
