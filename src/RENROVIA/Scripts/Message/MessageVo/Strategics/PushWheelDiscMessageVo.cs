/*
 * Server push carrying a list of wheel disc states, applied by PushWheelDiscReceive.
 */
using System.Collections.Generic;

public class PushWheelDiscMessageVo : BaseMessageVo
{
    // ①  纹印盘
    [MessageMember(1)]
    public List<WheelDiscMessageVo> wheelDiscs;
}
