/*
 * Loads a battlefield map and converts positions between the 3D world, the 2D map plane of the UI
 * and rhombus grid cells. ChangeMap looks up the config, starts the progress bar, clears the old
 * scene map and then reads and parses the map JSON at once; CheckChangeSequence then switches the
 * scene, sets up A* navigation and resets the focus. CreateFightGround builds the ground plane and
 * loads its texture asynchronously, and that callback finishes the progress bar and builds the
 * walls. The shared mapFocus drives SyncSceneMap on two mediators, which read back CalcMapOffset.
 * Init must run before any conversion, because the conversions multiply or divide by scaleOnUI.
 */
using DG.Tweening;
using UnityEngine;

public class MapManager : Singleton<MapManager>
{
    /// <summary>
    /// Config of the active battlefield. It is null until ChangeMap finds an id and again after
    /// Reset, and the ground, the walls and the grid helpers all read it.
    /// </summary>
    BattlefieldConfigVo currentBattlefieldConfigVo;

    public BattlefieldConfigVo CurrentBattlefieldConfigVo
    {
        get
        {
            return currentBattlefieldConfigVo;
        }
    }

    /// <summary>
    /// Parsed grid data: cell counts, cell size, the rhombus axes directionX and directionY, and
    /// the origin pointZero. One instance is re-initialised on every map load.
    /// </summary>
    public MapJsonData currentMapJsonData = new MapJsonData();

    public float smallMapScale;
    /// <summary>
    /// UI units per 3D unit, the UI root height divided by 13. For example, a height of 720 gives
    /// about 55.38.
    /// </summary>
    private float scaleOnUI;
    /// <summary>
    /// Wall built on every map once the ground texture arrives. countryWarAtkWall is built as well
    /// only when the battlefield id is 6.
    /// </summary>
    public WallEntity defultWall = new WallEntity();
    public WallEntity countryWarAtkWall = new WallEntity();

    /// <summary>
    /// Focus point in 2D map units before clamping. CalcMapOffset centres the view on it.
    /// </summary>
    private Vector2 mapFocus;
    /// <summary>
    /// Map size in 2D units, width and height times scale, truncated to int. For example, width
    /// 1000 at scale 1.5 gives 1500.
    /// </summary>
    private Vector2 sceneMapSize;

    // fightGround
    private GameObject fightGround;
    private Shader fightGroundShader;
    private Material fightGroundMaterial;

    /// <summary>
    /// Running smooth-pan tween, or null. Every SetMapFocus call kills it first.
    /// </summary>
    private Tweener focusTweener;

    /// <summary>
    /// Sets the 3D-to-UI ratio before the scene map opens, because SyncSceneMap and every
    /// conversion depend on it.
    /// </summary>
    public void Init()
    {
        float manualHeight = 13;
        scaleOnUI = UIRootManager.Ins.uiRoot.manualHeight / manualHeight;
        
        MediatorManager.Ins.GetBaseMediator<SceneMapMediator>().Open();
    }

    /// <summary>
    /// Clears focus and size state only. The parsed map data, the ground plane and the walls are
    /// kept and reused.
    /// </summary>
    public void Reset()
    {
        currentBattlefieldConfigVo = null;
        smallMapScale = 0;
        scaleOnUI = 0;
        mapFocus = Vector2.zero;
        sceneMapSize = Vector2.zero;
    }

    /// <summary>
    /// Switches to a battlefield. If the id is unknown it only logs, and the config stays null. The
    /// old texture blocks are cleared before the new data loads so that none of them carry over.
    /// </summary>
    public void ChangeMap(int battleFieldId)
    {
        currentBattlefieldConfigVo = ConfigManager.Ins.Get<BattlefieldConfigVo>(battleFieldId);
        if (currentBattlefieldConfigVo == null)
        {
            LogUtil.LogError_sys("ChangeMap Error!!! battleFieldId = " + battleFieldId);
            return;
        }
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().StartProgress(Singleton<Language>.Ins.PreloadWav);

        // 清空场景
        MediatorManager.Ins.GetBaseMediator<SceneMapMediator>().Clear();

        InitMapData();
    }

    private void InitMapData()
    {
        sceneMapSize.x = (int)(currentBattlefieldConfigVo.width * currentBattlefieldConfigVo.scale);
        sceneMapSize.y = (int)(currentBattlefieldConfigVo.height * currentBattlefieldConfigVo.scale);
        LogUtil.Log_landetor("Map:" + currentBattlefieldConfigVo.name + " width:" + sceneMapSize.x + "  height:" + sceneMapSize.y);

        // The load is synchronous. The callback signature is shared with the asynchronous loaders,
        // so null is passed for the unused first argument.
        TextAsset asset = BundleManager.Ins.LoadFromFile<TextAsset>(PathUtil.GetMapJsonRelativePath(currentBattlefieldConfigVo.resId));
        LoadDelegateJson(null, asset);
    }

    /// <summary>
    /// A null asset skips both parsing and the scene switch.
    /// </summary>
    private void LoadDelegateJson(string interim, Object asset)
    {
        if (asset != null)
        {
            string jsonStr = asset.ToString();
            LogUtil.Log_landetor("jsonStr : " + jsonStr);
            currentMapJsonData.Init(jsonStr);
            CheckChangeSequence();
        }
    }

    /// <summary>
    /// Order matters: A* navigation is initialised only after the cell data has been parsed, and
    /// SetMapFocus(Vector2.zero) syncs both mediators and the camera to the map origin. The
    /// progress bar stops at 0.9 here and is completed in LoadDelegateTexture.
    /// </summary>
    private void CheckChangeSequence()
    {
        MySceneManager.Ins.CheckChangeSequence(currentBattlefieldConfigVo);
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().ChangeSmallMapTexture();
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().SetProgressBarValue(0.90f);
        Singleton<AStarNavigation>.Ins.Init();
        SetMapFocus(Vector2.zero);
        SoundManager.Ins.sePlayer.PlaySE("ui_onbattle");
    }

    /// <summary>
    /// Builds the plane once and reuses it for later maps, only resizing it and swapping its
    /// texture. The size uses the power-of-two texture size, so a 1000-pixel-wide map is laid out
    /// as 1024 pixels. With scale 1 and UI height 720 that gives 1024 / 55.38 ≈ 18.49 world units.
    /// </summary>
    public void CreateFightGround()
    {
        if (fightGround == null)
        {
            fightGround = GameObject.CreatePrimitive(PrimitiveType.Plane);
            fightGroundShader = Singleton<ShaderManager>.Ins.textureShader;
            fightGroundMaterial = new Material(fightGroundShader);
            fightGround.GetComponent<Renderer>().material = fightGroundMaterial;
        }
        float manualHeight = 13;
        float scaleOne = UIRootManager.Ins.uiRoot.manualHeight / manualHeight;    // 七寸手机,1寸对3D地图的距离
        float gx = ChangeToPot(currentBattlefieldConfigVo.width) * currentBattlefieldConfigVo.scale / scaleOne;          // 对图长宽向上取2次幂
        float gy = ChangeToPot(currentBattlefieldConfigVo.height) * currentBattlefieldConfigVo.scale / scaleOne / CameraMgr.sinCameraAngle;   // 对图长宽向上取2次幂

        // Unity's Plane primitive is 10 by 10 units, so scaling by a tenth of gx and gy makes it
        // exactly gx by gy units.
        float sx = gx * 0.1f;
        float sy = gy * 0.1f;

        fightGround.transform.name = currentBattlefieldConfigVo.name;
        fightGround.layer = 15;
        fightGround.transform.localEulerAngles = new Vector3(0, -180, 0);   // 图片调整
        // Moving the centre by half the size puts one corner at the origin, so the plane spans +x
        // and -z, which matches Change2DTo3D.
        fightGround.transform.localPosition = new Vector3(5 * sx, 0, -5 * sy);
        fightGround.transform.localScale = new Vector3(sx, 1, sy);

        BundleManager.Ins.LoadTexture(PathUtil.GetMapRelativePath(currentBattlefieldConfigVo.resId), LoadDelegateTexture);
    }

    /// <summary>
    /// Runs when the map texture arrives. It completes the progress bar and only then builds the
    /// walls, which read the current config.
    /// </summary>
    private void LoadDelegateTexture(string interim, Object asset)
    {
        fightGroundMaterial.mainTexture = asset as Texture;
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().ProgressComplete();

        defultWall.CreateWall();
        if (currentBattlefieldConfigVo.id == 6)
        {
            countryWarAtkWall.CreateWall(true);
        }
    }

    /// <summary>
    /// Removes every effect object under the chosen wall's container. ShowDamagedEffect calls it
    /// before spawning a new set.
    /// </summary>
    public void DestoryWallEffect(bool isCountryWarAtk)
    {
        if (isCountryWarAtk)
        {
            NGUITools.DestroyChildren(Battlefield.Ins.tfWallEffectCountryWarAtk);
        }
        else
        {
            NGUITools.DestroyChildren(Battlefield.Ins.tfWallEffectDefult);
        }
    }

    public void AddWallEffect(GameObject eff_fire, bool isCountryWarAtk)
    {
        if (isCountryWarAtk)
        {
            UITool.AddChild(eff_fire.transform, Battlefield.Ins.tfWallEffectCountryWarAtk);
        }
        else
        {
            UITool.AddChild(eff_fire.transform, Battlefield.Ins.tfWallEffectDefult);
        }
    }

    #region Tool

    /// <summary>
    /// Returns the smallest power of two that is at least sourceValue, capped at 8192. For example,
    /// 1000 gives 1024, 1024 stays 1024, zero or a negative value gives 1, and 9000 logs and gives
    /// 8192.
    /// </summary>
    private int ChangeToPot(int sourceValue)
    {
        if (sourceValue > 8192)
        {
            LogUtil.LogError_sys("ChangeToPot Limit : 8192");
            return 8192;
        }
        int result = 1;
        for (; result < sourceValue; result *= 2);
        return result;
    }

    //地理类
    public ECellType GetPointCellType(Point point)
    {
        // Cells outside the grid count as unavailable. Inside it, the raw cell value is cast to
        // ECellType with x as the first array index.
        if ((0 <= point.x && point.x < currentMapJsonData.cellWidthCount && 0 <= point.y && point.y < currentMapJsonData.cellHeightCount))
        {
            return (ECellType)currentMapJsonData.cellArray[point.x, point.y];
        }
        return ECellType.unavailable;
    }

    //视野转换类
    public void SetMapFocus(Vector2 focus, bool smooth = false, TweenCallback callback = null)
    {
        // A running tween is killed first so that it cannot overwrite the new focus on a later
        // frame.
        if (focusTweener != null)
        {
            focusTweener.Kill();
            focusTweener = null;
        }
        if (smooth)
        {
            // Only moves longer than 20 map units are animated. Shorter or non-smooth moves jump
            // at once and run the callback synchronously.
            if ((focus - mapFocus).magnitude > 20)
            {
                // Over one second, each tween step writes mapFocus and re-syncs both mediators.
                // The callback runs on completion.
                focusTweener = DOTween.To(() => mapFocus, x =>
                {
                    mapFocus = x;
                    MediatorManager.Ins.GetBaseMediator<SceneMapMediator>().SyncSceneMap();
                    MediatorManager.Ins.GetBaseMediator<BattleMediator>().SyncSceneMap();
                },
                focus, 1);
                focusTweener.SetEase(Ease.InOutSine);
                focusTweener.OnComplete(callback);
                focusTweener.PlayForward();
                return;
            }
        }

        mapFocus = focus;
        MediatorManager.Ins.GetBaseMediator<SceneMapMediator>().SyncSceneMap();
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().SyncSceneMap();
        if (callback != null)
        {
            callback();
        }
    }

    // 根据焦点计算出偏移位置具体实现
    public Vector2 CalcMapOffset(Vector2 viewSize, float scale = 1)
    {
        // Puts the focus in the middle of the view and then clamps the offset. For example, focus
        // (1000,600), view (1280,720) and scale 1 give (360,240). With a map of (1500,800) that is
        // clamped to (220,80).
        Vector2 mapOffset = new Vector2();
        mapOffset.x = mapFocus.x * scale - viewSize.x / 2;
        mapOffset.y = mapFocus.y * scale - viewSize.y / 2;
        mapOffset = CorrectMapOffset(mapOffset, sceneMapSize * scale, viewSize);
        return mapOffset;
    }

    /// <summary>
    /// Clamps each axis to the range from 0 to mapSize - viewSize. When the map is smaller than the
    /// view, that upper limit is negative and the first branch wins, so the offset becomes negative
    /// and the zero check never runs.
    /// </summary>
    public static Vector2 CorrectMapOffset(Vector2 mapOffset, Vector2 mapSize, Vector2 viewSize)
    {
        if (mapOffset.x > mapSize.x - viewSize.x)
        {
            mapOffset.x = mapSize.x - viewSize.x;
        }
        else if (mapOffset.x < 0)
        {
            mapOffset.x = 0;
        }

        if (mapOffset.y > mapSize.y - viewSize.y)
        {
            mapOffset.y = mapSize.y - viewSize.y;
        }
        else if (mapOffset.y < 0)
        {
            mapOffset.y = 0;
        }

        return mapOffset;
    }

    /// <summary>
    /// x is scaled by scaleOnUI. y comes from -z times sinCameraAngle times scaleOnUI, so a point
    /// further down the negative z axis has a larger 2D y.
    /// </summary>
    public Vector2 Change3DTo2D(Vector3 position)
    {
        Vector2 result = Vector2.zero;
        result.x = position.x * scaleOnUI;
        result.y = -position.z * CameraMgr.sinCameraAngle * scaleOnUI;
        return result;
    }

    /// <summary>
    /// Exact inverse of Change3DTo2D. The result always has y = 0.
    /// </summary>
    public Vector3 Change2DTo3D(Vector2 position)
    {
        Vector3 result = Vector3.zero;
        result.x = position.x / scaleOnUI;
        result.z = -position.y / CameraMgr.sinCameraAngle / scaleOnUI;
        return result;
    }

    /// <summary>
    /// Grid conversions go through the rhombus versions.
    /// </summary>
    public Point Change3DToPoint(Vector3 position)
    {
        return RhomChange3DToPoint(position);
    }

    public Vector3 ChangePointTo3D(Point point)
    {
        return RhomChangePointTo3D(point);
    }

    public Vector2 ChangePointTo2D(Point point)
    {
        return Change3DTo2D(ChangePointTo3D(point));
    }

    public Point Change2DToPoint(Vector2 position)
    {
        return Change3DToPoint(Change2DTo3D(position));
    }

    #region 方格

    /// <summary>
    /// Square-grid variant: truncating divide by cell size, so negative coordinates round toward
    /// zero into cell 0.
    /// </summary>
    Point RectChange3DToPoint(Vector3 position)
    {
        Vector2 offsetPosition = Change3DTo2D(position);
        int x = (int)(offsetPosition.x / currentMapJsonData.cellWidth);
        int y = (int)(offsetPosition.y / currentMapJsonData.cellHeight);

        return new Point(x, y);
    }

    /// <summary>
    /// Returns the centre of the square cell in 3D.
    /// </summary>
    Vector3 RectChangePointTo3D(Point point)
    {
        float x = (point.x + 0.5f) * currentMapJsonData.cellWidth;
        float y = (point.y + 0.5f) * currentMapJsonData.cellHeight;

        return Change2DTo3D(new Vector2(x, y));
    }

    #endregion

    #region 菱形

    /// <summary>
    /// Solves offset = x*directionX + y*directionY for x and y with Cramer's rule, where the shared
    /// denominator is the negated determinant of the two axes. The int casts truncate toward zero.
    /// </summary>
    Point RhomChange3DToPoint(Vector3 position)
    {
        Vector2 offsetPosition = Change3DTo2D(position) - currentMapJsonData.pointZero;
        int x = (int)((currentMapJsonData.directionY.x * offsetPosition.y - currentMapJsonData.directionY.y * offsetPosition.x) / (currentMapJsonData.directionY.x * currentMapJsonData.directionX.y - currentMapJsonData.directionX.x * currentMapJsonData.directionY.y));
        int y = (int)((currentMapJsonData.directionX.y * offsetPosition.x - currentMapJsonData.directionX.x * offsetPosition.y) / (currentMapJsonData.directionY.x * currentMapJsonData.directionX.y - currentMapJsonData.directionX.x * currentMapJsonData.directionY.y));
        return new Point(x, y);
    }

    /// <summary>
    /// Origin plus x and y steps along the axes, shifted by one cellHeight in 2D y, then converted
    /// to 3D.
    /// </summary>
    Vector3 RhomChangePointTo3D(Point point)
    {
        Vector2 deltaSize = (float)point.x * currentMapJsonData.directionX + (float)point.y * currentMapJsonData.directionY;
        Vector2 rhomPosition = currentMapJsonData.pointZero + deltaSize + new Vector2(0, currentMapJsonData.cellHeight);
        return Change2DTo3D(rhomPosition);
    }

    #endregion

    #region DrawCell

    /// <summary>
    /// Debug outline built from Gizmos calls, which Unity only draws from a gizmo-drawing callback.
    /// It draws cellHeightCount + 1 lines along each axis, each cellHeightCount cells long.
    /// </summary>
    public void DrawCellBorder()
    {
        Gizmos.color = Color.red;

        int cellCount = currentMapJsonData.cellHeightCount;
        Vector3 p0 = Change2DTo3D(currentMapJsonData.pointZero);
        Vector3 dx = Change2DTo3D(currentMapJsonData.directionX);
        Vector3 dy = Change2DTo3D(currentMapJsonData.directionY);

        for (int i = 0; i <= cellCount; i++)
        {
            Vector3 px = p0 + dx * i;
            Vector3 py = p0 + dy * i;
            Gizmos.DrawRay(px, dy * cellCount);
            Gizmos.DrawRay(py, dx * cellCount);
        }
    }

    /// <summary>
    /// Cell (0,0) is never drawn. The mesh is built on first use.
    /// </summary>
    public void DrawCell(Point point, Color color)
    {
        if (point != Point.Zero)
        {
            Gizmos.color = color;
            Vector3 position = ChangePointTo3D(point);

            if (cellMesh == null)
            {
                CreateMesh();
            }
            Gizmos.DrawMesh(cellMesh, position, Quaternion.identity, Vector3.one);
        }
    }

    /// <summary>
    /// Built once from the cell size at the time of the first draw and kept after that.
    /// </summary>
    Mesh cellMesh;

    /// <summary>
    /// Diamond centred on the origin with left, top, right and bottom vertices in 2D cell units,
    /// converted to 3D. The two triangles share the edge from the top vertex to the bottom one, and
    /// all normals point up.
    /// </summary>
    void CreateMesh()
    {
        cellMesh = new Mesh();
        cellMesh.name = "Rhom Mesh";

        Vector3 point0 = Change2DTo3D(new Vector2(-currentMapJsonData.cellWidth, 0));
        Vector3 point1 = Change2DTo3D(new Vector2(0, -currentMapJsonData.cellHeight));
        Vector3 point2 = Change2DTo3D(new Vector2(currentMapJsonData.cellWidth, 0));
        Vector3 point3 = Change2DTo3D(new Vector2(0, currentMapJsonData.cellHeight));

        cellMesh.vertices = new Vector3[]
        {
                    point0,
                    point1,
                    point2,
                    point3
        };

        cellMesh.triangles = new int[]
        {
                    0,
                    1,
                    3,
                    1,
                    2,
                    3
        };

        cellMesh.normals = new Vector3[]
        {
                    new Vector3(0, 1, 0),
                    new Vector3(0, 1, 0),
                    new Vector3(0, 1, 0),
                    new Vector3(0, 1, 0)
        };
    }

    #endregion


    #endregion


}
