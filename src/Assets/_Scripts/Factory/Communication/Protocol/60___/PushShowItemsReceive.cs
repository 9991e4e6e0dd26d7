/// <summary>
/// Routes pushed display items by message type. Types 0 to 3 show each item as a popup tip or a
/// battle fly-in icon. In all four of these types, an item whose id divided by 1,000,000 equals 2
/// is queued as a new general instead, and the recruit window is opened once after the loop. Types
/// 4 and 5 keep only item 9000002, tag it with hpSign 1 or 2, and queue it in the middle of the
/// battle view.
/// </summary>
public class PushShowItemsReceive : BaseReceive
{
    public PushShowItemsReceive()
        : base()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        // Expects a PushShowItemsMessageVo; the as-cast gives null for any other message type.
        PushShowItemsMessageVo recieveMessage = baseMessageVo as PushShowItemsMessageVo;
        // Only types 0 to 5 are handled; any other type falls through the switch and nothing is
        // shown.
        switch (recieveMessage.type)
        {
            //弹出数量图标
            case 0:
                {
                    // Set when any general is found in the list, so the recruit window is opened
                    // once after the loop rather than once per general.
                    bool isShowSuccess = false;
                    foreach (var item in recieveMessage.showItems)
                    {
                        // Integer division treats ids 2,000,000 to 2,999,999 as generals. For
                        // example, 2031500 / 1000000 = 2, and 2031500 / 100 = 20315 is the value
                        // queued.
                        if (item.itemId / 1000000 == 2)
                        {
                            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(item.itemId / 100);
                            isShowSuccess = true;
                        }
                        else
                        {
                            // Each non-general item gets its own tip popup, one call per item, all
                            // with the same timing and offset values.
                            MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f, 0, -200f);
                        }
                    }
                    // Opened only after all generals are queued; if the list held none, the window
                    // is not opened.
                    if (isShowSuccess)
                    {
                        MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
                    }
                }
                break;
            //左侧飞行图标
            case 1:
                {
                    // General handling is the same as in type 0. Only non-general items differ:
                    // they fly in from the left side of the battle view.
                    bool isShowSuccess = false;
                    foreach (var item in recieveMessage.showItems)
                    {
                        if (item.itemId / 1000000 == 2)
                        {
                            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(item.itemId / 100);
                            isShowSuccess = true;
                        }
                        else if (item.itemId == 9000002)
                        {
                            // Item 9000002 also triggers the battle view's boom effect and is
                            // queued in the middle slot instead of on the left.
                            MediatorManager.Ins.GetBaseMediator<BattleMediator>().SetBoomEffectShow();
                            MediatorManager.Ins.GetBaseMediator<BattleMediator>().EnqueueShowItem(item, ShowItemViewType.MIDDLE, 0.3f);
                        }
                        else
                        {
                            MediatorManager.Ins.GetBaseMediator<BattleMediator>().EnqueueShowItem(item, ShowItemViewType.LEFT, 0.3f);
                        }
                    }
                    if (isShowSuccess)
                    {
                        MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
                    }
                }
                break;
            //头像飞行图标
            case 2:
                {
                    bool isShowSuccess = false;
                    foreach (var item in recieveMessage.showItems)
                    {
                        if (item.itemId / 1000000 == 2)
                        {
                            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(item.itemId / 100);
                            isShowSuccess = true;
                        }
                        else
                        {
                            // param is parsed again for every non-general item, and every such
                            // item goes to the same creature. If no creature has that uid, the
                            // item is dropped and nothing is shown for it.
                            long creatureUid = GameUtil.LongParse(recieveMessage.param);
                            Creature creature = Battlefield.Ins.GetCreatureByUid(creatureUid);
                            if (creature != null)
                            {
                                creature.creatureInfo.EnqueueShowItem(item);
                            }
                        }
                    }
                    if (isShowSuccess)
                    {
                        MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
                    }
                }
                break;
            //右侧飞行图标
            case 3:
                {
                    bool isShowSuccess = false;
                    foreach (var item in recieveMessage.showItems)
                    {
                        if (item.itemId / 1000000 == 2)
                        {
                            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(item.itemId / 100);
                            isShowSuccess = true;
                        }
                        else
                        {
                            // Same as type 1, except non-general items are queued on the right
                            // side and 9000002 has no special case.
                            MediatorManager.Ins.GetBaseMediator<BattleMediator>().EnqueueShowItem(item, ShowItemViewType.RIGHT, 0.3f);
                        }
                    }
                    if (isShowSuccess)
                    {
                        MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
                    }
                }
                break;
            //源自关卡boss道具信息
            case 4:
                // Types 4 and 5 ignore every item except 9000002; generals here are neither queued
                // nor shown.
                foreach (var item in recieveMessage.showItems)
                {
                    if (item.itemId == 9000002)
                    {
                        // hpSign is not a message member; it is set here on the pushed object
                        // before queueing, with 1 for type 4.
                        item.hpSign = 1;
                        MediatorManager.Ins.GetBaseMediator<BattleMediator>().EnqueueShowItem(item, ShowItemViewType.MIDDLE, 0.3f);
                    }
                }
                break;
            // Identical to type 4 except that hpSign is set to 2.
            case 5:
                foreach (var item in recieveMessage.showItems)
                {
                    if (item.itemId == 9000002)
                    {
                        item.hpSign = 2;
                        MediatorManager.Ins.GetBaseMediator<BattleMediator>().EnqueueShowItem(item, ShowItemViewType.MIDDLE, 0.3f);
                    }
                }
                break;
        }
    }
}
