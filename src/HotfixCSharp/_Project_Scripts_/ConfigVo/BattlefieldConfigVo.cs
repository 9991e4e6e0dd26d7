/*
 * Config row for a battlefield. Init turns underscore-separated strings into a grid point plus
 * wall position and wall scale vectors. Any field that is empty keeps its zero default.
 */
using System;
using UnityEngine;


/// <summary>
/// 战场配置表
/// </summary>
public class BattlefieldConfigVo : BaseConfigVo
{
	public string resId; //资源id
	public string namec;
	public string namee;
	public string namek;
	public string nameTw;

	public int width; //单元格宽度
	public int height; //单元格高度
	public float scale; //缩放
	public string point; //起始位置

	public string resId_wall;
	public string point_wall;
	public string scale_wall;
	public string color_wall;

	public int effect_little;
	public int effect_serious;

	//transform
	public Point cityWallPoint = Point.Zero;
    public Vector3 pointWall = Vector3.zero;
    public Vector3 pointScale = Vector3.zero;
	/// <summary>
	/// Picks one of the four localized names through GetStrByType.
	/// </summary>
	public string name { get { return GetStrByType(namec, namee, namek, nameTw); } }

	public override void Init()
	{
		if (!string.IsNullOrEmpty(this.point))
		{
			// Expects "x_y". For example, "3_5" gives Point(3,5).
			var str = this.point.Split('_');
			int x = GameUtil.IntParse( str[0]);
			int y = GameUtil.IntParse(str[1]);
			cityWallPoint = new Point(x, y);
		}

        if (!string.IsNullOrEmpty(this.point_wall))
        {
            // Expects "x_y_z" with three floats. For example, "1_0_2.5" gives (1,0,2.5).
            var str = this.point_wall.Split('_');
            float x = GameUtil.FloatParse(str[0]);
            float y = GameUtil.FloatParse(str[1]);
            float z = GameUtil.FloatParse(str[2]);
            pointWall = new Vector3(x, y, z);
        }

        if (!string.IsNullOrEmpty(this.scale_wall))
        {
            // Same format as point_wall, but the result goes into pointScale.
            var str = this.scale_wall.Split('_');
            float x = GameUtil.FloatParse(str[0]);
            float y = GameUtil.FloatParse(str[1]);
            float z = GameUtil.FloatParse(str[2]);
            pointScale = new Vector3(x, y, z);
        }

    }
}
