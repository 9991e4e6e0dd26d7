// Stand-in for NGUI's UICamera: the input dispatcher that sends the player's clicks, presses, drags and typing to the UI's GameObjects.
//
// How the player (stubs/Player) and the tests act on the UI (an exception in a game script reached this way is
// logged, as Unity's SendMessage does, unless PlayerLoop.RethrowExceptions is set):
//   UICamera.Click(go)            a click on go: OnPress(true), OnPress(false), then OnClick, as NGUI sends them.
//                                 Every MonoBehaviour on go receives the messages it has a method for (public or not):
//                                 the game's ButtonEvent (CButton's click/press callbacks) and UIButton (its onClick
//                                 EventDelegates, CCheckbox's click) both react. Returns false, and sends nothing, when go
//                                 is inactive in the hierarchy or carries a disabled UIButton (NGUI's disabled collider).
//   UICamera.Press(go, down)      press (true) or release (false) go: OnPress(bool).
//   UICamera.Drag(go, delta, surface)
//                                 press go, drag it by delta (OnDragStart, OnDrag(delta), OnDragEnd), drop it on surface
//                                 (OnDrop(go) there, may be null) and release it. UIDragDropItem and ButtonEvent react.
//   UICamera.Type(go, text)       type text into the UIInput on go: its value becomes text, onChange fires.
//   UICamera.Submit(go)           press Enter in the UIInput on go: onSubmit fires.
//                                 Type and Submit return false when go has no UIInput or is inactive in the hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // One touch (or the mouse): the objects it is over, pressed on, dragging, and was last over.
    public class MouseOrTouch
    {
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public GameObject last;
    }

    // The camera that sees the UI (set by whoever creates one; headless there may be none until an event is sent:
    // as in NGUI, an event comes through a camera, so a touch gives an orthographic one over the Screen if none is set).
    public static Camera currentCamera;

    // The touch whose event is being sent.
    public static MouseOrTouch currentTouch;

    private static readonly List<GameObject> mPressed = new List<GameObject>();

    // Whether the pointer is over a UI object right now.
    public static bool isOverUI
    {
        get { return currentTouch != null && currentTouch.current != null; }
    }

    // Whether go is held down by a touch.
    public static bool IsPressed(GameObject go)
    {
        if (go == null)
        {
            return false;
        }
        foreach (GameObject p in mPressed)
        {
            if (p == go)
            {
                return true;
            }
        }
        return false;
    }

    // Sends the message funcName (with obj as its argument, if the method takes one) to every MonoBehaviour on go.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return;
        }
        foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
        {
            if (mb == null || mb.gameObject != go)
            {
                continue;
            }
            MethodInfo m = FindMessage(mb.GetType(), funcName);
            if (m == null)
            {
                continue;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { obj };
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                // as Unity's SendMessage: the script's exception is logged and the event goes on (thrown for tests
                // that set PlayerLoop.RethrowExceptions)
                if (PlayerLoop.RethrowExceptions)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                Debug.LogError(e.InnerException);
            }
        }
    }

    private static MethodInfo FindMessage(Type t, string name)
    {
        for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == name && m.GetParameters().Length <= 1)
                {
                    return m;
                }
            }
        }
        return null;
    }

    // Whether a pointer can reach go: active, and not a disabled button.
    private static bool CanTouch(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        UIButton button = go.GetComponent<UIButton>();
        return button == null || button.isEnabled;
    }

    private static MouseOrTouch BeginTouch(GameObject go)
    {
        if (currentCamera == null)
        {
            currentCamera = new GameObject("UICamera").AddComponent<Camera>();
        }
        MouseOrTouch touch = new MouseOrTouch();
        touch.current = go;
        touch.last = go;
        currentTouch = touch;
        return touch;
    }

    // A click on go (see the top of this file).
    public static bool Click(GameObject go)
    {
        if (!CanTouch(go))
        {
            return false;
        }
        MouseOrTouch touch = BeginTouch(go);
        try
        {
            PressInternal(go, touch, true);
            PressInternal(go, touch, false);
            Notify(go, "OnClick", null);
        }
        finally
        {
            currentTouch = null;
        }
        return true;
    }

    // Presses (down = true) or releases go.
    public static bool Press(GameObject go, bool down)
    {
        if (down && !CanTouch(go))
        {
            return false;
        }
        MouseOrTouch touch = BeginTouch(go);
        try
        {
            PressInternal(go, touch, down);
        }
        finally
        {
            currentTouch = null;
        }
        return true;
    }

    private static void PressInternal(GameObject go, MouseOrTouch touch, bool down)
    {
        if (down)
        {
            touch.pressed = go;
            if (!mPressed.Contains(go))
            {
                mPressed.Add(go);
            }
        }
        else
        {
            mPressed.Remove(go);
        }
        Notify(go, "OnPress", down);
        if (!down)
        {
            touch.pressed = null;
        }
    }

    // Presses go, drags it by delta, drops it on surface (may be null) and releases it.
    public static bool Drag(GameObject go, Vector2 delta, GameObject surface)
    {
        if (!CanTouch(go))
        {
            return false;
        }
        MouseOrTouch touch = BeginTouch(go);
        try
        {
            PressInternal(go, touch, true);
            touch.dragged = go;
            Notify(go, "OnDragStart", null);
            Notify(touch.dragged, "OnDrag", delta);
            touch.current = surface;
            GameObject dragged = touch.dragged;
            Notify(dragged, "OnDragEnd", null);
            if (surface != null)
            {
                Notify(surface, "OnDrop", dragged);
            }
            touch.dragged = null;
            PressInternal(go, touch, false);
        }
        finally
        {
            currentTouch = null;
        }
        return true;
    }

    // Types text into the UIInput on go. Returns false if go has no reachable input.
    public static bool Type(GameObject go, string text)
    {
        UIInput input = go == null ? null : go.GetComponent<UIInput>();
        if (input == null || !go.activeInHierarchy)
        {
            return false;
        }
        input.value = text;
        return true;
    }

    // Presses Enter in the UIInput on go.
    public static bool Submit(GameObject go)
    {
        UIInput input = go == null ? null : go.GetComponent<UIInput>();
        if (input == null || !go.activeInHierarchy)
        {
            return false;
        }
        input.Submit();
        return true;
    }
}
