/*
 * Shows a panel that compares the current equipment-suit reinforce level's attack, defense and HP
 * bonuses with those of the next level, reading both from EquipSuitConfigVo config entries. Init
 * resolves the prefab components in GetCom, sets the static caption texts in InitDefault and wires
 * the close button. Show then fills in the values. The next entry is looked up by id. When there
 * is none, the panel shrinks into a compact layout and the next-level column is hidden. The
 * caption labels (lbl_d_*) are set once, while the value labels are rewritten on every Show call.
 */
using UnityEngine;

public class GeneralEquipSuitReinforceMediator : BaseMediator
{
    /** UI介绍: Sprite */
    private CSprite sp_border;
    /** UI介绍: GameObject */
    private CGameObject go_title;
    /** UI介绍: Button */
    private CButton btn_close;
    /** UI介绍: GameObject */
    private CGameObject go_current_suit;
    /** UI介绍: Sprite */
    private CSprite sp_current_bg;
    /** UI介绍: Label */
    private CLabel lbl_current_suit_reinforce;
    /** UI介绍: Grid */
    private CGrid grid_current_suit_attribute;
    /** UI介绍: GameObject */
    private CGameObject go_current_suit_atk;
    /** UI介绍: Label */
    private CLabel lbl_current_suit_atk;
    /** UI介绍: GameObject */
    private CGameObject go_current_suit_def;
    /** UI介绍: Label */
    private CLabel lbl_current_suit_def;
    /** UI介绍: GameObject */
    private CGameObject go_current_suit_hp;
    /** UI介绍: Label */
    private CLabel lbl_current_suit_hp;
    /** UI介绍: GameObject */
    private CGameObject go_next_suit;
    /** UI介绍: Sprite */
    private CSprite sp_next_bg;
    /** UI介绍: Label */
    private CLabel lbl_next_suit_reinforce;
    /** UI介绍: Grid */
    private CGrid grid_next_suit_attribute;
    /** UI介绍: GameObject */
    private CGameObject go_next_suit_atk;
    /** UI介绍: Label */
    private CLabel lbl_next_suit_atk;
    /** UI介绍: GameObject */
    private CGameObject go_next_suit_def;
    /** UI介绍: Label */
    private CLabel lbl_next_suit_def;
    /** UI介绍: GameObject */
    private CGameObject go_next_suit_hp;
    /** UI介绍: Label */
    private CLabel lbl_next_suit_hp;
    /** UI介绍: Label */
    private CLabel lbl_explain;
    /** UI介绍: Label */
    private CLabel lbl_d_title;
    /** UI介绍: Label */
    private CLabel lbl_d_curlevel;
    /** UI介绍: Label */
    private CLabel lbl_d_arradd;
    /** UI介绍: Label */
    private CLabel lbl_d_atk;
    /** UI介绍: Label */
    private CLabel lbl_d_def;
    /** UI介绍: Label */
    private CLabel lbl_d_hp;
    /** UI介绍: Label */
    private CLabel lbl_d_nextlevel;
    /** UI介绍: Label */
    private CLabel lbl_d_nextadd;
    /** UI介绍: Label */
    private CLabel lbl_d_nextatk;
    /** UI介绍: Label */
    private CLabel lbl_d_nextdef;
    /** UI介绍: Label */
    private CLabel lbl_d_nexthp;

    public GeneralEquipSuitReinforceMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/panel_general_equip_suit_reinforce");
    }

    /// <summary>
    /// Each lookup key pairs the component type in parentheses with the node name. Because the
    /// results are cast with "as", a key whose node has a different component type leaves the field
    /// null rather than throwing here, so keys and casts must match the prefab.
    /// </summary>
    protected override void GetCom()
    {
        sp_border = panel.GetCom("(Sprite)sp_border") as CSprite;
        go_title = panel.GetCom("(GameObject)go_title");
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        go_current_suit = panel.GetCom("(GameObject)go_current_suit");
        sp_current_bg = panel.GetCom("(Sprite)sp_current_bg") as CSprite;
        lbl_current_suit_reinforce = panel.GetCom("(Label)lbl_current_suit_reinforce") as CLabel;
        grid_current_suit_attribute = panel.GetCom("(Grid)grid_current_suit_attribute") as CGrid;
        go_current_suit_atk = panel.GetCom("(GameObject)go_current_suit_atk");
        lbl_current_suit_atk = panel.GetCom("(Label)lbl_current_suit_atk") as CLabel;
        go_current_suit_def = panel.GetCom("(GameObject)go_current_suit_def");
        lbl_current_suit_def = panel.GetCom("(Label)lbl_current_suit_def") as CLabel;
        go_current_suit_hp = panel.GetCom("(GameObject)go_current_suit_hp");
        lbl_current_suit_hp = panel.GetCom("(Label)lbl_current_suit_hp") as CLabel;
        go_next_suit = panel.GetCom("(GameObject)go_next_suit");
        sp_next_bg = panel.GetCom("(Sprite)sp_next_bg") as CSprite;
        lbl_next_suit_reinforce = panel.GetCom("(Label)lbl_next_suit_reinforce") as CLabel;
        grid_next_suit_attribute = panel.GetCom("(Grid)grid_next_suit_attribute") as CGrid;
        go_next_suit_atk = panel.GetCom("(GameObject)go_next_suit_atk");
        lbl_next_suit_atk = panel.GetCom("(Label)lbl_next_suit_atk") as CLabel;
        go_next_suit_def = panel.GetCom("(GameObject)go_next_suit_def");
        lbl_next_suit_def = panel.GetCom("(Label)lbl_next_suit_def") as CLabel;
        go_next_suit_hp = panel.GetCom("(GameObject)go_next_suit_hp");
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
        // GetCom must run first, because InitDefault and the close-button wiring below dereference
        // the fields it fills.
        GetCom();
        SetFix(CommonUIType.CommonPanel);
        InitDefault();
        btn_close.SetClickDelegate(Close);
    }

    /// <summary>
    /// 默认内容
    /// </summary>
    private void InitDefault()
    {
        // The current and next columns share the same caption ids for the bonus heading and the
        // three stats; only the level captions differ.
        lbl_d_title.Text = Language.GetTextByLanguageId(732);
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
    /// Only the six stat caption labels shrink to size 20; the value labels and the other captions
    /// keep the prefab's size.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_d_atk.FontSize = 20;
        lbl_d_def.FontSize = 20;
        lbl_d_hp.FontSize = 20;

        lbl_d_nextatk.FontSize = 20;
        lbl_d_nextdef.FontSize = 20;
        lbl_d_nexthp.FontSize = 20;
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="curEquipSuitReinforce">Current equip suit.</param>
    public void Show(EquipSuitConfigVo curEquipSuitReinforce)
    {
        Open();

        EquipSuitConfigVo nextEquipSuitReinforce;
        // A null argument means no suit level has been reached yet. All current values show "0",
        // and the next level comes from the fixed config id 2001 instead of being derived from a
        // current id.
        if (null == curEquipSuitReinforce)
        {
            nextEquipSuitReinforce = ConfigManager.Ins.Get<EquipSuitConfigVo>(2001);
            lbl_current_suit_reinforce.Text = "0";
            lbl_current_suit_atk.Text = "0";
            lbl_current_suit_def.Text = "0";
            lbl_current_suit_hp.Text = "0";
        }
        else
        {
            // The next level is taken to be the entry whose id is one higher; for example, an
            // entry with id 2005 leads to 2006. When that lookup yields null, the branch below
            // treats the suit as being at its last level.
            nextEquipSuitReinforce = ConfigManager.Ins.Get<EquipSuitConfigVo>(curEquipSuitReinforce.id + 1);
            lbl_current_suit_reinforce.Text = curEquipSuitReinforce.level.ToString();
            lbl_current_suit_atk.Text = curEquipSuitReinforce.atk.ToString();
            lbl_current_suit_def.Text = curEquipSuitReinforce.def.ToString();
            lbl_current_suit_hp.Text = curEquipSuitReinforce.hp.ToString();
        }

        // Both branches set the border size, the title and current-block positions, and the next
        // block's visibility. This way a later Show call never inherits the layout chosen by an
        // earlier one.
        if (null != nextEquipSuitReinforce)
        {
            // The full layout uses a 660-high border with the title at y 284 and the current block
            // at y 121, which leaves room below for the next-level block.
            sp_border.Size = new Vector2(600, 660);
            go_title.Position = new Vector2(0, 284);
            go_current_suit.Position = new Vector2(0, 121);
            go_next_suit.SetActive(true);
            lbl_next_suit_reinforce.Text = nextEquipSuitReinforce.level.ToString();
            lbl_next_suit_atk.Text = nextEquipSuitReinforce.atk.ToString();
            lbl_next_suit_def.Text = nextEquipSuitReinforce.def.ToString();
            lbl_next_suit_hp.Text = nextEquipSuitReinforce.hp.ToString();
            // The explanation shows the next entry's desc. At the last level, a fixed language
            // text replaces it instead.
            lbl_explain.Text = nextEquipSuitReinforce.desc;
        }
        else
        {
            // In the compact layout, the border loses 260 in height (660 to 400), and the title
            // and current block move down by 131 and 129 so they stay inside it. The hidden next
            // block keeps whatever values it last showed.
            sp_border.Size = new Vector2(600, 400);
            go_title.Position = new Vector2(0, 153);
            go_current_suit.Position = new Vector2(0, -8);
            go_next_suit.SetActive(false);
            lbl_explain.Text = Language.GetTextByLanguageId(785);
        }
    }
}
