/*
 * Wraps an NGUI UIProgressBar on the node, adding one in Init if absent, and forwards value reads,
 * writes and change callbacks to it.
 */
using UnityEngine;

//进度条控件, 值 0~1
public class CProgressBar : CGameObject
{
    public CProgressBar()
    {
        componentType = eComponentType.ProgressBar;
    }

    private UIProgressBar uiProgressBar;

    public override void Init()
    {
        uiProgressBar = _Go.GetComponent<UIProgressBar>();
        if (uiProgressBar == null)
        {
            uiProgressBar = _Go.AddComponent<UIProgressBar>();
        }
    }

    public void SetValue(float value)
    {
        uiProgressBar.value = value;
    }

    public float GetValue()
    {
        return uiProgressBar.value;
    }

    //值改变时回调
    public void SetValueChange(VoidDelegate valueChange)
    {
        // EventDelegate.Set replaces earlier handlers, so only the latest callback stays; a null
        // callback is skipped when the event fires.
        EventDelegate.Set(uiProgressBar.onChange, delegate
        {
            if (valueChange != null)
            {
                valueChange();
            }
        });
    }
}
