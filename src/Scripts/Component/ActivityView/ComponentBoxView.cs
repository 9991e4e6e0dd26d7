/*
 * Drives one reward-box cell that serves two sources: the vitality milestone boxes kept in
 * VitalityData and the arena box tasks kept in ArenaData. GetCom binds the widgets by name. A
 * RefreshItem overload then stores curBoxTaskId and picks one of three looks from the task's
 * progress and receiveProgress flags: not reached, claimable with an arrival effect and a rotating
 * icon, or claimed with a gray icon and a claimed mark. The click and press handlers all read
 * curBoxTaskId, so a RefreshItem call must come before them. Pressing the box fills and shows a
 * reward tip from config, and releasing hides it.
 */
using System;
using UnityEngine;

public class ComponentBoxView : BaseComponentView
{
    public CLabel lbl_box_num;
    public CButton btn_box_icon;
    public CSprite sp_box_icon;
    public CGameObject go_reward_panel;
    public CSprite sp_reward_tip_bg;
    public CSprite sp_getReward_icon;
    public CGameObject go_box_arrivate;
    public CGrid grid_reward_show;

    /// <summary>
    /// Task id of the box currently shown. Only the RefreshItem overloads write it. The click and
    /// press handlers use it to look up runtime state and reward config.
    /// </summary>
    public int curBoxTaskId;

    protected override void GetCom()
    {
        lbl_box_num = panel.GetCom("(Label)lbl_box_num") as CLabel;
        btn_box_icon = panel.GetCom("(Button)btn_box_icon") as CButton;
        sp_box_icon = panel.GetCom("(Sprite)sp_box_icon") as CSprite;
        go_reward_panel = panel.GetCom("(GameObject)go_reward_panel");
        sp_reward_tip_bg = panel.GetCom("(Sprite)sp_reward_tip_bg") as CSprite;
        sp_getReward_icon = panel.GetCom("(Sprite)sp_getReward_icon") as CSprite;
        go_box_arrivate = panel.GetCom("(GameObject)go_box_arrivate");
        grid_reward_show = panel.GetCom("(Grid)grid_reward_show") as CGrid;
    }

    /// <summary>
    /// Init attaches the effect to go_box_arrivate and sp_box_icon, so those fields must already be
    /// bound when these lines run.
    /// </summary>
    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // The arrival effect is attached once here. Later, RefreshItem shows or hides it by
        // toggling go_box_arrivate, not by playing it again.
        Singleton<EffectManager>.Ins.PlayUiEffect("baoxiangkelinqu", go_box_arrivate.tf, sp_box_icon.GetWidget(), 0, false);
        // Gives the reward tip panel a fixed depth of 149. In NGUI, panels with a higher depth
        // draw over panels with a lower depth.
        go_reward_panel.tf.GetComponent<UIPanel>().depth = 149;
    }

    //韩文版字体
    public override void InitFontSettingKorea()
    {
        lbl_box_num.FontSize = 20;
    }

    /// <summary>
    /// Vitality claim path. A claim is sent only when the box is in dicVitalityNumItem_Vo, its task
    /// state is set, progress is 1 and receiveProgress is 0. When progress is not 1, a tip is shown
    /// instead. A box that is already claimed does nothing. The assistant step check runs in both
    /// branches whenever task state exists. The box's look changes only after the server reply
    /// updates VitalityData, not here.
    /// </summary>
    public void BtnClickBox(CButton resource)
    {
        if (VitalityData.Ins.dicVitalityNumItem_Vo.ContainsKey(curBoxTaskId))
        {
            if (VitalityData.Ins.dicVitalityNumItem_Vo[curBoxTaskId].messageVo != null)
            {
                if (VitalityData.Ins.dicVitalityNumItem_Vo[curBoxTaskId].messageVo.progress == 1)
                {
                    if (VitalityData.Ins.dicVitalityNumItem_Vo[curBoxTaskId].messageVo.receiveProgress == 0)
                    {
                        // The reply is applied by ReceiveVitalityAwardReceive, which updates this
                        // box's entry and raises UpdateVitalityNumDelegate2 with the box id.
                        VitalityData.Ins.SendReceiveVitalityAward(curBoxTaskId);
                    }
                }
                else
                {
                    MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(64));
                }
                AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.ActivityHundredBox, 0f);
            }
        }
    }

    /// <summary>
    /// Arena claim path. It uses the same progress == 1 and receiveProgress == 0 gate as
    /// BtnClickBox, but reads state from ArenaData. It shows no tip and runs no assistant step when
    /// the gate fails.
    /// </summary>
    public void BtnClickBoxByArena(CButton resource)
    {
        TaskMessageVo messageVo = ArenaData.Ins.GetBoxTaskDateByTaskID(curBoxTaskId);
        if (messageVo != null)
        {
            if (messageVo.progress == 1)
            {
                if (messageVo.receiveProgress == 0)
                {
                    ArenaData.Ins.SendReceiveDupMainTaskRewardReq(curBoxTaskId);
                }
            }
        }
    }

    /// <summary>
    /// Builds the reward tip for an arena box from InstanceMainTaskConfigVo. The background is
    /// shown before the config lookup, so when there is no config the tip appears with its previous
    /// rows and size.
    /// </summary>
    public void BtnPressDownBoxByArena(CButton resource)
    {
        sp_reward_tip_bg.SetActive(true);

        InstanceMainTaskConfigVo configVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(curBoxTaskId);
        if (configVo != null)
        {
            // The same grid is reused on every press, so old rows must be cleared before new ones
            // are added.
            grid_reward_show.ClearItem();

            for (int i = 0; i < configVo.rewardIDList.Count; i++)
            {
                // Each reward id resolves to a config of some type. Only gem and item configs
                // produce a row; ids of any other type are skipped.
                BaseConfigVo rewardVo = Singleton<IdSectionUtil>.Ins.GetConfigVo(configVo.rewardIDList[i]);
                if (rewardVo is GemConfigVo)
                {
                    GemConfigVo gemConfigVo = rewardVo as GemConfigVo;
                    if (gemConfigVo != null)
                    {
                        ComponentBoxRewardShow reward = grid_reward_show.AddItem<ComponentBoxRewardShow>();
                        // When rewardNumList is shorter than rewardIDList, the row is still added
                        // but UpdateUI is not called on it.
                        if (configVo.rewardNumList.Count > i)
                        {
                            reward.UpdateUI(gemConfigVo.gemname, gemConfigVo.gemicon, configVo.rewardNumList[i]);
                        }
                    }
                }
                else if (rewardVo is ItemConfigVo)
                {
                    ItemConfigVo itemVo = rewardVo as ItemConfigVo;
                    if (itemVo != null)
                    {
                        ComponentBoxRewardShow reward = grid_reward_show.AddItem<ComponentBoxRewardShow>();
                        if (configVo.rewardNumList.Count > i)
                        {
                            reward.UpdateUI(itemVo.name, itemVo.icon, configVo.rewardNumList[i]);
                        }
                    }
                }
            }
           
            grid_reward_show.Reposition();
            // The height is 45 per reward id, and skipped ids count too. For example, three ids
            // give a 180 by 135 background.
            sp_reward_tip_bg.Size = new Vector2(180, 45 * configVo.rewardIDList.Count);
        }
    }

    /// <summary>
    /// Vitality version of the press tip, built from ActivityRewardConfigVo. It also runs the
    /// assistant step check. When the reward list is empty, the grid and background size are left
    /// as they were.
    /// </summary>
    public void BtnPressDownBoxByVitality(CButton resource)
    {
        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.ActivityHundredBox, 0f);

        sp_reward_tip_bg.SetActive(true);

        ActivityRewardConfigVo configVo = ConfigManager.Ins.Get<ActivityRewardConfigVo>(curBoxTaskId);
        if (configVo != null && configVo.rewardIDList.Count > 0)
        {
            grid_reward_show.ClearItem();

            for (int i = 0; i < configVo.rewardIDList.Count; i++)
            {
                BaseConfigVo rewardVo = Singleton<IdSectionUtil>.Ins.GetConfigVo(configVo.rewardIDList[i]);
                if (rewardVo is GemConfigVo)
                {
                    GemConfigVo gemConfigVo = rewardVo as GemConfigVo;
                    if (gemConfigVo != null)
                    {
                        ComponentBoxRewardShow reward = grid_reward_show.AddItem<ComponentBoxRewardShow>();
                        // Reads rewardNumList with the same index i, so it needs the counts list
                        // to be at least as long as the id list.
                        reward.UpdateUI(gemConfigVo.gemname, gemConfigVo.gemicon, configVo.rewardNumList[i]);
                    }
                }
                else if (rewardVo is ItemConfigVo)
                {
                    ItemConfigVo itemVo = rewardVo as ItemConfigVo;
                    if (itemVo != null)
                    {
                        ComponentBoxRewardShow reward = grid_reward_show.AddItem<ComponentBoxRewardShow>();
                        reward.UpdateUI(itemVo.name, itemVo.icon, configVo.rewardNumList[i]);
                    }
                }
            }
            
            grid_reward_show.Reposition();
            sp_reward_tip_bg.Size = new Vector2(180, 45 * configVo.rewardIDList.Count);
        }
    }

    /// <summary>
    /// Only hides the shared tip background, so it pairs with either press handler.
    /// </summary>
    public void BtnPressUpBoxByArena(CButton resource)
    {
        sp_reward_tip_bg.SetActive(false);
    }

    /// <summary>
    /// Shows a vitality milestone box. When the entry or its task state is null, it returns with no
    /// changes and the previous look stays. The label shows the required vitality from
    /// actRewardConfigVo.require.
    /// </summary>
    public void RefreshItem(VitalityNumVo vitalityNumVo)
    {
        if (vitalityNumVo == null || vitalityNumVo.messageVo == null)
        {
            return;
        }

        curBoxTaskId = vitalityNumVo.messageVo.taskId;

        lbl_box_num.SetActive(true);

        lbl_box_num.Text = vitalityNumVo.actRewardConfigVo.require.ToString();

        // Progress 0 means the milestone is not reached. The icon is white, with no claimed mark,
        // no arrival effect and no rotation.
        if (vitalityNumVo.messageVo.progress == 0)
        {
            sp_box_icon.SetSpriteColor(Color.white);
            // The sprite name is a fixed prefix plus the reward config id. Id 3 gives
            // "icon_hy_0001_03", and id 12 gives "icon_hy_0001_012".
            sp_box_icon.SetSpriteName("icon_hy_0001_0" + vitalityNumVo.actRewardConfigVo.id);
            sp_getReward_icon.SetActive(false);
            go_box_arrivate.SetActive(false);
            RefreshGetArrivateTween(false);
        }
        else
        {
            // A reached box with receiveProgress 0 is claimable and turns on the effect and
            // rotation. Any other receiveProgress is drawn as claimed.
            if (vitalityNumVo.messageVo.receiveProgress == 0)
            {
                sp_box_icon.SetSpriteColor(Color.white);
                sp_box_icon.SetSpriteName("icon_hy_0001_0" + vitalityNumVo.actRewardConfigVo.id);
                sp_getReward_icon.SetActive(false);
                go_box_arrivate.SetActive(true);
                RefreshGetArrivateTween(true);
            }
            else
            {
                sp_box_icon.SetSpriteColor(Color.gray);
                sp_box_icon.SetSpriteName("icon_hy_0001_0" + vitalityNumVo.actRewardConfigVo.id);
                sp_getReward_icon.SetActive(true);
                go_box_arrivate.SetActive(false);               
                RefreshGetArrivateTween(false);
            }
        }
    }

    /// <summary>
    /// Arena box look. The count label is hidden and the icon sprite is fixed. messageVo must not
    /// be null, because taskId is read from it straight away.
    /// </summary>
    public void RefreshItem(TaskMessageVo messageVo)
    {
        curBoxTaskId = messageVo.taskId;

        lbl_box_num.SetActive(false);

        sp_box_icon.SetSpriteName("icon_hy_0001_06");

        if (messageVo.progress == 0)
        {
            sp_box_icon.SetSpriteColor(Color.white);
            sp_getReward_icon.SetActive(false);
            go_box_arrivate.SetActive(false);
            RefreshGetArrivateTween(false);
        }
        else
        {
            sp_box_icon.SetSpriteColor(Color.white);
            // Same three-state rule as the vitality overload, by progress and then
            // receiveProgress.
            if (messageVo.receiveProgress == 0)
            {
                sp_box_icon.SetSpriteColor(Color.white);
                sp_getReward_icon.SetActive(false);
                go_box_arrivate.SetActive(true);
                RefreshGetArrivateTween(true);
            }
            else
            {
                sp_box_icon.SetSpriteColor(Color.gray);
                sp_getReward_icon.SetActive(true);
                go_box_arrivate.SetActive(false);
                RefreshGetArrivateTween(false);
            }
        }
    }

    /// <summary>
    /// Toggles the TweenRotation on the icon's transform, so the icon object must carry that
    /// component.
    /// </summary>
    public void RefreshGetArrivateTween(bool isEnable)
    {
        sp_box_icon.tf.GetComponent<TweenRotation>().enabled = isEnable;

    }
}
