/// <summary>
/// Disc state. Init seeds grainPrintsId with five -1 entries; limit marks the opened slot
/// positions.
/// </summary>
public class WheelDiscMessageVo : BaseMessageVo
{
    //纹印槽类型
    [MessageMember(1)]
    public int wheelDiscType;
    //纹印槽已添加的纹印
    [MessageMember(2)]
    public int[] grainPrintsId;
    //纹印槽開啟的位置
    [MessageMember(3)]
    public int limit;
}
