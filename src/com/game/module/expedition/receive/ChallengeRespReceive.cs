/*
 * Handles a successful challenge reply. It stores the returned info and opponent in
 * ExpeditionData. Then, if the player holds fewer of item 1010101 than the item's max plus the VIP
 * bonus, it offers a dialog to buy one for gold. The dialog text is field config 600001's dialogue
 * with %s1 replaced by the player's name and %s2 by the second ';' part of wine; the first part is
 * the gold price. Confirming checks the gold through CheckConsumeItemIsEnough before
 * SendBuyReq(1010101, 1).
 */
using System;

public class ChallengeRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ChallengeRespMessageVo challengeRespMessageVo = baseMessageVo as ChallengeRespMessageVo;
        ExpeditionData.Ins.UpdateCurExpedInfo(challengeRespMessageVo.ei);
        ExpeditionData.Ins.UpdateExpedPlayerInfo(challengeRespMessageVo.ep);
        RoleMessageVo curRole = RoleData.Ins.GetCurRole();
        if (curRole != null)
        {
            VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(curRole.vipLevel);
            if (vipConfigVo != null)
            {
                ItemConfigVo itemConfigVoById = ConfigManager.Ins.Get<ItemConfigVo>(1010101);
                if (itemConfigVoById != null)
                {
                    // The cap is the item's max plus the VIP level's Alc_max: max 5 and bonus 2
                    // give a cap of 7. If the item is absent from the inventory, no offer is made.
                    int maxItemNum = itemConfigVoById.max + vipConfigVo.Alc_max;
                    ItemVo item = ItemData.Ins.GetItem(1010101);
                    if (item != null && item.messageVo.itemNum < maxItemNum)
                    {
                        ExpeditionFieldConfigVo expeditionFieldConfigVo = ConfigManager.Ins.Get<ExpeditionFieldConfigVo>(600001);
                        if (expeditionFieldConfigVo != null)
                        {
                            string content = expeditionFieldConfigVo.dialogue.Replace("%s1", Const.GetColorString(curRole.rolename, "fdc500"));
                            // wine must hold at least two ';' parts. Part 1 fills %s2 and part 0
                            // is the price passed to the dialog and to the gold check.
                            content = content.Replace("%s2", Const.GetColorString(expeditionFieldConfigVo.wine.Split(new char[]
                            {
                            ';'
                            })[1], "fdc500"));
                            string gold = expeditionFieldConfigVo.wine.Split(new char[]
                            {
                            ';'
                            })[0];
                            DialogPopUpMediator baseMediator = MediatorManager.Ins.GetBaseMediator<DialogPopUpMediator>();
                            baseMediator.Show("pic_rwyh_0003_01", Language.GetTextByLanguageId(268), content, Language.GetTextByLanguageId(269), delegate
                            {
                                // The purchase goes through the consume check first, so SendBuyReq
                                // runs only from its success callback.
                                MediatorManager.Ins.CheckConsumeItemIsEnough(delegate
                                {
                                    ItemData.Ins.SendBuyReq(1010101, 1);
                                }, Const.ITEM_GOLD, GameUtil.IntParse(gold), content, Language.GetTextByLanguageId(1116), true, 1, true, null);
                            }, "icon_ty_0004_01", gold);
                        }
                    }
                }
            }
        }
    }
}
