/*
 * Drives one entry that opens a feature window and then leaves the battle or instance result
 * screen. RefreshUI stores a type and sets the entry's icon and caption. BtnClick later reads that
 * stored type, checks the role's level against the configured unlock level and, if allowed, opens
 * the matching window and then calls OpenUI. isInsType selects how OpenUI leaves: it either closes
 * and reopens through the instance result mediator or exits the battle scene.
 */
using UnityEngine;

public class ComponentInsFailItemView : BaseComponentView
{
    public CButton btn_item_icon;
    public CLabel lbl_item_num;
    /// <summary>
    /// Set only by RefreshUI. If RefreshUI was never called, it stays 0, which BtnClick treats as
    /// GeneralType.
    /// </summary>
    private int curType;
    public bool isInsType = true; //默认是副本类型

    public ComponentInsFailItemView()
    {
    }

    protected override void GetCom()
    {
        btn_item_icon = panel.GetCom("(Button)btn_item_icon") as CButton;
        lbl_item_num = panel.GetCom("(Label)lbl_item_num") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);

        // Init resets the flag to true, so a caller that wants the battle-exit path must set
        // isInsType to false after Init.
        isInsType = true;
    }

    public void OpenUI()
    {
        if (isInsType)
        {
            MediatorManager.Ins.GetBaseMediator<InstanceBattleResultMediator>().CloseAndOpen();
        }
        else
        {
            //退出战斗并发送消息请求
            BattleData.Ins.IsLightingState = false;
            // The lighting state is cleared before either exit. In the guide-war scene state a
            // leave-scene request is sent with argument 0; otherwise the world view opens
            // directly.
            if (BattleMgr.Ins.curSceneState == (int)BattleSceneState.Guidewar)
            {
                BattleData.Ins.SendPlayerLeaveSceneReq(0);
            }
            else
            {
                MediatorManager.Ins.OpenWorld();
            }
        }
    }

    public void BtnClick(CButton source)
    {
        // Every branch follows one pattern: the current role must exist and reach the unlock level
        // from CurConfigManager. On success the target window opens first and OpenUI then leaves
        // the result screen; otherwise a tip with the branch's language text is shown and nothing
        // else changes. A curType outside 0–4 does nothing.
        if (curType == (int)UpPropertyType.GeneralType)
        {
            if (RoleData.Ins.GetCurRole() != null &&
                RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.GeneralOpenPlayerLevel)
            {
                MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Open();
                OpenUI();
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(101));
            }
        }
        else if (curType == (int)UpPropertyType.StrategicsType)
        {
            if (RoleData.Ins.GetCurRole() != null &&
                RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.StrategicsOpenPlayerLevel)
            {
                MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().Open();
                OpenUI();
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(102));
            }
        }
        else if (curType == (int)UpPropertyType.EquipType)
        {
            if (RoleData.Ins.GetCurRole() != null &&
                RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.EquipOpenPlayerLevel)
            {
                MediatorManager.Ins.GetBaseMediator<EquipMediator>().Open();
                OpenUI();
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(103));
            }
        }
        else if (curType == (int)UpPropertyType.GemType)
        {
            if (RoleData.Ins.GetCurRole() != null &&
                RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.GemOpenPlayerLevel)
            {
                MediatorManager.Ins.GetBaseMediator<GemMediator>().Open();
                OpenUI();
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(104));
            }
        }
        else if (curType == (int)UpPropertyType.RecruitType)
        {
            if (RoleData.Ins.GetCurRole() != null &&
                RoleData.Ins.GetCurRole().level >= CurConfigManager.Ins.TavernOpenPlayerLevel)
            {
                MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                OpenUI();
            }
            else
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(105));
            }
        }
    }

    public void RefreshUI(int type)
    {
        // curType is stored before the branch, so an unknown type is still kept while the icon and
        // caption stay as they were.
        curType = type;
        if (type == (int)UpPropertyType.GeneralType)
        {
            btn_item_icon.SetSpriteName("icon_zz_0005_01");
            lbl_item_num.Text = Language.GetTextByLanguageId(106);
        }
        else if (type == (int)UpPropertyType.StrategicsType)
        {
            btn_item_icon.SetSpriteName("icon_zz_0006_01");
            lbl_item_num.Text = Language.GetTextByLanguageId(107);
        }
        else if (type == (int)UpPropertyType.EquipType)
        {
            btn_item_icon.SetSpriteName("icon_zz_0007_01");
            lbl_item_num.Text = Language.GetTextByLanguageId(108);
        }
        else if (type == (int)UpPropertyType.GemType)
        {
            btn_item_icon.SetSpriteName("icon_zz_0008_01");
            lbl_item_num.Text = Language.GetTextByLanguageId(109);
        }
        else if (type == (int)UpPropertyType.RecruitType)
        {
            btn_item_icon.SetSpriteName("icon_zz_0010_01");
            lbl_item_num.Text = Language.GetTextByLanguageId(110);
        }
    }

    //装备类型(0:武将，1:策略，2:装备，3:宝石，4:招贤)
    private enum UpPropertyType
    {
        /// <summary>
        /// The values are compared as ints against curType and against the type passed to
        /// RefreshUI, so they must match what callers pass.
        /// </summary>
        GeneralType = 0,
        StrategicsType = 1,
        EquipType = 2,
        GemType = 3,
        RecruitType = 4,
    }
}
