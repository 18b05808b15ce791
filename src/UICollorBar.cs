/*
 * Tints a sprite each frame from the slider value, blending between neighbouring entries of colors
 * while keeping the sprite's own alpha.
 */
using UnityEngine;

public class UICollorBar : MonoBehaviour
{
	public UISliderAdv mSlider;
	public UISprite sprite;
	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

	void Start () { Update(); }

	void Update ()
	{
		if (sprite == null ||  colors.Length == 0) return;
		float val = mSlider.sliderValue;
		// With three colors, a value of 0.75 scales to 1.5 and gives halfway between yellow and
		// green; a value of 1 gives curr 2 and the last color exactly.
		val *= (colors.Length -1);
		int curr = Mathf.FloorToInt(val);
		Color c = colors[0];
		if (curr >= 0)
		{
			if(curr + 1 < colors.Length)
			{
				float w = val - curr;
				
				c = Color.Lerp(colors[curr], colors[curr + 1], w);
			} 
			else if (curr < colors.Length)
			{
				c = colors[curr];
			} 
			else
			{
				c = colors[colors.Length -1];
			}
		}


		c.a = sprite.color.a;
		sprite.color = c;
	}
}
