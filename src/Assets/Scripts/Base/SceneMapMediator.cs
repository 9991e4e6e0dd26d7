/*
 * UI panel that shows the scene map behind the battle view. After the panel is initialised,
 * SyncSceneMap turns MapManager's focus into a clamped offset, moves the content node and points
 * the 3D camera at the visible centre. Texture blocks are cached by file name. Their load callback
 * swaps in the texture, or a black one when the load fails. A release pass ages every block,
 * destroys the stale ones and sometimes unloads unused assets. Clear drops all blocks when the map
 * changes.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SceneMapMediator : BaseMediator
{
    /// <summary>
    /// A block is destroyed once more than 25 release passes have aged it. After 50 destroyed
    /// blocks, unused assets are unloaded.
    /// </summary>
    private const int NO_USE_TIMES = 25;
    private const int GC_COUNT = 50;

    CGameObject go_offset;
    CSprite sp_player;
    CGameObject go_map;
    CTexture tx_scene_map;

    /// <summary>
    /// viewSize is the UI design resolution and cellSize is the 480 by 270 block size.
    /// oldCenterIndex uses (-1,-1) to mean that no centre has been recorded yet.
    /// </summary>
    private Vector2 viewSize;       //ui view
    private Vector2 cellSize;
    public Vector2 mapCenter = Vector2.zero;
    private Vector2 oldCenterIndex = new Vector2(-1, -1);

    private int gcCount = 0;

    private Dictionary<string, TextureBlock> dic_Name_TextureBlock = new Dictionary<string, TextureBlock>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/panel_scene_map");
    }

    protected override void GetCom()
    {
        go_offset = panel.GetCom("(GameObject)go_offset");
        sp_player = panel.GetCom("(Sprite)sp_player") as CSprite;
        go_map = panel.GetCom("(GameObject)go_map");
        tx_scene_map = panel.GetCom("(Texture)tx_scene_map") as CTexture;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(7);
        SetMaskActive(false);
    }

    /// <summary>
    /// Resets all cached state each time the panel first opens, then reads the view size from the
    /// UI root.
    /// </summary>
    protected override void FirstOpen()
    {
        viewSize = Vector2.zero;
        cellSize = Vector2.zero;
        mapCenter = Vector2.zero;
        oldCenterIndex = new Vector2(-1, -1);
        gcCount = 0;
        dic_Name_TextureBlock.Clear();

        sp_player.SetActive(false);
        viewSize.x = UIRootManager.Ins.uiRoot.manualWidth;
        viewSize.y = UIRootManager.Ins.uiRoot.manualHeight;
        cellSize.x = 480;
        cellSize.y = 270;
    }

    /// <summary>
    /// Does nothing until the panel is initialised. Because the camera follows the clamped centre
    /// rather than the raw focus, it stops moving at the map edges.
    /// </summary>
    public void SyncSceneMap()
    {
        if (!isInit)
        {
            return;
        }
        // 根据当前焦点位置计算在场景地图中的左下角位置
        Vector2 mapOffset = Singleton<MapManager>.Ins.CalcMapOffset(viewSize);

        // go_scene_map调整
        go_offset.Position = new Vector2(-mapOffset.x, mapOffset.y);

        // 获得画面中心在地图的位置
        mapCenter = mapOffset + viewSize / 2;

        // 3D相机聚焦当前x
        Vector3 pos = Singleton<MapManager>.Ins.Change2DTo3D(mapCenter);
        CameraMgr.Ins.CameraFollow(pos);
    }

    /// <summary>
    /// A failed load shows a pooled black texture. The block is found by the file name of the path
    /// without its extension, and if the block was removed in the meantime the texture is dropped.
    /// </summary>
    private void LoadBundleDelegateMerge(string interim, Object asset)
    {
        Texture texture;
        if (asset == null)
        {
            texture = Singleton<MemPoolManager>.Ins.GetBlackTex();
        }
        else {
            texture = asset as Texture;
        }
        string textureName = Path.GetFileNameWithoutExtension(interim);
        if (dic_Name_TextureBlock.ContainsKey(textureName))
        {
            dic_Name_TextureBlock[textureName].go.GetComponent<UITexture>().mainTexture = texture;
        }
    }

    // 删除没有使用的TextureBlock
    private void ReleaseNoUseTextureBlock()
    {
        // Keys are collected first and removed after the loop, because a Dictionary cannot be
        // changed while it is being enumerated.
        List<string> destroyKeyList = new List<string>();
        foreach (var valuePair in dic_Name_TextureBlock)
        {
            valuePair.Value.noUseTimes++;
            if (valuePair.Value.noUseTimes > NO_USE_TIMES)
            {
                GameObject.Destroy(valuePair.Value.go);
                destroyKeyList.Add(valuePair.Key);
                gcCount++;
            }
        }
        foreach (string key in destroyKeyList)
        {
            dic_Name_TextureBlock.Remove(key);
        }

        if (gcCount >= GC_COUNT)
        {
            gcCount = 0;

            Resources.UnloadUnusedAssets();
        }
    }

    // 切换场景地图后，清空旧地图
    public void Clear()
    {
        // Destroys every block object. Resetting oldCenterIndex afterwards makes the next centre
        // count as new.
        foreach (var item in dic_Name_TextureBlock.Values)
        {
            GameObject.Destroy(item.go);
        }
        dic_Name_TextureBlock.Clear();

        oldCenterIndex = new Vector2(-1, -1);
    }

    /// <summary>
    /// A cached block's object and the number of release passes since it was last reset.
    /// </summary>
    class TextureBlock
    {
        public int noUseTimes = 0;
        public GameObject go;
    }
}
