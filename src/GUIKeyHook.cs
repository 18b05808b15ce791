using UnityEngine;

/// <summary>
/// Passes the main screen's buttons on to GUIcontroller by the button's name: a click to GUIKeyTrap,
/// a press and release to GUIKP and GUIKR, or for Food{i}Btn and Drink{i}Btn to GUIKeyPress and
/// GUIKeyPressNo with the item's number.
/// </summary>
public class GUIKeyHook : MonoBehaviour {
	public GUIcontroller MC;
	private GameObject Ggo;

	void Start() {
		Ggo = GameObject.Find("GUIcontroller");
		if(Ggo != null) {
			MC = Ggo.transform.GetComponent<GUIcontroller>();
		} else {
			Debug.Log("GUI key hook : Not finded Controller");
		}
	}

	void OnClick() {
		MC.GUIKeyTrap(gameObject.name);
	}

	void OnPress(bool isDown) {
		string btnName = gameObject.name;
		bool isFood = btnName.StartsWith("Food");
		int start = isFood ? 4 : 5;
		int numb;
		if((isFood || btnName.StartsWith("Drink")) && btnName.EndsWith("Btn") && int.TryParse(btnName.Substring(start, btnName.Length - start - 3), out numb)) {
			if(isDown) {
				MC.GUIKeyPress(isFood, numb);
			} else {
				MC.GUIKeyPressNo(isFood, numb);
			}
		} else if(isDown) {
			MC.GUIKP(btnName);
		} else {
			MC.GUIKR(btnName);
		}
	}
}
