/*
 * Passes a successful gem upgrade reply, cast to UpgradeGemMessageVo, to
 * GemMediator.GemLvUpResult. A message of any other type arrives there as null.
 */
namespace Config
{
    public class UpgradeGemReceive : BaseReceive
    {
        protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
        {
            UpgradeGemMessageVo upgradeGemMessageVo = baseMessageVo as UpgradeGemMessageVo;
            MediatorManager.Ins.GetBaseMediator<GemMediator>().GemLvUpResult(upgradeGemMessageVo);
        }
    }
}
