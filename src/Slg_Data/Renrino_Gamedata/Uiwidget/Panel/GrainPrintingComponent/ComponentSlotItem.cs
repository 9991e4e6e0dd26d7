/*
 * Draws one numbered slot of the selected wheel disc. The slot's 1-based id indexes the disc's
 * grainPrintsId array. A value of 0 means the slot is empty, a positive value is the equipped
 * print's config id, and -1 means locked. RefreshSlotUI picks the background, icon and lock for
 * that state. It lights the single element effect that matches the equipped print and shows the
 * unlock level while the role level is still short. RefreshRedPoint separately decides whether a
 * better or fitting print is available for the slot.
 */
using System.Collections.Generic;

public class ComponentSlotItem : BaseComponentView
{
    public CButton set_grainprint_sprite;
    public CButton lock_sprite;
    public CLabel lbl_num;
    public CSprite sp_redpoint;
    public CButton sprite_item_bg;

    //特效
    public CGameObject sprite_item_bg_effect_gold;
    public CGameObject sprite_item_bg_effect_wood;
    public CGameObject sprite_item_bg_effect_water;
    public CGameObject sprite_item_bg_effect_fire;
    public CGameObject sprite_item_bg_effect_soil;

    /// <summary>
    /// This id is 1-based: slot 1 reads grainPrintsId[0].
    /// </summary>
    public int id;

    public ComponentSlotItem()
        : base()
    {

    }

    protected override void GetCom()
    {

        set_grainprint_sprite = panel.GetCom("(Button)set_grainprint_sprite") as CButton;
        lock_sprite = panel.GetCom("(Button)lock_sprite") as CButton;
        lbl_num = panel.GetCom("(Label)lbl_num") as CLabel;
        sp_redpoint = panel.GetCom("(Sprite)sp_redpoint") as CSprite;
        sprite_item_bg = panel.GetCom("(Button)sprite_item_bg") as CButton;

        sprite_item_bg_effect_gold = panel.GetCom("(GameObject)sprite_item_bg_effect_gold") as CGameObject;
        sprite_item_bg_effect_wood = panel.GetCom("(GameObject)sprite_item_bg_effect_wood") as CGameObject;
        sprite_item_bg_effect_water = panel.GetCom("(GameObject)sprite_item_bg_effect_water") as CGameObject;
        sprite_item_bg_effect_fire = panel.GetCom("(GameObject)sprite_item_bg_effect_fire") as CGameObject;
        sprite_item_bg_effect_soil = panel.GetCom("(GameObject)sprite_item_bg_effect_soil") as CGameObject;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);


        // All five element effects are started once at init. Visibility is controlled afterwards
        // only through SetActive, by HideAllEffect and UpdateSlotEffect.
        Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_jin", sprite_item_bg_effect_gold.tf, sprite_item_bg.GetWidget(), 0, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_mu", sprite_item_bg_effect_wood.tf, sprite_item_bg.GetWidget(), 0, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_shui", sprite_item_bg_effect_water.tf, sprite_item_bg.GetWidget(), 0, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_huo", sprite_item_bg_effect_fire.tf, sprite_item_bg.GetWidget(), 0, true);
        Singleton<EffectManager>.Ins.PlayUiEffect("wenyin_tu", sprite_item_bg_effect_soil.tf, sprite_item_bg.GetWidget(), 0, true);
    }

    //根据slot的id来刷新具体的slot
    //点击之后刷新
    public void RefreshSlotUI(int curSelectWheelDiscType)
    { 
        // All effects are hidden first, so at most the one for the equipped print is visible
        // afterwards.
        HideAllEffect();

        WheelDiscVo m_WheelDiscVo = GrainPrintingData.Ins.GetWheelDisc(curSelectWheelDiscType);

            // These are the defaults for every state. The level label only reappears when an
            // unlock level applies.
            this.lbl_num.SetActive(false);
            this.sprite_item_bg.SetActive(true);

        // Length >= id guards the id - 1 index. A missing disc or an id past the array's end is
        // drawn as locked in the else branch.
        if (m_WheelDiscVo != null
                    && m_WheelDiscVo.messageVo != null
                    && m_WheelDiscVo.configVo != null
                    && m_WheelDiscVo.messageVo.grainPrintsId.Length >= id)
        {
            //为0表示 未装备任何文印
            if (m_WheelDiscVo.messageVo.grainPrintsId[id - 1]  == 0)
            {
                this.sprite_item_bg.SetSpriteName("ui_wy_0015_02");
                this.set_grainprint_sprite.SetActive(false);
                this.lock_sprite.SetActive(false);
            }
            else if (m_WheelDiscVo.messageVo.grainPrintsId[id - 1]  > 0)
            {
                // The stored value is the print's config id. If the config is missing, the lock
                // and icon visibility are still set, but no effect or icon sprite is applied.
                GrainPrintingConfigVo grainPrintingConfigVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(
                     m_WheelDiscVo.messageVo.grainPrintsId[id - 1]);

                if (grainPrintingConfigVo!=null)
                {
                    UpdateSlotEffect(grainPrintingConfigVo);
                    this.set_grainprint_sprite.SetSpriteName(grainPrintingConfigVo.wenyinicon);
                }
                 
             
                this.lock_sprite.SetActive(false);
                this.set_grainprint_sprite.SetActive(true);
                this.sprite_item_bg.SetSpriteName("ui_wy_0015_02");

            }
            //为-1表示未解锁
            if (m_WheelDiscVo.messageVo.grainPrintsId[id - 1]  == -1)
            {
                this.lock_sprite.SetActive(true);
                this.set_grainprint_sprite.SetActive(false);

                // The level text is shown only while the role is below the slot's required level.
                // For example, a need of 30 with the role at 25 shows "30" plus language text 97.
                int? gpUnLockLevel = GetUnLockLevel(m_WheelDiscVo);
                if (gpUnLockLevel != null)
                {
                    lbl_num.Text = gpUnLockLevel.Value + Language.GetTextByLanguageId(97);
                    lbl_num.SetActive(true);
                }
                else
                {
                    lbl_num.SetActive(false);
                }
                this.sprite_item_bg.SetSpriteName("ui_wy_0015_01");
            }
            // The red point is only evaluated for slots that are in range. Out-of-range slots hide
            // it below.
            this.sp_redpoint.SetActive(RefreshRedPoint());
        }
        else
        {
            this.sp_redpoint.SetActive(false);
            this.set_grainprint_sprite.SetActive(false); 
            this.sprite_item_bg.SetSpriteName("ui_wy_0015_01");
            this.sprite_item_bg.SetActive(true);
            this.lock_sprite.SetActive(true);
            int? gpUnLockLevel = GetUnLockLevel(m_WheelDiscVo);
            if (gpUnLockLevel != null)
            {
                lbl_num.Text = gpUnLockLevel.Value + Language.GetTextByLanguageId(97);
                lbl_num.SetActive(true);
            }
            else
            {
                lbl_num.SetActive(false);
            }
        }

     
    }
    /// <summary>
    /// Returns null when the role or disc is missing, or when the role level already meets the
    /// need. For example, a need of 30 with the role at 30 gives null. Otherwise it returns the
    /// required level.
    /// </summary>
    private int? GetUnLockLevel(WheelDiscVo wheelDisc)
    {
        int? unLockLevel = null;

        RoleMessageVo curRole = RoleData.Ins.GetCurRole();
        if (curRole != null && wheelDisc != null)
        {
            int needLevel = wheelDisc.GetWheelDiscSlotUnlockLevel(this.id);
            if (curRole.level >= needLevel)
            {
                return unLockLevel;
            }
            unLockLevel = needLevel;
        }
        return unLockLevel;
    }
    public bool RefreshRedPoint()
    {
        bool hasRedPoint = false;
        // This reads the globally selected disc type, not the argument passed to RefreshSlotUI.
        WheelDiscVo m_WheelDiscVo = GrainPrintingData.Ins.GetWheelDisc(GrainPrintingData.Ins.curSelectWheelDiscType);
        if (m_WheelDiscVo != null
            && m_WheelDiscVo.messageVo != null
            && m_WheelDiscVo.configVo != null)
        {
            // The lookup runs for every stored value, including 0 and -1. The result is only used
            // in the equipped branch.
            GrainPrintingVo curGrainPrintVo = GrainPrintingData.Ins.GetGrainPrint(m_WheelDiscVo.messageVo.grainPrintsId[id - 1]);
            List<GrainPrintingVo> allGrainPrintList = GrainPrintingData.Ins.GetGrainPrintList();
            // An empty slot is flagged if any print's type has not reached the disc's maximum
            // count. A locked slot (-1) never gets a red point.
            if (m_WheelDiscVo.messageVo.grainPrintsId.Length >= id && m_WheelDiscVo.messageVo.grainPrintsId[id - 1] == 0)
            {
                for (int i = 0; i < allGrainPrintList.Count; i++)
                {
                    GrainPrintingVo gp = allGrainPrintList[i];
                    if (gp != null && gp.configVo != null && m_WheelDiscVo.isReachMaxCount(gp.configVo.wenyintype) == false)
                    {
                        hasRedPoint = true;
                    }
                }
            }
            else if (m_WheelDiscVo.messageVo.grainPrintsId.Length >= id && m_WheelDiscVo.messageVo.grainPrintsId[id - 1] > 0 && curGrainPrintVo != null
                && curGrainPrintVo.configVo != null)
            {
                for (int i = 0; i < allGrainPrintList.Count; i++)
                {
                    GrainPrintingVo gp = allGrainPrintList[i];

                    // The comparison uses config id modulo 100. For example, equipped id 10203
                    // gives 3, and a candidate 10205 gives 5, so the candidate counts as higher.
                    if (gp != null && gp.configVo != null && (gp.configVo.id % 100) > (curGrainPrintVo.configVo.id % 100))
                    {
                        // A higher print of the same type always counts. A higher print of another
                        // type counts only while that type is below the disc's maximum.
                        if (curGrainPrintVo.configVo.wenyintype == gp.configVo.wenyintype)
                        {
                            hasRedPoint = true;

                        }
                        else if (m_WheelDiscVo.isReachMaxCount(gp.configVo.wenyintype) == false)
                        {
                            hasRedPoint = true;
                        }
                    }
                }
            }
        }
        return hasRedPoint;
    }

    private void UpdateSlotEffect(GrainPrintingConfigVo gpConfig)
    {
        // Any type other than these five leaves every effect hidden.
        switch (gpConfig.grainPrintingType)
        {
            case GrainPrintingType.Gold:
                sprite_item_bg_effect_gold.SetActive(true);
                break;
            case GrainPrintingType.Wood:
                sprite_item_bg_effect_wood.SetActive(true);
                break;
            case GrainPrintingType.Water:
                sprite_item_bg_effect_water.SetActive(true);
                break;
            case GrainPrintingType.Fire:
                sprite_item_bg_effect_fire.SetActive(true);
                break;
            case GrainPrintingType.Soil:
                sprite_item_bg_effect_soil.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void HideAllEffect()
    {
        sprite_item_bg_effect_gold.SetActive(false);
        sprite_item_bg_effect_wood.SetActive(false);
        sprite_item_bg_effect_water.SetActive(false);
        sprite_item_bg_effect_fire.SetActive(false);
        sprite_item_bg_effect_soil.SetActive(false);
    }
}
