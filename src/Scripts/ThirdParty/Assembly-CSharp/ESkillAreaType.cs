/// <summary>
/// SelfFaceFan = 3 matches its implicit value; Circle aliases PositionCircle at 2.
/// </summary>
public enum ESkillAreaType
{
    Single = 0,                     // 单体目标
    SelfCircle,                     // 自身周围圆形
    PositionCircle,                 // 目标点圆形
    SelfFaceFan = 3,                // 自身朝向群发
    SelfRectangle,                  // 以自身为中心作为起始点, 目标点为中线方向的矩形
    SurroundPositionCircle,         // 包围目标点圆形
    Scatter,                        // 扇形AOE飞行
    Circle = PositionCircle,        // 位置类型(目标点圆形)
}
