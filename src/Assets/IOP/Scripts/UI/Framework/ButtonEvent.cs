/*
 * Turns UI input messages into plain callbacks. Click, press down, press up and drag are forwarded
 * directly, while the press flag drives a per-frame timer that repeats the long-press callback.
 */
using UnityEngine;

public class ButtonEvent : MonoBehaviour
{

	public Click ClickCallback;
	public PressDown PressDownCallback;
	public PressUp PressUpCallback;
	public LongPressDown LongPressCallback;
    public Drag DragCallBack;

	public delegate void Click();

	public delegate void PressDown();

	public delegate void PressUp();

	public delegate void LongPressDown();
    public delegate void Drag();

	float curPressTime = 0f; //记录每次的按压时间
	float curExcuteTime = 0f;//每一次按压时间超过最大限制时，大于延时时长时再次执行
	public bool OnOffLongPress = false;// 是否进入长按执行
	public float longPressMinTime = 0.4f;  //0.4秒以上算是长按
	public float longPressExcuteDelatTime = 0.2f; //长按最短时间间隔

	/// <summary>
	/// While the button is held, long press starts once 0.4 s have built up, then fires each time
	/// more than 0.2 s pass (the defaults), so the first call comes a little after 0.6 s.
	/// </summary>
	void Update()
	{
		if (OnOffLongPress)
		{
			curPressTime += Time.deltaTime;
			if (curPressTime >= longPressMinTime)
			{
				curExcuteTime += Time.deltaTime;
				if (curExcuteTime > longPressExcuteDelatTime && LongPressCallback != null)
				{
					LongPressCallback();
					curExcuteTime = 0f;
				}
			}
		}
		else
		{
			// Releasing resets both timers, so the next press starts again from zero.
			curPressTime = 0;
			curExcuteTime = 0;
		}
	}

	void OnClick()
	{
		if (ClickCallback != null)
		{
			ClickCallback();
		}
	}

	void OnPress(bool isPressed)
	{
		OnOffLongPress = isPressed;
		if (isPressed == true)
		{
			if (PressDownCallback != null)
				PressDownCallback();
		}
		else
		{
			if (PressUpCallback != null)
				PressUpCallback();
		}
	}

    void OnDrag(Vector2 delta)
    {
        if (DragCallBack != null)
        {
            DragCallBack();
        }
    }


}
