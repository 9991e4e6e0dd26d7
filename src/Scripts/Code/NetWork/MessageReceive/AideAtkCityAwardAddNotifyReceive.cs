/*
 * Stores a server-pushed attack-city award in PrivilegeAssistantData, then shows an assistant
 * bubble naming the town.
 */
using UnityEngine;

public class AideAtkCityAwardAddNotifyReceive : BaseReceive
{

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        AideAtkCityAwardAddNotifyMessageVo resp = baseMessageVo as AideAtkCityAwardAddNotifyMessageVo;

        // The award is stored first, so it is kept even when the tip or town config below is
        // missing and no bubble appears.
        PrivilegeAssistantData.Ins.UpdateAtkTownReward(resp.award);

        TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(104);
        if (tipsConfigVo != null)
        {
            TownConfigVo townConfigVo = ConfigManager.Ins.Get<TownConfigVo>(resp.award.cityId);
            if (townConfigVo != null)
            {
                // Tip 104's "%s" placeholder is replaced with the town's name; every occurrence is
                // replaced.
                string str = tipsConfigVo.text.Replace("%s",townConfigVo.name);
                AssistantBubbleData.Ins.UpdateBubble(str, false);
            }
        }
    }
}
