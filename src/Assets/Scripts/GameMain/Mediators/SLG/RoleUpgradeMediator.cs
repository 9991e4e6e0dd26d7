/*
 * Shows a level-up panel comparing the role's pro level with its current level. It displays each
 * level's atk and def from PlayersLevelConfigVo and lists the rewards of every level in between.
 * Init fetches widgets, makes a mask click close the panel, starts two UI effects on the title and
 * fills fixed texts from language ids. Every Open calls UpdateRoleLevel, so the panel reflects
 * RoleData at the moment it opens.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;

public class RoleUpgradeMediator : BaseMediator
{
    private CLabel lbl_pro_level;
    private CLabel lbl_cur_level;
    private CLabel lbl_pro_attack;
    private CLabel lbl_cur_attack;
    private CLabel lbl_pro_define;
    private CLabel lbl_cur_define;
    private CScrollPanel spl_items;
    private CSprite sp_juan_bg;
    private CGameObject go_title;
    private CSprite sp_bg;
    private CLabel lbl_reward_title;
    private CLabel lbl_role_tip;
    private CLabel lbl_cur_tip;
    private CLabel lbl_pro_tip;
    private CLabel lbl_attack_tip;
    private CLabel lbl_define_tip;

    public RoleUpgradeMediator() : base()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/role_upgrade/panel_role_upgrade");
    }

    protected override void GetCom()
    {
        lbl_pro_level = panel.GetCom("(Label)lbl_pro_level") as CLabel;
        lbl_cur_level = panel.GetCom("(Label)lbl_cur_level") as CLabel;
        lbl_pro_attack = panel.GetCom("(Label)lbl_pro_attack") as CLabel;
        lbl_cur_attack = panel.GetCom("(Label)lbl_cur_attack") as CLabel;
        lbl_pro_define = panel.GetCom("(Label)lbl_pro_define") as CLabel;
        lbl_cur_define = panel.GetCom("(Label)lbl_cur_define") as CLabel;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        sp_juan_bg = panel.GetCom("(Sprite)sp_juan_bg") as CSprite;
        go_title = panel.GetCom("(GameObject)go_title");
        sp_bg = panel.GetCom("(Sprite)sp_bg") as CSprite;
        lbl_reward_title = panel.GetCom("(Label)lbl_reward_title") as CLabel;
        lbl_role_tip = panel.GetCom("(Label)lbl_role_tip") as CLabel;
        lbl_cur_tip = panel.GetCom("(Label)lbl_cur_tip") as CLabel;
        lbl_pro_tip = panel.GetCom("(Label)lbl_pro_tip") as CLabel;
        lbl_attack_tip = panel.GetCom("(Label)lbl_attack_tip") as CLabel;
        lbl_define_tip = panel.GetCom("(Label)lbl_define_tip") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        this.SetFix(112);
        maskView.btn_mask.SetClickDelegate(Close);
        // Both effects attach to go_title's transform. The first is given sp_bg's widget and the
        // second sp_juan_bg's, and they differ in the final flag.
        Singleton<EffectManager>.Ins.PlayUiEffect("zhugongshenji", go_title.tf, sp_bg.GetWidget(), 0, false);
        Singleton<EffectManager>.Ins.PlayUiEffect("zhugongshengji_saoguang", go_title.tf, sp_juan_bg.GetWidget(), 0, true);

        lbl_reward_title.Text = Language.GetTextByLanguageId(1026);
        lbl_role_tip.Text = Language.GetTextByLanguageId(1027);
        // The current and pro tip labels share language text 97.
        lbl_cur_tip.Text = lbl_pro_tip.Text = Language.GetTextByLanguageId(97);
        lbl_attack_tip.Text = Language.GetTextByLanguageId(1028);
        lbl_define_tip.Text = Language.GetTextByLanguageId(1029);
    }

    /// <summary>
    /// Fixed sizes: 30 for the reward title, 24 for the tip labels and 18 for the level, atk and
    /// def numbers.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_reward_title.FontSize = 30;
        lbl_role_tip.FontSize = 24;
        lbl_cur_level.FontSize = 18;
        lbl_cur_tip.FontSize = 24;
        lbl_pro_level.FontSize = 18;
        lbl_pro_tip.FontSize = 24;

        lbl_attack_tip.FontSize = 24;
        lbl_pro_attack.FontSize = 18;
        lbl_cur_attack.FontSize = 18;

        lbl_define_tip.FontSize = 24;
        lbl_pro_define.FontSize = 18;
        lbl_cur_define.FontSize = 18;
    }

    public override void Open()
    {
        base.Open();
        // The refresh runs after base.Open on every opening, not only the first.
        UpdateRoleLevel();
    }

    private void UpdateRoleLevel()
    {
        int proLevel = RoleData.Ins.GetProRoleLevel();
        int curLevel = RoleData.Ins.GetCurRoleLevel();
        lbl_pro_level.Text = proLevel.ToString();
        lbl_cur_level.Text = curLevel.ToString();
        // Config is keyed by level. A missing entry leaves that side's atk and def labels with
        // whatever text they had before.
        PlayersLevelConfigVo proPlayersLevelConfigVo = ConfigManager.Ins.Get<PlayersLevelConfigVo>(proLevel);
        PlayersLevelConfigVo curPlayersLevelConfigVo = ConfigManager.Ins.Get<PlayersLevelConfigVo>(curLevel);
        if (proPlayersLevelConfigVo != null)
        {
            this.lbl_pro_attack.Text = proPlayersLevelConfigVo.atk.ToString();
            this.lbl_pro_define.Text = proPlayersLevelConfigVo.def.ToString();
        }
        if (curPlayersLevelConfigVo != null)
        {
            this.lbl_cur_attack.Text = curPlayersLevelConfigVo.atk.ToString();
            this.lbl_cur_define.Text = curPlayersLevelConfigVo.def.ToString();
        }

        // The scroll list is cleared first so that rewards from an earlier opening never pile up.
        spl_items.ClearItem();
        List<int> rewardIdList = new List<int>();
        List<int> numList = new List<int>();
        // Collects rewards for levels after pro up to and including current, so pro 3 and current
        // 5 read levels 4 and 5. If current is not above pro, nothing is collected.
        for (int i = proLevel + 1; i <= curLevel; i++)
        {
            PlayersLevelConfigVo configVo = ConfigManager.Ins.Get<PlayersLevelConfigVo>(i);
            for (int j = 0; j < configVo.rewardIdList.Count; j++)
            {
                // Zero ids and zero counts are dropped from their own lists separately, so the two
                // lists stay aligned only when zeros sit at matching positions.
                if (configVo.rewardIdList[j] != 0)
                {
                    rewardIdList.Add(configVo.rewardIdList[j]);
                }
            }
            for (int j = 0; j < configVo.numList.Count; j++)
            {
                if (configVo.numList[j] != 0)
                {
                    numList.Add(configVo.numList[j]);
                }
            }
        }
        // Items are added only when both lists have the same length, pairing id and count by
        // index. On a mismatch the list stays empty after the clear.
        if (rewardIdList.Count == numList.Count)
        {
            for (int i = 0; i < rewardIdList.Count; i++)
            {
                PlayersLevelConfigVo vo = ConfigManager.Ins.Get<PlayersLevelConfigVo>(rewardIdList[i]);
                ComponentItemView conItem = spl_items.AddItem<ComponentItemView>();
                // Each reward shows its id with the count from the same index and 0.8 as the last
                // argument; Reposition then lays out the added items.
                conItem.ShowItem(rewardIdList[i], numList[i], 0.8f);
            }
            spl_items.Reposition(true);
        }
    }
}
