/*
 * Drives the equipment detail popup. Init binds the panel widgets, fills the fixed texts and wires
 * the close, unequip, change and reinforce buttons. Each ShowEquipInfo overload opens the panel
 * and fills the icon, name, type, stars, base stats and suit stats. It also hides the button row
 * and sizes the border by adding up the heights of the sections it activates. ShowGeneralEquipInfo
 * also shows the button row and records the general and the equipment, which the button handlers
 * depend on. Because Open clears that state, the recording must happen after ShowEquipInfo, never
 * before it.
 */
using UnityEngine;

public class EquipInfoMediator : BaseMediator
{
    /// <summary>
    /// Outer background whose height is reset from borderHeight after each show.
    /// </summary>
    private CSprite sp_border;

    /// <summary>
    /// Repositioned after every show so the sections that changed visibility are laid out again.
    /// </summary>
    private CTable tbl_equip_info;

    //装备
    private CGameObject go_equip_info;
    //边框
    private CSprite sp_equip_border;
    //装备头像
    private CSprite sp_equip_icon;
    //装备名称
    private CLabel lbl_equip_name;
    //装备类型
    private CLabel lbl_equip_type;
    //星级
    private CGrid grid_equip_star;
    private CSprite sp_equip_star_01;
    private CSprite sp_equip_star_02;
    private CSprite sp_equip_star_03;
    private CSprite sp_equip_star_04;
    private CSprite sp_equip_star_05;
    /// <summary>
    /// Filled in Init from the five star sprites, in order; SetStar shows the first N entries.
    /// </summary>
    private CSprite[] starArr = new CSprite[5];
    //关闭按钮
    private CButton btn_close;

    //装备属性
    private CGameObject go_equip_attribute;
    //装备属性
    private CGrid grid_equip_attribute;
    //攻击力
    private CGameObject go_equip_atk;
    private CLabel lbl_equip_atk;
    //防御力
    private CGameObject go_equip_def;
    private CLabel lbl_equip_def;
    //兵力
    private CGameObject go_equip_hp;
    private CLabel lbl_equip_hp;

    //套装属性
    private CGameObject go_equip_suit;
    //套装描述
    private CLabel lbl_suit_desc;
    //套装属性
    private CGrid grid_suit_attribute;
    //攻击力
    private CGameObject go_suit_atk;
    private CLabel lbl_suit_atk;
    //防御力
    private CGameObject go_suit_def;
    private CLabel lbl_suit_def;
    //兵力
    private CGameObject go_suit_hp;
    private CLabel lbl_suit_hp;
    //对战力
    private CLabel lbl_suit_contest_up;

    //功能按钮
    private CGameObject go_equip_buttons;
    private CGrid grid_equip_buttons;
    private CButton btn_equip_out;
    private CButton btn_equip_change;
    private CButton btn_equip_upgrade;

    //默认文本
    private CLabel lbl_d_starlevel;
    private CLabel lbl_d_arr;
    private CLabel lbl_d_catk;
    private CLabel lbl_d_cdef;
    private CLabel lbl_d_chp;
    private CLabel lbl_d_narr;
    private CLabel lbl_d_natk;
    private CLabel lbl_d_ndef;
    private CLabel lbl_d_nhp;
    private CLabel lbl_d_out;
    private CLabel lbl_d_change;
    private CLabel lbl_d_upgrade;

    //边框高度边距
    private const int BORDER_HEIGHT_MARGIN = 50;

    //当前武将增量
    private int curGeneralType;
    //当前装备Vo
    private EquipVo curEquipVo;
    //边框高度
    private int borderHeight;

    #region 构造函数
    //构造函数
    public EquipInfoMediator()
    {
    }
    #endregion

    #region 加载窗口
    //加载窗口
    public override void LoadWin()
    {
        // Loads the panel prefab that GetCom later searches for widgets by name.
        LoadWinPrefab("panel/slg/equip/panel_equip_info");
    }
    #endregion

    #region 获取组件
    //获取组件
    protected override void GetCom()
    {
        // Widget names carry a type prefix in parentheses. The as-cast yields null if the
        // component found has another type.
        sp_border = panel.GetCom("(Sprite)sp_border") as CSprite;

        tbl_equip_info = panel.GetCom("(Table)tbl_equip_info") as CTable;

        go_equip_info = panel.GetCom("(GameObject)go_equip_info");
        sp_equip_border = panel.GetCom("(Sprite)sp_equip_border") as CSprite;
        sp_equip_icon = panel.GetCom("(Sprite)sp_equip_icon") as CSprite;
        lbl_equip_name = panel.GetCom("(Label)lbl_equip_name") as CLabel;
        lbl_equip_type = panel.GetCom("(Label)lbl_equip_type") as CLabel;

        grid_equip_star = panel.GetCom("(Grid)grid_equip_star") as CGrid;
        sp_equip_star_01 = panel.GetCom("(Sprite)sp_equip_star_01") as CSprite;
        sp_equip_star_02 = panel.GetCom("(Sprite)sp_equip_star_02") as CSprite;
        sp_equip_star_03 = panel.GetCom("(Sprite)sp_equip_star_03") as CSprite;
        sp_equip_star_04 = panel.GetCom("(Sprite)sp_equip_star_04") as CSprite;
        sp_equip_star_05 = panel.GetCom("(Sprite)sp_equip_star_05") as CSprite;

        btn_close = panel.GetCom("(Button)btn_close") as CButton;

        go_equip_attribute = panel.GetCom("(GameObject)go_equip_attribute");
        grid_equip_attribute = panel.GetCom("(Grid)grid_equip_attribute") as CGrid;
        go_equip_atk = panel.GetCom("(GameObject)go_equip_atk");
        lbl_equip_atk = panel.GetCom("(Label)lbl_equip_atk") as CLabel;
        go_equip_def = panel.GetCom("(GameObject)go_equip_def");
        lbl_equip_def = panel.GetCom("(Label)lbl_equip_def") as CLabel;
        go_equip_hp = panel.GetCom("(GameObject)go_equip_hp");
        lbl_equip_hp = panel.GetCom("(Label)lbl_equip_hp") as CLabel;

        go_equip_suit = panel.GetCom("(GameObject)go_equip_suit");
        lbl_suit_desc = panel.GetCom("(Label)lbl_suit_desc") as CLabel;
        grid_suit_attribute = panel.GetCom("(Grid)grid_suit_attribute") as CGrid;
        go_suit_atk = panel.GetCom("(GameObject)go_suit_atk");
        lbl_suit_atk = panel.GetCom("(Label)lbl_suit_atk") as CLabel;
        go_suit_def = panel.GetCom("(GameObject)go_suit_def");
        lbl_suit_def = panel.GetCom("(Label)lbl_suit_def") as CLabel;
        go_suit_hp = panel.GetCom("(GameObject)go_suit_hp");
        lbl_suit_hp = panel.GetCom("(Label)lbl_suit_hp") as CLabel;
        lbl_suit_contest_up = panel.GetCom("(Label)lbl_suit_contest_up") as CLabel;

        go_equip_buttons = panel.GetCom("(GameObject)go_equip_buttons");
        grid_equip_buttons = panel.GetCom("(Grid)grid_equip_buttons") as CGrid;
        btn_equip_out = panel.GetCom("(Button)btn_equip_out") as CButton;
        btn_equip_change = panel.GetCom("(Button)btn_equip_change") as CButton;
        btn_equip_upgrade = panel.GetCom("(Button)btn_equip_upgrade") as CButton;

        lbl_d_starlevel = panel.GetCom("(Label)lbl_d_starlevel") as CLabel;
        lbl_d_arr = panel.GetCom("(Label)lbl_d_arr") as CLabel;
        lbl_d_catk = panel.GetCom("(Label)lbl_d_catk") as CLabel;
        lbl_d_cdef = panel.GetCom("(Label)lbl_d_cdef") as CLabel;
        lbl_d_chp = panel.GetCom("(Label)lbl_d_chp") as CLabel;
        lbl_d_narr = panel.GetCom("(Label)lbl_d_narr") as CLabel;
        lbl_d_natk = panel.GetCom("(Label)lbl_d_natk") as CLabel;
        lbl_d_ndef = panel.GetCom("(Label)lbl_d_ndef") as CLabel;
        lbl_d_nhp = panel.GetCom("(Label)lbl_d_nhp") as CLabel;
        lbl_d_out = panel.GetCom("(Label)lbl_d_out") as CLabel;
        lbl_d_change = panel.GetCom("(Label)lbl_d_change") as CLabel;
        lbl_d_upgrade = panel.GetCom("(Label)lbl_d_upgrade") as CLabel;
    }
    #endregion

    #region 初始化
    //初始化
    protected override void Init()
    {
        // GetCom must run first, because every later step uses the fields it fills.
        GetCom();

        SetFix(128);

        // InitDefault must follow GetCom, since it writes to the default labels.
        InitDefault();

        //星级
        starArr[0] = sp_equip_star_01;
        starArr[1] = sp_equip_star_02;
        starArr[2] = sp_equip_star_03;
        starArr[3] = sp_equip_star_04;
        starArr[4] = sp_equip_star_05;

        // Close is bound directly. The other three handlers read curGeneralType and curEquipVo.
        btn_close.SetClickDelegate(Close);

        btn_equip_out.SetClickDelegate(EquipOutBtnClick);
        btn_equip_change.SetClickDelegate(EquipChangeBtnClick);
        btn_equip_upgrade.SetClickDelegate(EquipUpgradeBtnClick);
    }
    #endregion

    #region 默认文本
    //默认文本
    private void InitDefault()
    {
        // The catk/natk, cdef/ndef and chp/nhp label pairs share text ids 671, 672 and 673.
        lbl_d_starlevel.Text = Language.GetTextByLanguageId(677);
        lbl_d_arr.Text = Language.GetTextByLanguageId(678);
        lbl_d_catk.Text = Language.GetTextByLanguageId(671);
        lbl_d_cdef.Text = Language.GetTextByLanguageId(672);
        lbl_d_chp.Text = Language.GetTextByLanguageId(673);
        lbl_d_narr.Text = Language.GetTextByLanguageId(679);
        lbl_d_natk.Text = Language.GetTextByLanguageId(671);
        lbl_d_ndef.Text = Language.GetTextByLanguageId(672);
        lbl_d_nhp.Text = Language.GetTextByLanguageId(673);
        lbl_d_out.Text = Language.GetTextByLanguageId(680);
        lbl_d_change.Text = Language.GetTextByLanguageId(681);
        lbl_d_upgrade.Text = Language.GetTextByLanguageId(682);
    }
    #endregion

    #region 初始化字体设置（韩文）
    //初始化字体设置（韩文）
    public override void InitFontSettingKorea()
    {
        // Only these six caption labels get size 20; every other label keeps its prefab size.
        lbl_d_catk.FontSize = 20;
        lbl_d_cdef.FontSize = 20;
        lbl_d_chp.FontSize = 20;
        lbl_d_natk.FontSize = 20;
        lbl_d_ndef.FontSize = 20;
        lbl_d_nhp.FontSize = 20;
    }
    #endregion

    #region 窗口第一次打开回调
    //窗口第一次打开回调
    protected override void FirstOpen()
    {
        // Clears the selection and height before the first show.
        curGeneralType = 0;
        curEquipVo = null;
        borderHeight = 0;
    }
    #endregion

    #region 打开窗口
    //打开窗口
    public override void Open()
    {
        // base.Open runs first, then the state is cleared. Any show that calls Open therefore
        // discards earlier state and starts borderHeight from 0.
        base.Open();

        borderHeight = 0;
        curGeneralType = 0;
        curEquipVo = null;
    }
    #endregion

    #region 卸下按钮点击
    //卸下按钮点击
    private void EquipOutBtnClick(CButton source)
    {
        // The popup closes before the check runs, so when the general or equipment is missing it
        // still closes and then shows tip 282.
        Close(null);
        if (curGeneralType != 0 && curEquipVo != null)
        {
            // Sends the unequip request for this general and equipment id.
            GeneralData.Ins.SendGeneralEquipOut(curGeneralType, curEquipVo.id);
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(282));
        }
    }
    #endregion

    #region 更换按钮点击
    //更换按钮点击
    private void EquipChangeBtnClick(CButton source)
    {
        // This check runs before closing, so when nothing can be worn the popup stays open and
        // shows tip 283.
        if (!EquipData.Ins.IsHadEquipCanDress(curGeneralType, curEquipVo.configVo.eEquipType))
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(283));
            return;
        }

        Close(null);
        if (curGeneralType != 0 && curEquipVo != null)
        {
            // Passes the general and the slot type to the equip-in list.
            MediatorManager.Ins.GetBaseMediator<GeneralEquipInMediator>().ShowEquipList(curGeneralType, curEquipVo.configVo.eEquipType);
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(282));
        }
    }
    #endregion

    #region 强化按钮点击
    //强化按钮点击
    private void EquipUpgradeBtnClick(CButton source)
    {
        Close(null);
        if (curGeneralType != 0 && curEquipVo != null)
        {
            // Closes the general info panel as well before opening the equipment screen.
            MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().Close(null);
            MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(282));
        }
    }
    #endregion

    #region 显示装备配置信息
    //显示装备配置信息
    public void ShowEquipInfo(EquipConfigVo configVo)
    {
        // A null config shows nothing. Stats come from the configuration row, and both the stars
        // and the suit lookup use a fixed star level of 1.
        if (configVo != null)
        {
            Open();

            //装备
            go_equip_info.SetActive(true);
            // borderHeight starts at 0 after Open and grows by the widget height of each section
            // that is activated.
            borderHeight += go_equip_info.GetWidget().height;
            //边框
            sp_equip_border.SetSpriteName("border_ty_0001_0" + (int)configVo.eEquipRare);
            //装备头像
            sp_equip_icon.SetSpriteName(configVo.icon);
            //装备名称
            lbl_equip_name.Text = configVo.name;
            // The name colour follows the rarity through Const.GetRareColor.
            lbl_equip_name.SetColor(Const.GetRareColor(configVo.eEquipRare));
            //装备类型
            lbl_equip_type.Text = EquipData.Ins.GetTypeDesc(configVo);
            //星级
            int starLevel = 1;
            // The config view always shows exactly one star.
            EquipData.Ins.SetStar(starArr, grid_equip_star, starLevel);

            //装备属性
            go_equip_attribute.SetActive(true);
            borderHeight += go_equip_attribute.GetWidget().height;
            //攻击力
            lbl_equip_atk.Text = configVo.atk.ToString();
            //防御力
            lbl_equip_def.Text = configVo.def.ToString();
            //兵力
            lbl_equip_hp.Text = configVo.hp.ToString();

            //套装属性
            go_equip_suit.SetActive(true);
            // For example, section heights 200, 150 and 180 give a border height of 530 + 50 =
            // 580; the width is fixed at 600.
            borderHeight += go_equip_suit.GetWidget().height;
            // The suit row is the one EquipData.GetEquipSuit picks for this quality at star level
            // 1.
            EquipSuitConfigVo equipSuitConfigVo = EquipData.Ins.GetEquipSuit(configVo.quality, starLevel);
            //描述
            lbl_suit_desc.Text = equipSuitConfigVo.desc;
            //攻击力
            lbl_suit_atk.Text = equipSuitConfigVo.atk.ToString();
            //防御力
            lbl_suit_def.Text = equipSuitConfigVo.def.ToString();
            //兵力
            lbl_suit_hp.Text = equipSuitConfigVo.hp.ToString();
            //对战力提升
            lbl_suit_contest_up.Text = Language.GetTextByLanguageId(284, equipSuitConfigVo.contestup);

            //功能按钮
            go_equip_buttons.SetActive(false);

            //设置边框宽度
            sp_border.Size = new Vector2(600, borderHeight + BORDER_HEIGHT_MARGIN);
            //重新定位table
            tbl_equip_info.Reposition();
        }
    }
    #endregion

    #region 显示装备信息
    //显示装备信息
    public void ShowEquipInfo(EquipVo equipVo)
    {
        // A null equipment shows nothing. Unlike the config overload, stats come from the server
        // message, the name gains " +N" when strengthenLevel is above 0, and the stars come from
        // the level row.
        if (equipVo != null)
        {
            Open();

            //装备
            go_equip_info.SetActive(true);
            borderHeight += go_equip_info.GetWidget().height;
            //边框
            sp_equip_border.SetSpriteName("border_ty_0001_0" + (int)equipVo.configVo.eEquipRare);
            //装备头像
            sp_equip_icon.SetSpriteName(equipVo.configVo.icon);
            //装备名称
            if (equipVo.messageVo.strengthenLevel == 0)
            {
                lbl_equip_name.Text = equipVo.configVo.name;
            }
            else
            {
                // For example, name "X" at strengthenLevel 3 shows as "X +3".
                lbl_equip_name.Text = equipVo.configVo.name + " +" + equipVo.messageVo.strengthenLevel;
            }
            lbl_equip_name.SetColor(Const.GetRareColor(equipVo.configVo.eEquipRare));
            //装备类型
            lbl_equip_type.Text = EquipData.Ins.GetTypeDesc(equipVo.configVo);
            //星级
            int starLevel = equipVo.levelConfigVo == null ? 1 : equipVo.levelConfigVo.star_level;
            // The star count is levelConfigVo.star_level, or 1 when that row was never found.
            EquipData.Ins.SetStar(starArr, grid_equip_star, starLevel);

            //装备属性
            go_equip_attribute.SetActive(true);
            borderHeight += go_equip_attribute.GetWidget().height;
            //攻击力
            lbl_equip_atk.Text = equipVo.messageVo.atk.ToString();
            //防御力
            lbl_equip_def.Text = equipVo.messageVo.def.ToString();
            //兵力
            lbl_equip_hp.Text = equipVo.messageVo.hp.ToString();

            //套装属性
            go_equip_suit.SetActive(true);
            borderHeight += go_equip_suit.GetWidget().height;
            // The real star level is used here, so higher stars can select a different suit row
            // than the config view.
            EquipSuitConfigVo equipSuitConfigVo = EquipData.Ins.GetEquipSuit(equipVo.configVo.quality, starLevel);
            //描述
            lbl_suit_desc.Text = equipSuitConfigVo.desc;
            //攻击力
            lbl_suit_atk.Text = equipSuitConfigVo.atk.ToString();
            //防御力
            lbl_suit_def.Text = equipSuitConfigVo.def.ToString();
            //兵力
            lbl_suit_hp.Text = equipSuitConfigVo.hp.ToString();
            //对战力提升
            lbl_suit_contest_up.Text = Language.GetTextByLanguageId(284, equipSuitConfigVo.contestup);

            //功能按钮
            go_equip_buttons.SetActive(false);

            //设置边框宽度
            sp_border.Size = new Vector2(600, borderHeight + BORDER_HEIGHT_MARGIN);
            //重新定位table
            tbl_equip_info.Reposition();
        }
    }
    #endregion

    #region 显示装备信息
    //显示装备信息
    public void ShowEquipInfo(EquipMessageVo equipMessageVo)
    {
        if (equipMessageVo != null)
        {
            // Builds a temporary EquipVo that is not added to EquipData, and resolves its config
            // rows before showing it through the EquipVo overload.
            EquipVo equipVo = new EquipVo(equipMessageVo.id, equipMessageVo);
            equipVo.UpdateInfo();

            ShowEquipInfo(equipVo);
        }
    }
    #endregion

    #region 显示武将装备信息
    //显示武将装备信息
    public void ShowGeneralEquipInfo(int generalType, EquipVo equipVo)
    {
        // Requires a non-zero general and a non-null equipment; otherwise nothing changes.
        if (generalType != 0 && equipVo != null)
        {
            ShowEquipInfo(equipVo);

            //功能按钮
            go_equip_buttons.SetActive(true);
            // The base popup is already sized at this point, so the button row's height is added
            // and the border is resized again.
            borderHeight += go_equip_buttons.GetWidget().height;

            //设置边框宽度
            sp_border.Size = new Vector2(600, borderHeight + BORDER_HEIGHT_MARGIN);
            //重新定位table
            tbl_equip_info.Reposition();

            // Stored after ShowEquipInfo because its Open call clears these fields, and the
            // buttons read them.
            curGeneralType = generalType;
            curEquipVo = equipVo;
        }
    }
    #endregion

    #region 当前选择的装备对象
    //当前选择的装备对象
    public EquipVo CurSelectEquipVo
    {
        // Lets other code read or replace the selected equipment without changing curGeneralType.
        get
        {
            return curEquipVo;
        }
        set
        {
            curEquipVo = value;
        }
    }
    #endregion
}
