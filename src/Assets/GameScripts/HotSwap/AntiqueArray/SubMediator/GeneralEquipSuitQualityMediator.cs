/*
 * Shows the bonuses of the general's current quality suit next to those of the following suit
 * level. Init resolves the labels and fills the fixed captions once. Show then writes the current
 * suit's level, attack, defence and HP, or zeros when null is passed, and asks GetNextSuitQuality
 * for the next entry. When one exists, its values and description fill the right-hand block;
 * otherwise that block is hidden and the explanation label gets a fixed language text.
 */
using UnityEngine;

/// <summary>
/// 武将装备品质套装: 当前套装与下一级套装的属性
/// </summary>
public class GeneralEquipSuitQualityMediator : BaseMediator
{
    private CButton btn_close;
    private CLabel lbl_current_suit_quality;
    private CLabel lbl_current_suit_atk;
    private CLabel lbl_current_suit_def;
    private CLabel lbl_current_suit_hp;
    private CGameObject go_next_suit;
    private CLabel lbl_next_suit_quality;
    private CLabel lbl_next_suit_atk;
    private CLabel lbl_next_suit_def;
    private CLabel lbl_next_suit_hp;
    private CLabel lbl_explain;
    /// <summary>
    /// Fields named lbl_d_ hold captions that InitDefault fills from the language table; the others
    /// receive numbers on each Show.
    /// </summary>
    private CLabel lbl_d_title;
    private CLabel lbl_d_curlevel;
    private CLabel lbl_d_arradd;
    private CLabel lbl_d_atk;
    private CLabel lbl_d_def;
    private CLabel lbl_d_hp;
    private CLabel lbl_d_nextlevel;
    private CLabel lbl_d_nextadd;
    private CLabel lbl_d_nextatk;
    private CLabel lbl_d_nextdef;
    private CLabel lbl_d_nexthp;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_general_equip_suit_quality");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_current_suit_quality = panel.GetCom("(Label)lbl_current_suit_quality") as CLabel;
        lbl_current_suit_atk = panel.GetCom("(Label)lbl_current_suit_atk") as CLabel;
        lbl_current_suit_def = panel.GetCom("(Label)lbl_current_suit_def") as CLabel;
        lbl_current_suit_hp = panel.GetCom("(Label)lbl_current_suit_hp") as CLabel;
        go_next_suit = panel.GetCom("(GameObject)go_next_suit");
        lbl_next_suit_quality = panel.GetCom("(Label)lbl_next_suit_quality") as CLabel;
        lbl_next_suit_atk = panel.GetCom("(Label)lbl_next_suit_atk") as CLabel;
        lbl_next_suit_def = panel.GetCom("(Label)lbl_next_suit_def") as CLabel;
        lbl_next_suit_hp = panel.GetCom("(Label)lbl_next_suit_hp") as CLabel;
        lbl_explain = panel.GetCom("(Label)lbl_explain") as CLabel;
        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
        lbl_d_curlevel = panel.GetCom("(Label)lbl_d_curlevel") as CLabel;
        lbl_d_arradd = panel.GetCom("(Label)lbl_d_arradd") as CLabel;
        lbl_d_atk = panel.GetCom("(Label)lbl_d_atk") as CLabel;
        lbl_d_def = panel.GetCom("(Label)lbl_d_def") as CLabel;
        lbl_d_hp = panel.GetCom("(Label)lbl_d_hp") as CLabel;
        lbl_d_nextlevel = panel.GetCom("(Label)lbl_d_nextlevel") as CLabel;
        lbl_d_nextadd = panel.GetCom("(Label)lbl_d_nextadd") as CLabel;
        lbl_d_nextatk = panel.GetCom("(Label)lbl_d_nextatk") as CLabel;
        lbl_d_nextdef = panel.GetCom("(Label)lbl_d_nextdef") as CLabel;
        lbl_d_nexthp = panel.GetCom("(Label)lbl_d_nexthp") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(134);
        // Captions are set here, once per panel load, because they do not depend on the suit
        // passed to Show.
        InitDefault();
        btn_close.SetClickDelegate(Close);
    }

    /// <summary>
    /// 默认内容
    /// </summary>
    private void InitDefault()
    {
        lbl_d_title.Text = Language.GetTextByLanguageId(735);
        lbl_d_curlevel.Text = Language.GetTextByLanguageId(733);
        lbl_d_arradd.Text = Language.GetTextByLanguageId(1530);
        lbl_d_atk.Text = Language.GetTextByLanguageId(671);
        lbl_d_def.Text = Language.GetTextByLanguageId(672);
        lbl_d_hp.Text = Language.GetTextByLanguageId(673);
        lbl_d_nextlevel.Text = Language.GetTextByLanguageId(734);
        lbl_d_nextadd.Text = Language.GetTextByLanguageId(1530);
        lbl_d_nextatk.Text = Language.GetTextByLanguageId(671);
        lbl_d_nextdef.Text = Language.GetTextByLanguageId(672);
        lbl_d_nexthp.Text = Language.GetTextByLanguageId(673);
    }

    /// <summary>
    /// 打开: 当前的品质套装 (null = 还没有)
    /// </summary>
    public void Show(EquipSuitConfigVo curEquipSuitQuality)
    {
        Open();

        // Null means no suit yet, so every current value reads 0, and GetNextSuitQuality then
        // returns the lowest-id suit with method 1.
        if (curEquipSuitQuality == null)
        {
            lbl_current_suit_quality.Text = "0";
            lbl_current_suit_atk.Text = "0";
            lbl_current_suit_def.Text = "0";
            lbl_current_suit_hp.Text = "0";
        }
        else
        {
            lbl_current_suit_quality.Text = curEquipSuitQuality.level.ToString();
            lbl_current_suit_atk.Text = curEquipSuitQuality.atk.ToString();
            lbl_current_suit_def.Text = curEquipSuitQuality.def.ToString();
            lbl_current_suit_hp.Text = curEquipSuitQuality.hp.ToString();
        }

        // Only the id of the current suit is used for the lookup, and a null suit is handled there
        // as well.
        EquipSuitConfigVo nextEquipSuitQuality = GetNextSuitQuality(curEquipSuitQuality);
        // No next entry means nothing with method 1 has a higher id; the next block is hidden and
        // lbl_explain gets a fixed text instead of a suit description.
        if (nextEquipSuitQuality != null)
        {
            go_next_suit.SetActive(true);
            lbl_next_suit_quality.Text = nextEquipSuitQuality.level.ToString();
            lbl_next_suit_atk.Text = nextEquipSuitQuality.atk.ToString();
            lbl_next_suit_def.Text = nextEquipSuitQuality.def.ToString();
            lbl_next_suit_hp.Text = nextEquipSuitQuality.hp.ToString();
            lbl_explain.Text = nextEquipSuitQuality.desc;
        }
        else
        {
            go_next_suit.SetActive(false);
            lbl_explain.Text = Language.GetTextByLanguageId(785);
        }
    }

    /// <summary>
    /// 下一级品质套装 (method == 1): 当前之后 id 最小的一个
    /// </summary>
    private EquipSuitConfigVo GetNextSuitQuality(EquipSuitConfigVo cur)
    {
        EquipSuitConfigVo next = null;
        // A single scan keeps the smallest id above cur.id among entries with method 1, so the
        // result does not depend on list order. Example: method-1 ids 3, 5 and 7 with cur id 3
        // give 5; with cur id 7 nothing qualifies and null is returned. The method of cur itself
        // is not checked.
        foreach (EquipSuitConfigVo configVo in ConfigManager.Ins.GetList<EquipSuitConfigVo>())
        {
            if (configVo.method == 1 && (cur == null || configVo.id > cur.id) && (next == null || configVo.id < next.id))
            {
                next = configVo;
            }
        }
        return next;
    }
}
