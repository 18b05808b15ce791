/*
 * Forwards each click on its cell to the WardrobeController found on the GUIcontroller object,
 * passing the cell's name.
 */
using UnityEngine;

public class WardrobeKeyHook : MonoBehaviour {
	public WardrobeController MC;
	private GameObject Ggo;

	void Start(){
		Ggo=GameObject.Find ("GUIcontroller");
		if(Ggo!=null){
			MC=Ggo.transform.GetComponent<WardrobeController>();
		}else{
			Debug.Log ("Wardrobe key hook : Not finded Controller");
		}
	}
	
	void OnClick(){
		MC.GUIKeyTrap (gameObject.name);
	}
}
