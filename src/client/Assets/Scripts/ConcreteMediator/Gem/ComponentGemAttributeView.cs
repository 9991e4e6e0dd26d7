/*
 * Fills a gem attribute panel from the gem's config row: the name, attack, defence, HP and bravery
 * values, an optional flag-level sprite, and a two-part contest bonus line. GetCom binds the
 * labels. Init must run before ShowGemInfo, because Init also writes the fixed caption texts. With
 * isAfter set, the four stat numbers are wrapped in a colour string; otherwise they are plain.
 */
using UnityEngine;
using Config;

public class ComponentGemAttributeView : BaseComponentView
{
    public CLabel lbl_gem_name;//宝石名字

    public CLabel lbl_gem_atk;//攻击
    public CLabel lbl_gem_def;//防御
    public CLabel lbl_gem_hp;//血量
    public CLabel lbl_gem_brave;//勇武

    public CLabel lbl_gem_contest;//竞技增益百分比

    public CSprite sp_gem_flag;//对应框架标记
    
    //属性增加
    public CLabel label_attribute_add;
    public CLabel label_atk;
    public CLabel label_def;
    public CLabel label_hp;
    public CLabel label_brave;

    protected override void GetCom()
    {
        lbl_gem_name = panel.GetCom("(Label)lbl_gem_name") as CLabel;
        lbl_gem_atk = panel.GetCom("(Label)lbl_gem_atk") as CLabel;
        lbl_gem_def = panel.GetCom("(Label)lbl_gem_def") as CLabel;
        lbl_gem_hp = panel.GetCom("(Label)lbl_gem_hp") as CLabel;
        lbl_gem_brave = panel.GetCom("(Label)lbl_gem_brave") as CLabel;
        lbl_gem_contest = panel.GetCom("(Label)lbl_gem_contest") as CLabel;

        sp_gem_flag = panel.GetCom("(Sprite)sp_gem_flag") as CSprite;

        label_attribute_add = panel.GetCom("(Label)label_attribute_add") as CLabel;
        label_atk = panel.GetCom("(Label)label_atk") as CLabel;
        label_def = panel.GetCom("(Label)label_def") as CLabel;
        label_hp = panel.GetCom("(Label)label_hp") as CLabel;
        label_brave = panel.GetCom("(Label)label_brave") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // The captions are written once here and are not touched by ShowGemInfo.
        InitDefaultLabel();
    }

    /// <summary>
    /// 初始化默认显示的文字
    /// </summary>
    private void InitDefaultLabel()
    {
        label_attribute_add.Text = Language.GetTextByLanguageId(1530);//属性增加
        
        label_atk.Text = Language.GetTextByLanguageId(671);
        label_def.Text = Language.GetTextByLanguageId(672);
        label_hp.Text = Language.GetTextByLanguageId(673);
        
        label_brave.Text = Language.GetTextByLanguageId(1531);
    }
    
    public void ShowGemInfo(int gemId,bool isAfter = false)
    {
        // The panel is hidden while it is filled and shown again only if the config row exists, so
        // an unknown id leaves it hidden.
        SetActive(false);
        GemConfigVo gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(gemId);
        if (gemConfigVo != null)
        {
            lbl_gem_name.Text = gemConfigVo.gemname;//设置宝石名字

            lbl_gem_atk.Text = ColorChange(gemConfigVo.atk, isAfter);//设置增加的攻击
            lbl_gem_def.Text = ColorChange(gemConfigVo.def, isAfter);//设置增加的防御
            lbl_gem_hp.Text = ColorChange(gemConfigVo.hp, isAfter);//设置增加的生命

            lbl_gem_brave.Text = ColorChange(gemConfigVo.brave, isAfter);//设置增加的勇武

            // Flag levels 2, 3 and 4 each pick their own sprite. Any other level hides the marker.
            if (gemConfigVo.flaglevel == 2)
            {
                sp_gem_flag.SetActive(true);
                sp_gem_flag.SetSpriteName("word_bs_0003_03");
            }
            else if (gemConfigVo.flaglevel == 3)
            {
                sp_gem_flag.SetActive(true);
                sp_gem_flag.SetSpriteName("word_bs_0003_02");
            }
            else if (gemConfigVo.flaglevel == 4)
            {
                sp_gem_flag.SetActive(true);
                sp_gem_flag.SetSpriteName("word_bs_0003_01");
            }
            else
            {
                sp_gem_flag.SetActive(false);
            }

            // The contest line needs exactly two parsed values, each shown as a percentage between
            // texts 466 and 467. For example, 0.5 and 0.25 become 50% and 25%. Any other count
            // clears the line.
            if (gemConfigVo.contestUpList.Count == 2)
            {
                
                lbl_gem_contest.Text = Const.GetColorString(Language.GetTextByLanguageId(466) + Const.GetColorString((gemConfigVo.contestUpList[0] * 100) + "%","fdc500") + Language.GetTextByLanguageId(467) + Const.GetColorString((gemConfigVo.contestUpList[1] * 100) + "%","fdc500"), "bebeb7");    
            }
            else
            {
                lbl_gem_contest.Text = string.Empty;//竞技增益显示
            }
            SetActive(true);
        }
    }

    /// <summary>
    /// 字体颜色修改
    /// </summary>
    /// <param name="value"></param>
    /// <param name="isAfter"></param>
    /// <returns></returns>
    private string ColorChange(int value, bool isAfter)
    {
        // Only the isAfter case adds colour. Otherwise the plain number is returned.
        if (isAfter)
        {
            return Const.GetColorString(value.ToString(), "2af00f");
        }
        else
        {
            return value.ToString();
        }
    }
}
