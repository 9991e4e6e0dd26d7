/*
 * A reward slot that shows one reward's icon, rarity border, number and name. ShowItem looks the
 * id up through IdSectionUtil, keeps the config it finds, and draws the reward according to its
 * kind (item, gem, equipment, leader, flag or grain print), tinting the slot gray. A click then
 * opens the detail window for that same kind. The attack-city reward window reuses these slots and
 * tints the lit ones white through RefreshColor.
 */
using UnityEngine;


public class ComponentAtkRewardItemView : BaseComponentView
{
    public CButton btn_item_border;                 // 按钮
    public CSprite sp_item_border;                 // 边框
    public CSprite sp_item_icon;                 // 物品
    public CLabel lbl_item_num;                       // 个数
    public CLabel lbl_item_name;                       // 名字
    /// <summary>
    /// The config found by the last ShowItem. Its runtime type picks both the drawing branch and
    /// the click target; when it is null, a click does nothing.
    /// </summary>
    private BaseConfigVo baseConfigVo;
    private int curItemId;

    protected override void GetCom()
    {
        btn_item_border = panel.GetCom("(Button)btn_item_border") as CButton;
        sp_item_border = this.panel.GetCom("(Sprite)sp_item_border") as CSprite;
        sp_item_icon = this.panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        lbl_item_num = this.panel.GetCom("(Label)lbl_item_num") as CLabel;
        lbl_item_name = this.panel.GetCom("(Label)lbl_item_name") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_item_border.StateColor(false);
        btn_item_border.SetClickDelegate(BtnClickItem);
    }

    public override void InitFontSettingKorea()
    {
        lbl_item_num.FontSize = 24;
        lbl_item_name.FontSize = 20;
    }

    /// <summary>
    /// Each kind opens its own detail window with the config's id or object. A config of any other
    /// kind opens nothing.
    /// </summary>
    void BtnClickItem(CButton resource)
    {
        if (baseConfigVo != null)
        {
            if (baseConfigVo is GemConfigVo)
            {
                MediatorManager.Ins.GetBaseMediator<GemInfoMediator>().OpenUI(baseConfigVo.id);
            }
            else if (baseConfigVo is ItemConfigVo)
            {
                MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().OpenUI(baseConfigVo.id);
            }
            else if (baseConfigVo is EquipConfigVo)
            {
                EquipConfigVo equipConfigVo = baseConfigVo as EquipConfigVo;
                MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().ShowEquipInfo(equipConfigVo);
            }
            else if (baseConfigVo is LeaderConfigVo)
            {
                LeaderConfigVo leaderConfigVo = baseConfigVo as LeaderConfigVo;
                MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().ShowHandbookGeneralIntro(leaderConfigVo, false);
            }
            else if (baseConfigVo is FlagConfigVo)
            {
                FlagConfigVo flagConfigVo = baseConfigVo as FlagConfigVo;
                MediatorManager.Ins.GetBaseMediator<FlagInfoMediator>().ShowUI(flagConfigVo.id);
            }            
            else if (baseConfigVo is GrainPrintingConfigVo)
            {
                GrainPrintingConfigVo grainPrintingConfigVo = baseConfigVo as GrainPrintingConfigVo;
                LogUtil.Log_lj("需要一个详情界面");
                MediatorManager.Ins.GetBaseMediator<GrainPrintInfoMediator>().OpenUI(grainPrintingConfigVo.id);
            }
        }
    }

    public void ShowItem(int itemId, int itemNum = 0, string itemName = "")
    {
        // The atlas is reset on every call because the leader branch switches it to "09_wjyh".
        // Without this, a reused slot would look for item icons in that atlas.
        UIAtlas atlas = Singleton<AtlasMgr>.Ins.GetAtlas("03_dj");
        sp_item_icon.tf.GetComponent<UISprite>().atlas = atlas;

        // An id that matches none of the kinds below changes nothing except the atlas and the
        // stored config, so the slot keeps its previous drawing.
        baseConfigVo = Singleton<IdSectionUtil>.Ins.GetConfigVo(itemId);
        if (baseConfigVo is ItemConfigVo)
        {
            RefreshColor(Color.gray);
            // Item rows are fetched again by id from ConfigManager. If that lookup fails, the slot
            // falls back to "border_ty_0001_01" with an empty icon and no number, and the name
            // label keeps its old text.
            ItemConfigVo cfg = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
            if (cfg != null)
            {
                // The rarity becomes the last digit of the border sprite name, so rarity 2 gives
                // "border_ty_0001_02".
                sp_item_border.SetSpriteName("border_ty_0001_0" + (int)cfg.eItemRare);
                sp_item_icon.SetSpriteName(cfg.icon);
                // Only items hide a number of 0 or less. The other kinds print itemNum even when
                // it is 0.
                if (itemNum > 0)
                {
                    lbl_item_num.Text = itemNum.ToString();
                    // Item 1000007 is scaled by the player's VIP city_mili bonus and rounded up,
                    // so 7 with a bonus of 0.5 shows ceil(10.5) = 11. Without a role or a VIP row,
                    // the unscaled number set above stays.
                    if (itemId == 1000007)
                    {
                        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                        if (roleMessageVo != null)
                        {
                            VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel);
                            if (vipConfigVo != null)
                                lbl_item_num.Text = System.Math.Ceiling(itemNum * (1 + vipConfigVo.city_mili)).ToString();           
                        }
                    }
                    else
                    {
                        lbl_item_num.Text = itemNum.ToString();
                    }
                }
                else
                {
                    lbl_item_num.Text = string.Empty;
                }
                lbl_item_name.Text = itemName;
            }
            else
            {
                sp_item_border.SetSpriteName("border_ty_0001_01");
                sp_item_icon.SetSpriteName(string.Empty);
                lbl_item_num.Text = string.Empty;
            }
        }
        else if (baseConfigVo is GemConfigVo)
        {
            RefreshColor(Color.gray);
            GemConfigVo gemCfg = baseConfigVo as GemConfigVo;
            sp_item_border.SetSpriteName("border_ty_0001_0" + (int)gemCfg.eGemRare);
            sp_item_icon.SetSpriteName(gemCfg.gemicon);
            sp_item_icon.SetActive(true);
            lbl_item_num.Text = itemNum.ToString();
            lbl_item_name.Text = itemName;
        }
        else if (baseConfigVo is EquipConfigVo)
        {
            RefreshColor(Color.gray);
            EquipConfigVo equipCfg = baseConfigVo as EquipConfigVo;
            sp_item_border.SetSpriteName("border_ty_0001_0" + (int)equipCfg.eEquipRare);
            sp_item_icon.SetSpriteName(equipCfg.icon);
            sp_item_icon.SetActive(true);
            lbl_item_num.Text = itemNum.ToString();
            lbl_item_name.Text = itemName;
        }
        else if (baseConfigVo is LeaderConfigVo)
        {
            RefreshColor(Color.gray);
            LeaderConfigVo leaderCfg = baseConfigVo as LeaderConfigVo;
            // Leaders draw the head portrait "touxiang_" plus headsculpture from atlas "09_wjyh"
            // instead of an item icon.
            sp_item_border.SetSpriteName("border_ty_0001_0" + (int)leaderCfg.eGeneralRare);
            atlas = Singleton<AtlasMgr>.Ins.GetAtlas("09_wjyh");
            sp_item_icon.tf.GetComponent<UISprite>().atlas = atlas;
            sp_item_icon.SetSpriteName("touxiang_" + leaderCfg.headsculpture);
            lbl_item_num.Text = itemNum.ToString();
            lbl_item_name.Text = itemName;
        }
        else if(baseConfigVo is FlagConfigVo)
        {
            RefreshColor(Color.gray);
            FlagConfigVo flagCfg = baseConfigVo as FlagConfigVo;
            // Flag and grain print borders use their quality number directly, so quality 4 gives
            // "border_ty_0001_04".
            sp_item_border.SetSpriteName("border_ty_0001_0" + flagCfg.quality);
            sp_item_icon.SetSpriteName(flagCfg.GetFlagResName("_self"));
            sp_item_icon.SetActive(true);
            lbl_item_num.Text = itemNum.ToString();
            lbl_item_name.Text = itemName;
        }        
        else if (baseConfigVo is GrainPrintingConfigVo)
        {
            RefreshColor(Color.gray);
            GrainPrintingConfigVo printCfg = baseConfigVo as GrainPrintingConfigVo;
            sp_item_border.SetSpriteName("border_ty_0001_0" + printCfg.wenyinquality);
            sp_item_icon.SetSpriteName(printCfg.wenyinicon);
            sp_item_icon.SetActive(true);
            lbl_item_num.Text = itemNum.ToString();
            lbl_item_name.Text = itemName;
        }
    }

    // 刷新颜色，想用什么颜色刷新就用什么颜色刷新
    public void RefreshColor(Color color)
    {
        // Tints the icon, border, number and name together. ShowItem sets gray, and the reward
        // window sets white for lit rewards.
        sp_item_icon.SetSpriteColor(color);
        sp_item_border.SetSpriteColor(color);
        lbl_item_num.SetColor(color);
        lbl_item_name.SetColor(color);
    }
}
