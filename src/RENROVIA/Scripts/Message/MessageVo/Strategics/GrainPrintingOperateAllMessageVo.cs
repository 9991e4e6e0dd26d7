/*
 * Server reply to an install-style grain printing operation. It carries the changed wheel disc,
 * the operation type, the grain printings whose counts changed and the new global properties, and
 * GrainPrintingOperateAllReceive applies it.
 */
using System.Collections.Generic;

public class GrainPrintingOperateAllMessageVo : BaseMessageVo
{
    /// 	① 纹印盘
    [MessageMember(1)]
    public WheelDiscMessageVo wheelDisc;
    ///②操作类型
    [MessageMember(2)]
    public int optionType;
    ///③ 纹印[GrainPrinting]
    [MessageMember(3)]
    public List<GrainPrintingMessageVo> grainPrintingList;
    ///④  全局属性[GlobalProperty]
    [MessageMember(4)]
    public List<GlobalPropertyMessageVo> grainPrintingProps = new List<GlobalPropertyMessageVo>();
}
