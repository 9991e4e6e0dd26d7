/*
 * Owns the 3D battle camera and a reference to the UI camera. InitCamera3d loads the camera
 * prefab, sets its orthographic size and precomputes a follow offset, and CameraFollow puts the
 * camera at a target plus that offset, pitched 45 degrees. The conversion methods map between
 * world, screen and UI space by passing through screen coordinates of both cameras. InitCameraUI
 * and InitCamera3d must run before any conversion is used.
 */
using UnityEngine;

public class CameraMgr
{
    public static readonly CameraMgr Ins = new CameraMgr();
    /// <summary>
    /// At the fixed 45 degree angle this gives about 0.707, as does cosCameraAngle.
    /// </summary>
    public static float sinCameraAngle
    {
        get
        {
            return Mathf.Sin(Mathf.Deg2Rad * CameraAngle);
        }
    }
    public static float cosCameraAngle
    {
        get
        {
            return Mathf.Cos(Mathf.Deg2Rad * CameraAngle);
        }
    }

    public Camera Camera3d
    {
        get
        {
            return camera3d;
        }
    }

    private const float DISTANCE = 20f;//定义的固定距离
             
    public const float cameraSize = 6.5f;//定义中间变量，摄像机的视野大小
    public const float CameraAngle = 45f; // 摄像机视角大小

    private Vector3 offset;//获取当前的偏移量

    #region 3d
    private Camera camera3d;
    private Camera cameraUI;
    #endregion

    internal void InitCameraUI(Camera camera)
    {
        cameraUI = camera;
    }
    public void InitCamera3d()
    {
        Transform camera3d = LoadManager.Ins.LoadResourcesGoIns("prefab/camera3d").transform;
        camera3d.parent = Game.Ins.transform;
        this.camera3d = camera3d.GetComponent<Camera>() ?? camera3d.gameObject.AddComponent<Camera>();
        Camera3d.orthographicSize = cameraSize;
        Camera3d.rect = new Rect(Vector2.zero, new Vector2(UIRootManager.Ins.uiRoot.manualWidth, UIRootManager.Ins.uiRoot.manualHeight));
        // With distance 20 and 45 degrees the offset is about (0, 14.14, -14.14), placing the
        // camera above and behind the target on the line it looks down.
        offset = new Vector3(0, DISTANCE * sinCameraAngle, -20f * cosCameraAngle);
    }

    public void CameraFollow(Vector3 camera3DCenter)
    {
        if (camera3d != null)
        {
            camera3d.transform.localPosition = camera3DCenter + offset;
            // Pitching down by the same 45 degrees as the offset keeps the target at the centre of
            // the view.
            camera3d.transform.localEulerAngles = new Vector3(CameraAngle, 0, 0);
        }
    }

    #region ngui
    // 世界坐标转换UI坐标
    internal Vector3 WorldPointToNGUI(Vector3 vec)
    {
        // Depth is dropped so the UI camera unprojects the point at its own depth rather than the
        // 3D camera's distance.
        Vector3 pos = camera3d.WorldToScreenPoint(vec);
        pos.z = 0;
        return cameraUI.ScreenToWorldPoint(pos);
    }

    // 屏幕坐标转换UI坐标
    internal Vector3 ScreenPointToNGUI(Vector3 vec)
    {
        return cameraUI.ScreenToWorldPoint(vec);
    }

    public Vector3 GetPositionGuiToWorld(Vector3 pos)
    {
        //从UICamera的Viewport坐标系转换到世界坐标系  
        Vector3 screenPos = cameraUI.WorldToScreenPoint(pos);
        // The reverse path runs UI world to screen through the UI camera and then screen to 3D
        // world; the screen z from the UI camera is kept as the 3D depth.
        return camera3d.ScreenToWorldPoint(screenPos);
    }
    #endregion
}
