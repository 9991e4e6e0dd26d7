/*
 * Shows one attack-city reward in a scrolling window and lets the player claim it. Init builds a
 * fixed set of reward slots from wall config rows 101, 201, … 701. Later,
 * UpdateAtkTownRewardDetailInfo (fed by AtkTownRewardData) or RefreshUIByPrivilegeAssistant (fed
 * by PrivilegeAssistantData) rewrites those same slots in place: lit rows first in white, then
 * unlit rows left gray. Whichever method filled the window last sets curRewardId and
 * isPrivilegeAssistantOpen, and these decide where the claim request goes.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldAtkTownRewardMediator : BaseMediator
{
    private CButton btn_close;
    private CButton btn_info;
    private CButton btn_get_reward;
    private CLabel lbl_my_rank;
    private CLabel lbl_title;
    private CLabel lbl_txt;
    private CScrollPanel spl_reward;

    /// <summary>
    /// The reward id shown now. It stays 0 until one of the two refresh methods accepts an id.
    /// </summary>
    private long curRewardId;
    private bool isPrivilegeAssistantOpen;
    /// <summary>
    /// All reward slots in scroll order. Both refresh methods write into it by a running index, so
    /// its length caps how many rewards can be shown.
    /// </summary>
    List<ComponentAtkRewardItemView> viewList = new List<ComponentAtkRewardItemView>();
    /// <summary>
    /// Maps a row type to its slots. Every type is mapped to viewList itself, so each entry refers
    /// to the same full list. Two rows with the same type would make Add throw.
    /// </summary>
    Dictionary<int, List<ComponentAtkRewardItemView>> dicRewardItemView = new Dictionary<int, List<ComponentAtkRewardItemView>>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/world/atk_town_reward/panel_world_town_reward");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        btn_info = panel.GetCom("(Button)btn_info") as CButton;
        btn_get_reward = panel.GetCom("(Button)btn_get_reward") as CButton;
        lbl_my_rank = panel.GetCom("(Label)lbl_my_rank") as CLabel;
        spl_reward = panel.GetCom("(ScrollPanel)spl_reward") as CScrollPanel;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        lbl_txt = panel.GetCom("(Label)lbl_txt") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(68);
        SetMaskActive(true);
        btn_close.SetClickDelegate(Close);
        btn_info.SetClickDelegate(Btn_ClickInfo);
        btn_get_reward.SetClickDelegate(Btn_ClickReward);
        viewList.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's items go
        dicRewardItemView.Clear();
        CreateRewardItemListInit();
        lbl_title.Text = Language.GetTextByLanguageId(1004);
        lbl_txt.Text = Language.GetTextByLanguageId(24);
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 34;
        lbl_txt.FontSize = 32;
        lbl_my_rank.FontSize = 18;

    }
    /// <summary>
    /// Subscribes with +=. AtkTownRewardData.Reset sets the delegate to null, which removes this
    /// handler as well.
    /// </summary>
    protected override void FirstOpen()
    {
        AtkTownRewardData.Ins.UpdateAtkTownRewardDetailInfoDelegate += UpdateAtkTownRewardDetailInfo;
    }

    void Btn_ClickInfo(CButton btn)
    {
        // Help entry 114 supplies the text. If that row is missing, the button does nothing.
        HelpConfigVo helpConfigVo = ConfigManager.Ins.Get<HelpConfigVo>(114);
        if (helpConfigVo != null)
        {
            var text = Language.AddLineBreak(helpConfigVo.text); // 文本描述
            MediatorManager.Ins.OpenPopUpMediatorOne(text, null);
        }
    }

    void Btn_ClickReward(CButton btn)
    {
        // Closes the window before sending. The claim uses the privilege-assistant request when
        // that path filled the window last, and the normal request otherwise; both send
        // curRewardId.
        MediatorManager.Ins.GetBaseMediator<WorldAtkTownRewardMediator>().Close(null);
        if (!isPrivilegeAssistantOpen)
        {
            AtkTownRewardData.Ins.SendReceiveAtkCityAwardReq(curRewardId);
        }
        else
        {
            PrivilegeAssistantData.Ins.SendReceiveAideAtkCityAwardReq(curRewardId);
        }
    }

    // 初始化所有物品
    void CreateRewardItemListInit()
    {
        // Row ids are 1 + i * 100, so i from 1 to 7 reads rows 101, 201, … 701. Missing rows are
        // skipped and add no slots.
        for (int i = 1; i <= 7; i++)
        {
            AtkWallConfigVo atkWallConfigVo1 = ConfigManager.Ins.Get<AtkWallConfigVo>(1 + i * 100);
            if (atkWallConfigVo1 != null)
            {
                for (int j = 0; j < atkWallConfigVo1.rewardIdList.Count; j++)
                {
                    ComponentAtkRewardItemView view = spl_reward.AddItem<ComponentAtkRewardItemView>();
                    // rewardIdList and rewardNumList are indexed together, so a row's award_num
                    // needs at least as many entries as its award_id.
                    view.ShowItem(atkWallConfigVo1.rewardIdList[j], atkWallConfigVo1.rewardNumList[j],atkWallConfigVo1.comment);
                    // The row with id 401 shows its number as a percentage, so 20 becomes "20%".
                    if (atkWallConfigVo1.id==401)
                    {
                        view.lbl_item_num.Text = atkWallConfigVo1.rewardNumList[j] + "%";
                    }
                    viewList.Add(view);
                }
                dicRewardItemView.Add(atkWallConfigVo1.type, viewList);
                spl_reward.Reposition(true);
            }
        }
    }

    // 更新详情信息
    void UpdateAtkTownRewardDetailInfo(long rewardId)
    {
        // Ignores ids missing from the table, which covers the detail event fired for an unknown
        // id.
        if (AtkTownRewardData.Ins.dicAtkTownRewardType_Vo.ContainsKey(rewardId))
        {
            isPrivilegeAssistantOpen = false;
            var detailInfoVo = AtkTownRewardData.Ins.dicAtkTownRewardType_Vo[rewardId];
            if (detailInfoVo != null)
            {
                curRewardId = rewardId;
                // A rank of 0 or below shows text 172 alone. A rank of 3 shows text 259, a
                // full-width colon and 3.
                if (detailInfoVo.rankIndex <= 0)
                {
                    lbl_my_rank.Text = Language.GetTextByLanguageId(172);
                }
                else
                {
                    lbl_my_rank.Text = Language.GetTextByLanguageId(259) + "："+ detailInfoVo.rankIndex;
                }

                // 先点亮了的
                int mytemp = 0;
                // mytemp is the next slot to write. Each lit row fills as many slots as it has
                // rewards, starting at slot 0, and turns them white. The unlit loop below
                // continues from where this one stops.
                for (int i = 0; i < detailInfoVo.lightIdList.Count; i++)
                {
                    AtkWallConfigVo awc = ConfigManager.Ins.Get<AtkWallConfigVo>(detailInfoVo.lightIdList[i]);
                    // Every lit id needs a config row, and the lit rewards must fit in viewList,
                    // because this loop indexes both directly.
                    for (int j = 0; j < awc.rewardIdList.Count; j++)
                    {
                        viewList[mytemp].ShowItem(awc.rewardIdList[j], awc.rewardNumList[j],awc.comment);
                        if (awc.id == 401)
                        {
                            viewList[mytemp].lbl_item_num.Text = awc.rewardNumList[j] + "%";
                        }
                        viewList[mytemp].RefreshColor(Color.white);
                        mytemp++;
                    }
                }

                // 未点亮的
                for (int i = 0; i < detailInfoVo.grayIdList.Count; i++)
                {
                    // Unlit rows fill the following slots without a white tint, so they keep the
                    // gray that ShowItem sets. Slots past the end of viewList are skipped.
                    AtkWallConfigVo awc = ConfigManager.Ins.Get<AtkWallConfigVo>(detailInfoVo.grayIdList[i]);
                    if (awc != null)
                    {
                        for (int j = 0; j < awc.rewardIdList.Count; j++)
                        {
                            if (mytemp >= 0 && mytemp < viewList.Count)
                            {
                                viewList[mytemp].ShowItem(awc.rewardIdList[j], awc.rewardNumList[j],awc.comment);
                                if (awc.id == 401)
                                {
                                    viewList[mytemp].lbl_item_num.Text = awc.rewardNumList[j] + "%";
                                }
                                mytemp++;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills the slots the same way as UpdateAtkTownRewardDetailInfo, but it opens the window first
    /// and reads PrivilegeAssistantData's table. It also marks the claim button to use the
    /// assistant request.
    /// </summary>
    public void RefreshUIByPrivilegeAssistant(long rewardId)
    {
        Open();
        if (PrivilegeAssistantData.Ins.dicAtkTownRewardType_Vo.ContainsKey(rewardId))
        {
            // Set only when the id is found. An unknown id leaves the previous mode and
            // curRewardId in place.
            isPrivilegeAssistantOpen = true;
            var detailInfoVo = PrivilegeAssistantData.Ins.dicAtkTownRewardType_Vo[rewardId];
            if (detailInfoVo != null)
            {
                curRewardId = rewardId;
                if (detailInfoVo.rankIndex <= 0)
                {
                    lbl_my_rank.Text = Language.GetTextByLanguageId(172);
                }
                else
                {
                    lbl_my_rank.Text = Language.GetTextByLanguageId(259)+"："+detailInfoVo.rankIndex;
                }

                // 先点亮了的
                int mytemp = 0;
                for (int i = 0; i < detailInfoVo.lightIdList.Count; i++)
                {
                    AtkWallConfigVo awc = ConfigManager.Ins.Get<AtkWallConfigVo>(detailInfoVo.lightIdList[i]);
                    for (int j = 0; j < awc.rewardIdList.Count; j++)
                    {
                        viewList[mytemp].ShowItem(awc.rewardIdList[j], awc.rewardNumList[j],awc.comment);
                        if (awc.id == 401)
                        {
                            viewList[mytemp].lbl_item_num.Text = awc.rewardNumList[j] + "%";
                        }
                        viewList[mytemp].RefreshColor(Color.white);
                        mytemp++;
                    }
                }

                // 未点亮的
                for (int i = 0; i < detailInfoVo.grayIdList.Count; i++)
                {
                    AtkWallConfigVo awc = ConfigManager.Ins.Get<AtkWallConfigVo>(detailInfoVo.grayIdList[i]);
                    if (awc != null)
                    {
                        for (int j = 0; j < awc.rewardIdList.Count; j++)
                        {
                            if (mytemp >= 0 && mytemp < viewList.Count)
                            {
                                viewList[mytemp].ShowItem(awc.rewardIdList[j], awc.rewardNumList[j],awc.comment);
                                if (awc.id == 401)
                                {
                                    viewList[mytemp].lbl_item_num.Text = awc.rewardNumList[j] + "%";
                                }
                                mytemp++;
                            }
                        }
                    }
                }
            }
        }
    }
}
