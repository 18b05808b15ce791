/*
 * Draws a progress bar whose foreground moves up toward a new value instead of jumping. Setting
 * sliderValue higher stores a target and a step of one thirtieth of the gap, and Update advances
 * by that step every 0.02 seconds; a lower value is drawn at once. Set and SetPrw turn a 0-1 value
 * into a fill amount for Filled sprites, or into a scaled size for other widgets, for the
 * foreground and for a separate preview. When flash is on, Update also pulses the object's scale
 * between about 0.9 and 1.1.
 */
using UnityEngine;
using System;

public class UISliderAdv : IgnoreTimeScale
{
	public delegate void OnValueChange (float val);

	public enum Direction
	{
		Horizontal,
		Vertical
	}

	public Transform foreground;
	public Transform preview;
	public Direction direction;

	float curentFlash = 1.0f;
	/// <summary>
	/// rawValue is the value drawn now, and targetRawValue is where it is heading.
	/// </summary>
	float rawValue;
	int flashDir = 0;
	/// <summary>
	/// The clamped value last drawn on the preview.
	/// </summary>
	float prValue;
	float targetRawValue;
	/// <summary>
	/// Collects frame time toward the next 0.02-second tick.
	/// </summary>
	float curentTime;
	float stepRaw;
	BoxCollider mCol;
	Transform mFGTrans;
	UIWidget mFGWidget;
	UISprite mFGFilled;
	bool isFlash = false;

	bool mInitDone = false;
	Transform mPRTrans;
	UIWidget mPRWidget;
	UISprite mPRFilled;

	/// <summary>
	/// Filled once in Init from the foreground's scale, or else from the collider; a zero vector
	/// counts as not yet set.
	/// </summary>
	Vector2 mSize = Vector2.zero;
	Vector2 mCenter = Vector3.zero;

	public bool flash { set {isFlash = value;}}
	/// <summary>
	/// Going from 0.2 to 0.8 the step is 0.02, so the bar fills in 30 ticks, about 0.6 seconds;
	/// going from 0.8 to 0.2 it is drawn at once. The getter returns the target, not the value on
	/// screen.
	/// </summary>
	public float sliderValue { get { return targetRawValue;} set { if (rawValue > value)  { rawValue = value; targetRawValue = value; Set(targetRawValue); } else { targetRawValue = value; stepRaw = (targetRawValue - rawValue)/30;}  } }
	public float prwValue { get { return prValue;} set { SetPrw(value); } }
	void Init ()
	{
		mInitDone = true;

		if (preview != null)
		{
			mPRWidget = preview.GetComponent<UIWidget>();
			mPRFilled = (mPRWidget != null) ? mPRWidget as UISprite : null;
			mPRTrans = preview.transform;
		}

		if (foreground != null)
		{
			mFGWidget = foreground.GetComponent<UIWidget>();
			mFGFilled = (mFGWidget != null) ? mFGWidget as UISprite : null;
			mFGTrans = foreground.transform;

			if (mSize == Vector2.zero)
			{
				mSize = foreground.localScale;
			}

			if (mCenter == Vector2.zero)
			{
				mCenter = foreground.localPosition + foreground.localScale * 0.5f;
			}
		}
		else if (mCol != null)
		{
			if (mSize == Vector2.zero)
			{
				mSize = mCol.size;
			}

			if (mCenter == Vector2.zero)
			{
				mCenter = mCol.center;
			}
		}
		else
		{
			Debug.LogWarning("UISlider expected to find a foreground object or a box collider to work with", this);
		}
	}

	/// <summary>
	/// Caches the collider so Init can fall back on it when no foreground is set.
	/// </summary>
	void Awake () { mCol = collider as BoxCollider; }

	void Start ()
	{
		Init();
		// Draws the starting value before the first Update.
		Set(rawValue);
	}
	void Update ()
	{
		// Steps and pulses once per 0.02 seconds of game time, at most once a frame.
		if(curentTime >= 0.02)
		{
			// Subtracting 0.02 keeps leftover time, but only one tick runs per frame, so a slow
			// frame does not catch up.
			curentTime -= 0.02f;
			// The last step stops at the target, whatever the float rounding of the steps.
			if (targetRawValue > rawValue)
			{
				rawValue = Mathf.Min(rawValue + stepRaw, targetRawValue);
				Set(rawValue);
			}
			if(isFlash)
			{
				if(flashDir == 0)
				{ 
					// At 0.01 per tick the pulse takes about 20 ticks, roughly 0.4 seconds, to go
					// from 0.9 to 1.1 or back.
					curentFlash += 0.01f;
					if(curentFlash > 1.1f){flashDir++;}
				}
				else
				{ 
					curentFlash -= 0.01f;
					if(curentFlash < 0.9f){flashDir--;}
				}
			}
			else{curentFlash = 1.0f; flashDir = 0;}
			// Written every tick, so this object's scale is driven only from here and returns to 1
			// when flashing is off.
			gameObject.transform.localScale = new Vector3(curentFlash, curentFlash, 1.0f);
		}
		curentTime += Time.deltaTime;
	}

	void SetPrw (float input)
	{
		if (!mInitDone) Init();

		float val = Mathf.Clamp01(input);
		// Values below 0.001 are drawn as empty.
		if (val < 0.001f) val = 0f;

		prValue = val;

		Vector3 local = mSize;
		
		if (direction == Direction.Horizontal)
		{
			local.x *= val;
		}
		else
		{
			local.y *= val;
		}

		// Filled sprites use fillAmount; other widgets are scaled on one axis, so a horizontal bar
		// 200 wide at 0.5 becomes 100 wide.
		if (mPRFilled != null && mPRFilled.type == UISprite.Type.Filled)
		{
			mPRFilled.fillAmount = val;
		} 
		else if (preview != null)
		{
			mPRTrans.localScale = local;
		}
	}

	/// <summary>
	/// Uses the same mapping as SetPrw but for the foreground; it leaves rawValue and the target
	/// unchanged.
	/// </summary>
	void Set (float input)
	{
		if (!mInitDone) Init();

		// Clamp the input
		float val = Mathf.Clamp01(input);
		if (val < 0.001f) val = 0f;

		// Update the slider product
		Vector3 local = mSize;

		if (direction == Direction.Horizontal)
		{
			local.x *= val;
		}
		else
		{
			local.y *= val;
		}

		if (mFGFilled != null && mFGFilled.type == UISprite.Type.Filled)
		{
			mFGFilled.fillAmount = val;
		}
		else if (foreground != null)
		{
			mFGTrans.localScale = local;
		}
	}
}
