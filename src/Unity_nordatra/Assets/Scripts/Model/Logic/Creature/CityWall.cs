/*
 * Creature for a wall whose hit and attack positions are grid cells read from the current map.
 * InitGroup scans the map cell array for the camp's wall and attack cell codes. The position
 * overrides convert a world position to a cell, pick the nearest listed cell and convert it back
 * to 3D. InitAttributeSim fixes attack at 2 and scales HP.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityWall : Creature
{
    private CityWallConfigVo cityWallConfigVo;
    private List<Point> wallPointList = new List<Point>();
    private List<Point> wallAttackPointList = new List<Point>();
    public CityWall()
    {
    }

    public override void Init(CreatureConfigVo cfgVo, GameObject go)
    {
        // The cast yields null for a config of another type, and InitAttributeSim would then
        // throw.
        this.cityWallConfigVo = cfgVo as CityWallConfigVo;
        go.name = "CityWall";
        base.Init(cfgVo, go);
        this.creatureInfo.Init(this);
    }
    protected override void LoadModel()
    {

    }

    public override void DoIdle()
    {
        this.ChangeFSM(CreatureStateType.idle);
    }

    protected override void InitAttributeSim()
    {
        base.InitAttributeSim();
        this.SetAttribute(ECreatureAttributeType.ATK, ECreatureAttributeBound.Value, 2);
        // Scales the config's hp in place by 100, e.g. 50 becomes 5000, and that value sets both
        // max and current HP. Because the config object itself is changed, each call multiplies
        // again.
        this.cityWallConfigVo.hp = this.cityWallConfigVo.hp * 100;
        this.SetHp(ECreatureAttributeBound.Max, this.cityWallConfigVo.hp);
        this.ModifyHPSim(this.cityWallConfigVo.hp);
    }

    public void InitGroup()
    {
        MapJsonData data = MapManager.Ins.currentMapJsonData;
        int wallCellType;
        int attackCellType;
        // InitGroup must run after eGroupCamp is set and the map is loaded. Points are appended,
        // so a second call adds duplicates.
        if (this.eGroupCamp == EGroupCamp.def)
        {
            wallCellType = 4;
            attackCellType = 5;
        }
        else
        {
            wallCellType = 6;
            attackCellType = 7;
        }
        for (var row = 0; row < data.cellHeightCount; row++)
        {
            for (var col = 0; col < data.cellWidthCount; col++)
            {
                // cellArray is indexed [column, row], so col is the x axis and row is the y axis.
                if (data.cellArray[col, row] == wallCellType)
                {
                    Point point = new Point(col, row);
                    this.wallPointList.Add(point);
                }
                if (data.cellArray[col, row] == attackCellType)
                {
                    Point point = new Point(col, row);
                    this.wallAttackPointList.Add(point);
                }
            }
        }
    }

    /// <summary>
    /// Both attack and hit positions snap to the nearest wall cell, while the Bind variants use
    /// attack cells.
    /// </summary>
    public override Vector3 GetAtkPosition(Vector3 pos)
    {
        Point point = MapManager.Ins.Change3DToPoint(pos);
        return MapManager.Ins.ChangePointTo3D(this.GetNearestPoint(point));
    }

    public override Vector3 GetHitPosition(Vector3 pos)
    {
        Point point = MapManager.Ins.Change3DToPoint(pos);
        return MapManager.Ins.ChangePointTo3D(this.GetNearestPoint(point));
    }

    public override Vector3 GetAtkPositionBind(EBindPoint eBindPoint, Vector3 pos)
    {
        Point point = MapManager.Ins.Change3DToPoint(pos);
        return MapManager.Ins.ChangePointTo3D(this.GetNearestAttackPoint(point));
    }

    public override Vector3 GetHitPositionBind(EBindPoint eBindPoint, Vector3 pos)
    {
        Point point = MapManager.Ins.Change3DToPoint(pos);
        return MapManager.Ins.ChangePointTo3D(this.GetNearestAttackPoint(point));
    }

    private Point GetNearestPoint(Point point)
    {
        // Builds distance records and sorts them so the first is the nearest, returning Point.Zero
        // when no wall cells were found.
        List<SortUtil.ComparatorPoint> list = new List<SortUtil.ComparatorPoint>();
        foreach (Point item in this.wallPointList)
        {
            SortUtil.ComparatorPoint comparatorPoint = new SortUtil.ComparatorPoint();
            comparatorPoint.point = item;
            comparatorPoint.distance = PointUtil.Distance(point, item);
            list.Add(comparatorPoint);
        }
        SortUtil.Sort(list);
        if (list.Count > 0)
        {
            return list[0].point;
        }
        return Point.Zero;
    }

    private Point GetNearestAttackPoint(Point pos)
    {
        float minDistance = float.MaxValue;
        Point point = Point.Zero;
        foreach (Point item in this.wallAttackPointList)
        {
            float distance = PointUtil.Distance(pos, item);
            // The test is strict less-than, so among equal distances the first cell found is kept.
            // With no attack cells the result stays Point.Zero.
            if (!(distance >= minDistance))
            {
                minDistance = distance;
                point = item;
            }
        }
        return point;
    }
}
