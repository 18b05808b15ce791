/*
 * Forwards a click on a mini-game button to MiniGameMainController, which Start finds on the
 * object named "GUIcontroller". It passes the button's own name and a zero-based game index taken
 * from its parent's name.
 */
using UnityEngine;

public class MiniGameKeyHook : MonoBehaviour
{

    public MiniGameMainController MC;
    GameObject Ggo;

    // Use this for initialization
    void Start()
    {
        Ggo = GameObject.Find("GUIcontroller");
        if (Ggo != null)
        {
            MC = Ggo.transform.GetComponent<MiniGameMainController>();
        }
        else
        {
            Debug.Log("Mini game key hook : Not finded Controller");
        }
    }



    void OnClick()
    {
        // чтобы различать кнопки

        if (gameObject.transform.parent.gameObject.name.IndexOf("MiniGame") > -1)
        {

            // Remove(0, 8) drops the eight characters of "MiniGame", so a parent named "MiniGame3"
            // yields 3, passed on as index 2; a non-numeric remainder makes int.Parse throw.
            int tmp = int.Parse(gameObject.transform.parent.gameObject.name.Remove(0, 8));

            if (tmp > -1)
            {
                MC.GUIKeyTrap(this.gameObject.name, tmp - 1);
            }
        }	
    }

}
