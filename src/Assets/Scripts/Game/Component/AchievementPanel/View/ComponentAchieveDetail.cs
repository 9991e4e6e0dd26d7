/*
 * Renders one row of an achievement's detail list in one of two layouts, chosen by the config's
 * type. Type 99 shows up to six labels. Each label names an achievement id listed in the config's
 * require string and is tinted when that id appears in the extra string. Every other type shows
 * the name, progress against m_require, a state text and the reward items. Init fills the labels
 * array from the six bound labels after base.Init, and the type 99 branch of RefreshView depends
 * on that array.
 */
using UnityEngine;

public class ComponentAchieveDetail : BaseComponentView
{    
    public CLabel lbl_name;
    public CLabel lbl_progress;
    public CScrollPanel spl_rewards;
    public CLabel lbl_state;

    //稳字当先
    public CGameObject go_normal;
    public CGameObject go_wwdz;
    public CLabel lbl_1, lbl_2, lbl_3, lbl_4, lbl_5, lbl_6;
    /// <summary>
    /// The fixed size of six caps how many type 99 entries can be shown.
    /// </summary>
    CLabel[] labels = new CLabel[6];

    protected override void GetCom()
    {
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
        spl_rewards = panel.GetCom("(ScrollPanel)spl_rewards") as CScrollPanel;
        lbl_state = panel.GetCom("(Label)lbl_state") as CLabel;

        go_normal = panel.GetCom("(GameObject)go_normal");
        go_wwdz = panel.GetCom("(GameObject)go_wwdz");
        lbl_1 = panel.GetCom("(Label)lbl_1") as CLabel;
        lbl_2 = panel.GetCom("(Label)lbl_2") as CLabel;
        lbl_3 = panel.GetCom("(Label)lbl_3") as CLabel;
        lbl_4 = panel.GetCom("(Label)lbl_4") as CLabel;
        lbl_5 = panel.GetCom("(Label)lbl_5") as CLabel;
        lbl_6 = panel.GetCom("(Label)lbl_6") as CLabel;
    }
    public override void Init(CPanel panel)
    {
        base.Init(panel);

        labels[0] = lbl_1;
        labels[1] = lbl_2;
        labels[2] = lbl_3;
        labels[3] = lbl_4;
        labels[4] = lbl_5;
        labels[5] = lbl_6;
    }

    /// <summary>
    /// 刷新成就界面
    /// </summary>
    public void RefreshView(AchieveConfigVo configVo, float cur_progress, string extraStr)
    {
        bool isWWDZ = configVo.type == 99;
        go_normal.SetActive(!isWWDZ);
        go_wwdz.SetActive(isWWDZ);
        if (configVo.type == 99)
        {//稳字当先的特殊界面
            go_normal.SetActive(false);
            go_wwdz.SetActive(true);
            // Only the part before the first ';' is used, split on '|': a require of
            // "101|102|103;x" yields the ids 101, 102 and 103.
            string[] strItems = configVo.require.Split(';')[0].Split('|');
            for (int i = 0; i < strItems.Length; i++)
            {
                // When there are more ids than labels, the extra ids are ignored.
                if (labels.Length > i)
                {
                    int id = int.Parse(strItems[i]);
                    labels[i].SetActive(true);
                    labels[i].Text = ConfigManager.Ins.Get<AchieveConfigVo>(id).name;

                    bool isFinish = false;
                    if (!string.IsNullOrEmpty(extraStr))
                    {
                        // extraStr is read as a ';'-separated list of finished ids that must match
                        // exactly. For example, "101;103" marks 101 and 103 green and leaves 102
                        // white.
                        string[] finishItems = extraStr.Split(';');
                        for (int j = 0; j < finishItems.Length; j++)
                        {
                            if (int.Parse(finishItems[j]) == id)
                            {
                                isFinish = true;
                                break;
                            }
                        }
                    }
                    if (isFinish)
                    {
                        labels[i].Color = Const.greenTextColor;
                    }
                    else
                    {
                        labels[i].Color = Color.white;
                    }
                }
            }
            // Hides the labels left over when fewer than six ids are listed, so names from an
            // earlier refresh of a reused row do not stay visible.
            for (int i = strItems.Length; i < labels.Length; i++)
            {
                labels[i].SetActive(false);
            }
        }
        else
        { 
            lbl_name.Text = configVo.name;

            // The raw progress is adjusted by GetSpecialTaskProgress for this type and id. The
            // same adjusted value is both displayed and compared against m_require.
            float tmp_Cur_Progress = AchieveData.Ins.GetSpecialTaskProgress(configVo.type, configVo.id, cur_progress);

            lbl_progress.Text = string.Format("{0}/{1}", AchieveData.Ins.GetNumStr(tmp_Cur_Progress), AchieveData.Ins.GetNumStr(configVo.m_require));
            if (tmp_Cur_Progress >= configVo.m_require)
            {
                lbl_state.Text = Language.GetTextByLanguageId(524);
                SetLabelColor(Const.greenTextColor);
            }
            else
            {
                lbl_state.Text = Language.GetTextByLanguageId(18);
                SetLabelColor(Color.white);
            }

            // Old reward items are cleared before adding, because the row is refreshed in place.
            spl_rewards.ClearItem();
            for (int i = 0; i < configVo.rewardsList.Length; i++)
            {
                spl_rewards.AddItem<ComponentItemView>().ShowItem(configVo.rewardsList[i].id, configVo.rewardsList[i].num, 0.7f);
            }
            spl_rewards.Reposition();
        }
    }

    /// <summary>
    /// Applies one color to all three normal-layout labels, so the whole row shows finished or
    /// unfinished together.
    /// </summary>
    void SetLabelColor(Color color)
    {
        lbl_name.Color = color;
        lbl_progress.Color = color;
        lbl_state.Color = color;
    }
}
