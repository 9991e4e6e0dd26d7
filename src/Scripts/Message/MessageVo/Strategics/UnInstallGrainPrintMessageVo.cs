/*
 * Uninstall reply with the same field layout as GrainPrintingOperateAllMessageVo: wheel disc,
 * operation type, changed grain printings and global properties. UnInstallGrainPrintReceive
 * applies it.
 */
using System.Collections.Generic;

public class UnInstallGrainPrintMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public WheelDiscMessageVo wheelDisc;
    [MessageMember(2)]
    public int optionType;
    /// ③ 纹印[GrainPrinting]
    [MessageMember(3)]
    public List<GrainPrintingMessageVo> grainPrintingList;
    ///④  全局属性[GlobalProperty]
    [MessageMember(4)]
    public List<GlobalPropertyMessageVo> grainPrintingProps = new List<GlobalPropertyMessageVo>();
}
