/*
 * Wraps an NGUI UIInput, making sure in Init that the node has both the input component and a
 * label for it before Text or SetChange are used.
 */
using UnityEngine;

//输入框控件
public class CInput : CGameObject
{
    public CInput()
    {
        componentType = eComponentType.Input;
    }

    private UIInput uiInput;

    public override void Init()
    {
        uiInput = _Go.GetComponent<UIInput>();
        if (uiInput == null)
        {
            uiInput = _Go.AddComponent<UIInput>();
        }
        // A label is only supplied when none is assigned: the node's own UILabel if present,
        // otherwise a newly added one.
        if (uiInput.label == null)
        {
            uiInput.label = _Go.GetComponent<UILabel>();
            if (uiInput.label == null)
            {
                uiInput.label = _Go.AddComponent<UILabel>();
            }
        }
    }

    public string Text
    {
        get { return uiInput.value; }
        set { uiInput.value = value; }
    }

    //输入内容改变时回调
    public void SetChange(VoidDelegate change)
    {
        // EventDelegate.Set replaces earlier handlers on onChange, so only the latest callback
        // stays; a null callback is simply skipped when the event fires.
        EventDelegate.Set(uiInput.onChange, delegate
        {
            if (change != null)
            {
                change();
            }
        });
    }
}
