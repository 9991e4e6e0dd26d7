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
    }

    protected override void Init()
    {
        GetCom();
        SetFix(134);
        btn_close.SetClickDelegate(Close);
    }

    /// <summary>
    /// 打开: 当前的品质套装 (null = 还没有)
    /// </summary>
    public void Show(EquipSuitConfigVo curEquipSuitQuality)
    {
        Open();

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

        EquipSuitConfigVo nextEquipSuitQuality = GetNextSuitQuality(curEquipSuitQuality);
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
