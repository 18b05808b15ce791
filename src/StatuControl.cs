/*
 * Fills the status panel each frame while it is fully visible. Three labels show joy, tone and
 * satiety as percentages of the current level's limits, and two sliders show experience progress
 * and dirtiness. When the panel is not fully shown the sliders are set to zero, and UISliderAdv
 * then animates them up from zero the next time it opens.
 */
using UnityEngine;

public class StatuControl : MonoBehaviour
{
    public UILabel LRadost;
    public UILabel LTonus;
    public UILabel Lsytost;

    public UISliderAdv SlExp;

    public UISliderAdv SlDirt;

    public UIPanel selfPanel;

	// Update is called once per frame
	void Update ()
	{

        if (selfPanel.alpha == 1)
        {
            // myLevel is read as one-based: level 1 uses element 0 of each per-level array, and a
            // level of 0 would index out of range.
            LRadost.text = "" + Mathf.RoundToInt(playerProperties.myProp.radost / playerProperties.myProp.radostPtInLevArr[playerProperties.myProp.myLevel - 1] * 100);

            LTonus.text = "" + Mathf.RoundToInt(playerProperties.myProp.tonus / playerProperties.myProp.tonusPtInLevArr[playerProperties.myProp.myLevel - 1] * 100);

            Lsytost.text = "" + Mathf.RoundToInt(playerProperties.myProp.sitost / playerProperties.myProp.sitostPtInLevArr[playerProperties.myProp.myLevel - 1] * 100);

            // The cast to float keeps the experience fraction from being cut to 0 by whole-number
            // division.
            SlExp.sliderValue = (float)playerProperties.myProp.myOpit / playerProperties.myProp.opitPtInLevArray[playerProperties.myProp.myLevel - 1];

            // Only the first six entries of dirtyArray count here; their sum is divided by 6 and
            // then by 100 for the slider.
            SlDirt.sliderValue = (playerProperties.myProp.dirtyArray[0] + playerProperties.myProp.dirtyArray[1] + playerProperties.myProp.dirtyArray[2] + playerProperties.myProp.dirtyArray[3] + playerProperties.myProp.dirtyArray[4] + playerProperties.myProp.dirtyArray[5]) / 6 / 100;

        }
        else
        {
            SlExp.sliderValue = 0;
            SlDirt.sliderValue = 0;
        }


	}
}
