// Stand-in for UIRenderQueue, the NGUI-side script (declared nowhere in src; engine.md §2.2 lists it with NGUI) that sorts a UI particle effect above (isUp) or below a widget, once (isOnce) or every frame. Nothing is drawn, so it only holds its settings.
using UnityEngine;

public class UIRenderQueue : MonoBehaviour
{
    public UIWidget uiWidget;
    public bool isUp;
    public bool isOnce;
}
