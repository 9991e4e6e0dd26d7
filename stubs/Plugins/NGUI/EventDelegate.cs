// Stand-in for NGUI's EventDelegate: a list entry that calls back when a widget event (click, tween finished, submit, change) happens.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    private EventDelegate(Callback callback)
    {
        mCallback = callback;
    }

    // Adds callback to the list (once).
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null || callback == null)
        {
            return null;
        }
        foreach (EventDelegate d in list)
        {
            if (d.mCallback == callback)
            {
                return d;
            }
        }
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    // Makes callback the list's only entry.
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        list.Clear();
        return Add(list, callback);
    }

    // Calls every entry of the list, in order (stand-in internals: widgets fire their lists through this).
    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate d in list.ToArray())
        {
            if (d.mCallback != null)
            {
                d.mCallback();
            }
        }
    }
}
