/*
 * Reads a map description from JSON into grid sizes and a cell grid, then works out the
 * rhombus-grid geometry used to place cells. Init fills the plain fields, decodes the cell string
 * into cellArray and then calls InitRhomData. InitRhomData reads the width of MapManager's current
 * battlefield config, so that config must be set before Init runs.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;

public class MapJsonData
{
    public string mapId = string.Empty;
    public string mapName = string.Empty;
    public int cellWidth;
    public int cellHeight;
    public int cellWidthCount;
    public int cellHeightCount;
    public int[,] cellArray;
    public float k;
    public Vector2 pointZero;
    public Vector2 directionX;
    public Vector2 directionY;
    

    public void Init(string jsonStr)
    {
        JsonData data = JsonMapper.ToObject(jsonStr);
        this.mapId = data["mapId"].ToString();
        this.mapName = data["mapName"].ToString();
        this.cellWidth = GameUtil.IntParse(data["cellWidth"].ToString());
        this.cellHeight = GameUtil.IntParse(data["cellHeight"].ToString());
        this.cellWidthCount = GameUtil.IntParse(data["cellWidthCount"].ToString());
        this.cellHeightCount = GameUtil.IntParse(data["cellHeightCount"].ToString());

        cellArray = new int[cellWidthCount, cellHeightCount];
        var str = data["cellArray"].ToString();
        for (int j = 0; j < cellHeightCount; j++)
        {
            for (int i = 0; i < cellWidthCount; i++)
            {
                // Cells are stored row by row with one character per cell. With cellWidthCount 4,
                // cell (i=1, j=2) reads character 9, so each cell can only hold a single digit.
                int index = j * cellWidthCount + i;
                cellArray[i, j] = GameUtil.IntParse(str[index].ToString());
            }
        }
        InitRhomData();
    }

    private void InitRhomData()
    {
        var top = new Vector2(Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.width / 2f, 0);
        // k is the slope of a cell edge. For example, cellHeight 3 and cellWidth 2 give k 1.5.
        k = (float)cellHeight / (float)cellWidth;
        // With battlefield width 40 and k 1.5, top is (20,0) and pointZero is (20,-30).
        pointZero = top + new Vector2(0, -Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.width / 2f * k);
        directionX = new Vector2(cellWidth, cellHeight);
        directionY = new Vector2(-cellWidth, cellHeight);
    }
}
