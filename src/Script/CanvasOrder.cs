//招募界面的层次(同eMediatorDepth), SetFix用
public enum CanvasOrder
{
    /// <summary>
    /// Values are cast from eMediatorDepth, so they follow any change there.
    /// </summary>
    GenernalRecruit = (int)eMediatorDepth.RecruitMediator,
    GenernalRecruitRenown = (int)eMediatorDepth.RecruitRenownMediator,
}
