/*
 * Handles the reply to accepting a challenge. It first stores the returned expedition info. If the
 * current role holds item 1010101 below its cap, it then opens a dialog whose confirm button sends
 * a request to buy one of that item. The cap is the item config's max plus the VIP level's
 * Alc_max. A missing role, config or item ends the handler quietly, after the info update.
 */
using System;

public class AgainstRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        AgainstRespMessageVo messageVo = baseMessageVo as AgainstRespMessageVo;
        ExpeditionData.Ins.UpdateCurExpedInfo(messageVo.ei);

        RoleMessageVo role = RoleData.Ins.GetCurRole();
        if (role == null)
        {
            return;
        }
        VipConfigVo vipConfig = ConfigManager.Ins.Get<VipConfigVo>(role.vipLevel);
        if (vipConfig == null)
        {
            return;
        }
        ItemConfigVo itemConfig = ConfigManager.Ins.Get<ItemConfigVo>(1010101);
        if (itemConfig == null)
        {
            return;
        }
        // For example, an item max of 5 and an Alc_max of 3 give a cap of 8, so the dialog shows
        // at 7 or fewer and not at 8.
        int maxNum = itemConfig.max + vipConfig.Alc_max;
        ItemVo item = ItemData.Ins.GetItem(1010101);
        if (item != null && item.messageVo.itemNum < maxNum)
        {
            ExpeditionFieldConfigVo fieldConfig = ConfigManager.Ins.Get<ExpeditionFieldConfigVo>(600001);
            if (fieldConfig != null)
            {
                // The wine field is split on ';' into two parts. Index 1 fills the %s2 placeholder
                // as coloured text, and index 0 is passed to the dialog as its sound. %s1 takes
                // the role name.
                string dialogue = fieldConfig.dialogue.Replace("%s1", Const.GetColorString(role.rolename, "fdc500"));
                dialogue = dialogue.Replace("%s2", Const.GetColorString(fieldConfig.wine.Split(new char[] { ';' })[1], "fdc500"));
                string wineSound = fieldConfig.wine.Split(new char[] { ';' })[0];
                MediatorManager.Ins.GetBaseMediator<DialogPopUpMediator>().Show("pic_rwyh_0003_01", Language.GetTextByLanguageId(268), dialogue, Language.GetTextByLanguageId(269), () =>
                {
                    ItemData.Ins.SendBuyReq(1010101, 1);
                }, "icon_ty_0004_01", wineSound);
            }
        }
    }
}
