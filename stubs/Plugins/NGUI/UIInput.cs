// Stand-in for NGUI's UIInput and UIProgressBar: a text field (value, onChange, onSubmit) and a 0..1 bar (value, onChange).
using System.Collections.Generic;
using UnityEngine;

// A text input. The typed text is its value; its label (if any) shows it. UICamera.Type / UICamera.Submit act on it.
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (v == mValue)
            {
                return;
            }
            mValue = v;
            UILabel l = label != null ? label : GetComponent<UILabel>();
            if (l != null)
            {
                l.text = v;
            }
            EventDelegate.Execute(onChange);
        }
    }

    // What pressing Enter does: fires onSubmit.
    public void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }
}

// A progress bar: value from 0 to 1; onChange fires when it changes.
public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue)
            {
                return;
            }
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}
