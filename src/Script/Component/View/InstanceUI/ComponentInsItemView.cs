/*
 * Drives one instance entry view. RefreshItem looks up the InstanceConfigVo for an id and
 * remembers the id. It draws the entry as unlocked or locked by comparing the role's level with
 * openlevel, and adds a difficulty word, a reward icon and a reward amount computed per instance
 * type. BtnClick reads the remembered id and records it in InstanceData. When the entry is
 * unlocked, it either opens the battle array window or sends an enter-scene request.
 */
using System;
using UnityEngine;

public class ComponentInsItemView : BaseComponentView
{
    public CButton btn_Bg;
    public CSprite sp_type_bg;
    public CSprite sp_type;
    public CSprite sp_type_icon;
    public CSprite sp_lock_icon;
    public CLabel lbl_lock_level;

    public CGameObject go_reward_bg;
    public CSprite sp_propReward_Icon;
    public CLabel lbl_reward_num;

    /// <summary>
    /// Set by RefreshItem only when the config exists, and read back by BtnClick.
    /// </summary>
    private int curInsId;
    public CLabel lbl_game_num;

    public ComponentInsItemView()
    {
    }

    protected override void GetCom()
    {
        btn_Bg = panel.GetCom("(Button)btn_Bg") as CButton;
        sp_type_bg = panel.GetCom("(Sprite)sp_type_bg") as CSprite;
        sp_type = panel.GetCom("(Sprite)sp_type") as CSprite;
        sp_type_icon = panel.GetCom("(Sprite)sp_type_icon") as CSprite;
        sp_lock_icon = panel.GetCom("(Sprite)sp_lock_icon") as CSprite;
        lbl_lock_level = panel.GetCom("(Label)lbl_lock_level") as CLabel;

        go_reward_bg = panel.GetCom("(GameObject)go_reward_bg");
        sp_propReward_Icon = panel.GetCom("(Sprite)sp_propReward_Icon") as CSprite;
        lbl_reward_num = panel.GetCom("(Label)lbl_reward_num") as CLabel;

        lbl_game_num = panel.GetCom("(Label)lbl_game_num") as CLabel;
    }

    /// <summary>
    /// Overrides the three label font sizes for Korean text.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_lock_level.FontSize = 22;
        lbl_game_num.FontSize = 24;
        lbl_reward_num.FontSize = 18;
    }

    public void BtnClick(CButton source)
    {
        InstanceConfigVo curConfigVo = ConfigManager.Ins.Get<InstanceConfigVo>(curInsId);
        if (curConfigVo != null)
        {
            // The id is recorded even when the level check below fails.
            InstanceData.Ins.curInsId = curInsId;
            if (RoleData.Ins.GetCurRole().level >= curConfigVo.openlevel)
            {
                // Only the chihang type goes through the battle array window first. Every other
                // type sends the enter-scene request right away, with 1 as the second argument.
                if (InstanceData.Ins.selectInsType == (int)InstanceType.chihang)
                {
                    //执行部队进入战斗
                    MediatorManager.Ins.GetBaseMediator<InstanceDetailMediator>().Close(null);
                    MediatorManager.Ins.GetBaseMediator<InstanceBattleArrayMediator>().Open();
                }
                else
                {
                    //发送进入副本消息
                    BattleData.Ins.SendPlayerEnterScene(curInsId, 1);
                }
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(77));
            }
        }
    }

    public void RefreshItem(int id)
    {
        InstanceConfigVo curConfigVo = ConfigManager.Ins.Get<InstanceConfigVo>(id);
        if (curConfigVo != null)
        {
            curInsId = id;
            sp_type_bg.SetSpriteName(curConfigVo.pic);

            if (RoleData.Ins.GetCurRole().level >= curConfigVo.openlevel)
            {
                sp_lock_icon.SetActive(false);
                sp_type.SetActive(true);
                go_reward_bg.SetActive(true);
                sp_type_icon.SetActive(false);
                sp_type_bg.SetSpriteColor(Color.white);

                //显示关数
                if (curConfigVo.stage == 1)
                {
                    // Stage 1 shows no count. Otherwise, for example, stage 3 shows "3" followed
                    // by language text 111.
                    lbl_game_num.SetActive(false);
                }
                else
                {
                    lbl_game_num.SetActive(true);
                    lbl_game_num.Text = curConfigVo.stage + Language.GetTextByLanguageId(111);
                }
            }
            else
            {
                // The locked look uses a grayed background and a lock icon with the required
                // level, and shows no difficulty word, reward or stage count.
                sp_lock_icon.SetActive(true);
                sp_type.SetActive(false);
                go_reward_bg.SetActive(false);
                sp_type_icon.SetActive(false);
                sp_type_bg.SetSpriteColor(Color.gray);
                lbl_lock_level.Text = curConfigVo.openlevel + Language.GetTextByLanguageId(112);

                lbl_game_num.SetActive(false);
            }

            // Difficulties 1 to 3 each have their own word sprite, and any other value, including
            // 0, falls to the last one.
            if (curConfigVo.difficulty == 1)
            {
                sp_type.SetSpriteName("word_zz_0002_01");
            }
            else if (curConfigVo.difficulty == 2)
            {
                sp_type.SetSpriteName("word_zz_0003_01");
            }
            else if (curConfigVo.difficulty == 3)
            {
                sp_type.SetSpriteName("word_zz_0004_01");
            }
            else
            {
                sp_type.SetSpriteName("word_zz_0005_01");
            }

            //奖励物品显示，分辨物品类型
            if (curConfigVo.reward / 1000000 == 1)
            {
                // Integer division of the reward id by 1000000 picks the table: 1000006 / 1000000
                // = 1 selects ItemConfigVo, and a result of 4 selects GemConfigVo. Any other
                // result only logs and leaves the previous icon in place.
                ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(curConfigVo.reward);
                sp_propReward_Icon.SetSpriteName(itemConfigVo.icon);
                //金币的icon与其他有点不一样
                if (curConfigVo.reward != 1000006)
                {
                    // Only id 1000006 uses the larger 66x66 size, which matches gem rewards; other
                    // items are drawn at 55x55.
                    sp_propReward_Icon.Size = new Vector2(55f, 55f);
                }
                else
                {
                    sp_propReward_Icon.Size = new Vector2(66f, 66f);
                }
            }
            else if (curConfigVo.reward / 1000000 == 4)
            {
                sp_propReward_Icon.Size = new Vector2(66f, 66f);
                GemConfigVo gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(curConfigVo.reward);
                sp_propReward_Icon.SetSpriteName(gemConfigVo.gemicon);
            }
            else
            {
                LogUtil.Log_soltenor("没有奖励物品类型：" + curConfigVo.reward / 1000000);
            }

            RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
            if (roleMessageVo != null)
            {
                // The amount is (level + offset) * number / reward_detail, with an offset of 10
                // here. Level 20, number 3 and reward_detail 2 give 30 * 3 / 2 = 45, computed in
                // double and floored.
                if (InstanceData.Ins.selectInsType == (int)InstanceType.jingyan)
                {
                    //（主角等级+N）*经验包数量/奖励系数
                    lbl_reward_num.Text = Language
                        .GetBigValueString((int) Math.Floor((double) (roleMessageVo.level + 10) *
                                                            (double) curConfigVo.number / curConfigVo.reward_detail));
                }
                else if (InstanceData.Ins.selectInsType == (int)InstanceType.lvbu)
                {
                    // Unlike the other types, this one uses int arithmetic, so the division
                    // truncates. Level 20, number 3 and reward_detail 2 give 25 * 3 / 2 = 37.
                    lbl_reward_num.Text = Language.GetBigValueString((roleMessageVo.level + 5) *
                                                                     curConfigVo.number / curConfigVo.reward_detail);
                }
                else if (InstanceData.Ins.selectInsType == (int)InstanceType.bushu)
                {
                    // Uses the same formula and offset of 10 as the jingyan branch.
                    lbl_reward_num.Text = Language
                        .GetBigValueString((int) Math.Floor((double) (roleMessageVo.level + 10) *
                                                            (double) curConfigVo.number / curConfigVo.reward_detail));
                }
                else if (InstanceData.Ins.selectInsType == (int)InstanceType.chihang)
                {
                    // Uses an offset of 20: level 20, number 3 and reward_detail 2 give 40 * 3 / 2
                    // = 60.
                    lbl_reward_num.Text = Language
                        .GetBigValueString((int) Math.Floor((double) (roleMessageVo.level + 20) *
                                                            (double) curConfigVo.number / curConfigVo.reward_detail));
                }
                else
                {
                    // An unknown instance type leaves the previous amount text unchanged.
                    LogUtil.Log_soltenor("没有此副本类型");
                }
            }
        }
    }
}
