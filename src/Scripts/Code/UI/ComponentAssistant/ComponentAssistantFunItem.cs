/*
 * One row in the assistant's function list, showing a system from SysUnLockConfigVo with its icon,
 * name, unlock level and description. RefreshFunItem compares the role's level with the unlock
 * level to colour the row and enable the jump button, and records the config and the unlock state.
 * OnGotoClicked and SetName read those, so both do nothing until RefreshFunItem has run with a
 * non-null config.
 */
using UnityEngine;

public class ComponentAssistantFunItem : BaseComponentView
{
    public CSprite sp_icon;
    public CLabel lbl_name;
    public CLabel lbl_unlock_level;
    public CLabel lbl_nameLabel;
    public CLabel lbl_describe;
    public CButton btn_goto;
    /// <summary>
    /// Colour used for the level and name labels once the function is unlocked.
    /// </summary>
    private Color color_green = Const.GetColor("2AF00F");
    public SysUnLockConfigVo configVo;
    public bool isUnLock = false;

    protected override void GetCom()
    {
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_unlock_level = panel.GetCom("(Label)lbl_unlock_level") as CLabel;
        lbl_nameLabel = panel.GetCom("(Label)lbl_nameLabel") as CLabel;
        lbl_describe = panel.GetCom("(Label)lbl_describe") as CLabel;
        btn_goto = panel.GetCom("(Button)btn_goto") as CButton;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_goto.SetClickDelegate(OnGotoClicked);
    }

    public override void InitFontSettingKorea()
    {
        // Korean text gets a smaller description font.
        lbl_describe.FontSize = 18;
    }

    private void OnGotoClicked(CButton cb)
    {
        if (configVo == null)
        {
            return;
        }
        // The assistant window is closed before navigating so the target view is not opened
        // underneath it.
        MediatorManager.Ins.GetBaseMediator<AssistantMediator>().Close();
        string mediatorName = configVo.mediatorname;
        // These two targets first switch to the building or world view; any other name goes
        // straight to the lookup below.
        switch (mediatorName)
        {
            case "BuildingBuildMediator":
                MediatorManager.Ins.OpenBuilding();
                break;
            case "FiefBuildingMediator":
                MediatorManager.Ins.OpenWorld();
                break;
        }
        // The mediator is looked up by its configured name. A name with no match logs an error and
        // nothing opens.
        BaseMediator baseMediator = MediatorManager.Ins.GetBaseMediator(configVo.mediatorname);
        if (baseMediator != null)
        {
            baseMediator.Open();
            // Config id 13 also selects the banquet tab after the recruit view opens.
            if (configVo.id == 13)
            {
                MediatorManager.Ins.GetBaseMediator<RecruitMediator>().SetTab(ERecruitType.banquet);
            }
        }
        else
        {
            LogUtil.LogError_sys("界面名称配置错误：" + configVo.mediatorname);
        }
    }

    public void RefreshFunItem(SysUnLockConfigVo configVo)
    {
        if (configVo == null)
        {
            return;
        }
        this.configVo = configVo;
        int unlock_level = configVo.level_unlock;
        sp_icon.SetSpriteName(configVo.icon);
        // Icon scale is the configured scale multiplied by 1.2.
        sp_icon.tf.localScale = 1.2f * configVo.iconScale;
        lbl_name.Text = configVo.name;
        lbl_unlock_level.Text = unlock_level.ToString();
        lbl_describe.Text = configVo.describe;
        int role_level = RoleData.Ins.GetCurRole().level;
        // The jump button is shown only when jump is non-zero; its enabled state then follows the
        // unlock check below.
        bool canGoto = configVo.jump != 0;
        btn_goto.SetActive(canGoto);
        // Unlocked when the role level meets or exceeds the unlock level; for example, unlock
        // level 15 with role level 20 gives a coloured row and an enabled button.
        if (role_level >= unlock_level)
        {
            isUnLock = true;
            sp_icon.SetSpriteColor(Color.white);
            lbl_unlock_level.SetColor(color_green);
            lbl_nameLabel.SetColor(color_green);
            if (canGoto)
            {
                btn_goto.SetEnable(true);
            }
        }
        else
        {
            isUnLock = false;
            sp_icon.SetSpriteColor(Color.grey);
            lbl_unlock_level.SetColor(Color.grey);
            lbl_nameLabel.SetColor(Color.grey);
            if (canGoto)
            {
                btn_goto.SetEnable(false);
            }
        }
    }

    /// <summary>
    /// Builds the GameObject name from a "00" (unlocked) or "11" (locked) prefix plus the sort
    /// value padded to two digits. Unlocked with sort 5 gives "0005"; locked with sort 12 gives
    /// "1112". Compared as strings, these names put unlocked rows first, then order by sort.
    /// </summary>
    public void SetName()
    {
        if (configVo == null)
        {
            return;
        }
        if (isUnLock)
        {
            go.name = "00";
        }
        else
        {
            go.name = "11";
        }
        int index = configVo.sort;
        go.name += index > 9 ? index.ToString() : string.Format("0{0}", index);
    }
}
