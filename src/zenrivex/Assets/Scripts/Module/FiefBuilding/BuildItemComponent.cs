/*
 * One production building tile in the fief building list. RefreshItem fills it from the production
 * config row and the player's level. UpdateUI maps the building's stored state to the status
 * label, the progress bar and the gray tint, and UpdateCountDownTime drives the timer. All three
 * read the shared FiefBuildingData entry for the tile's id, and RefreshItem may write a lock state
 * into it. Clicking asks FiefBuildingMediator to select this tile.
 */
using UnityEngine;

public class BuildItemComponent : BaseComponentView
{
    public CButton btn_item;                 // 按钮
    public CSprite sp_item_border;           // 物品的边框
    public CSprite sp_reward_image;          // 物品
    public CLabel lbl_build_state;           // 建造状态
    public CSprite sp_build_statebg;         // 状态背景
    public CLabel lbl_build_name;            // 建造名称
    public CProgressBar time_hp;             // 时间
    public CLabel lbl_time;                  // 时间数值
    public CSprite sp_selected_icon;         // 被选中

    public CSprite sp_redPoint;

    /// <summary>
    /// The tile's config id, set by RefreshItem once its config row is found. The click and the
    /// countdown both use it.
    /// </summary>
    private int itemID;

    protected override void GetCom()
    {
        btn_item = panel.GetCom("(Button)btn_item") as CButton;
        sp_item_border = panel.GetCom("(Sprite)sp_item_border") as CSprite;
        sp_reward_image = panel.GetCom("(Sprite)sp_reward_image") as CSprite;
        lbl_build_state = panel.GetCom("(Label)lbl_build_state") as CLabel;
        lbl_build_name = panel.GetCom("(Label)lbl_build_name") as CLabel;
        time_hp = panel.GetCom("(ProgressBar)time_hp") as CProgressBar;
        lbl_time = panel.GetCom("(Label)lbl_time") as CLabel;
        sp_selected_icon = panel.GetCom("(Sprite)sp_selected_icon") as CSprite;
        sp_build_statebg = panel.GetCom("(Sprite)sp_build_statebg") as CSprite;
        sp_redPoint = panel.GetCom("(Sprite)sp_redPoint") as CSprite;
    }

    public override void InitFontSettingKorea()
    {
        // For Korean text the state label is fixed at 88 wide and grows in height instead of
        // running sideways.
        var label = lbl_build_state.Go.GetComponent<UILabel>();

        label.overflowMethod = UILabel.Overflow.ResizeHeight;
        label.width = 88;
        lbl_build_state.FontSize = 14;
    }

    public void BtnClickItem(CButton resource)
    {
        // The mediator handles selection and receives this tile's config id. The assistant step
        // check runs afterwards.
        MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().RefreshSelectedUI(itemID);
        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.MaxLevelMine, 0f);
    }

    public void UpdateCountDownTime(float deltaTime)
    {
        if (FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(itemID))
        {
            // Draws the time left before this call's deltaTime is taken off. Progress is elapsed
            // time over total, so 150 left of 600 gives 0.75.
            float currentTime = FiefBuildingData.Ins.dicNDItem_Vo[itemID].curCountDownTime;
            int totleTime = FiefBuildingData.Ins.dicNDItem_Vo[itemID].configVo.time;
            lbl_time.Text = GameUtil.GetTimeString((int)currentTime);
            time_hp.SetValue((totleTime - currentTime) / totleTime);
            FiefBuildingData.Ins.dicNDItem_Vo[itemID].curCountDownTime -= deltaTime;
        }
    }

    //  刷新初次打开的ui
    public void RefreshItem(int configId)
    {
        var ndItemConfigVo = ConfigManager.Ins.Get<ProductionConfigVo>(configId);
        // A missing config row returns before anything is set, itemID included, so the tile keeps
        // whatever it showed before.
        if(ndItemConfigVo == null)
        {
            return;
        }
        lbl_build_name.Text = ndItemConfigVo.name;
        // The frame values listed in the switch pick the border "border_ty_0001_0" plus the frame,
        // so frame 3 gives "border_ty_0001_03". Any other value keeps the current border.
        switch ((ItemFrameType)ndItemConfigVo.frame)
        {
            case ItemFrameType.NormalType:
            case ItemFrameType.GreenType:
            case ItemFrameType.BlueType:
            case ItemFrameType.PurpleType:
            case ItemFrameType.YellowType:
            case ItemFrameType.RedType:
                sp_item_border.SetSpriteName(string.Format("border_ty_0001_0{0}",ndItemConfigVo.frame));
                break;
        }
        time_hp.SetActive(false);
        itemID = configId;
        RoleMessageVo roleData = RoleData.Ins.GetCurRole();
        if (roleData == null)
        {
            return;
        }
        // A player below the required level sees the tile locked and grayed, with text 78 given
        // the level. If a server message exists, its state is overwritten to lock, so UpdateUI
        // later shows the tile as locked too.
        if (RoleData.Ins.GetCurRole().level < ndItemConfigVo.level)
        {
            if (FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(configId) && FiefBuildingData.Ins.dicNDItem_Vo[configId].messageVo != null)
            {
                FiefBuildingData.Ins.dicNDItem_Vo[configId].messageVo.state = (int)BuildStateType.STATE_LOCK;
            }
            sp_reward_image.SetSpriteName(ndItemConfigVo.icon);
            time_hp.SetActive(false);
            lbl_build_state.Text = Language.GetTextByLanguageId(78, ndItemConfigVo.level);
            lbl_build_state.SetColor(Const.ColorGray2);
            lbl_build_state.SetActive(true);
            sp_build_statebg.SetSpriteColor(Const.ColorGray2);
            sp_reward_image.SetSpriteColor(Const.ColorGray2);
            sp_item_border.SetSpriteColor(Const.ColorGray2);
        }
        else
        {
            // Once the level is met, only tiles that have a data entry get an icon and the state
            // display.
            if (FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(configId))
            {
                sp_reward_image.SetSpriteName(ndItemConfigVo.icon);
                UpdateUI(configId);
            }
        }
    }

    /// <summary>
    /// The parameter hides the itemID field. This method reads the data entry and config row for
    /// the id passed in, and does nothing when there is no message.
    /// </summary>
    public void UpdateUI(int itemID)
    {
        if (FiefBuildingData.Ins.dicNDItem_Vo.ContainsKey(itemID))
        {
            ProductionConfigVo productionConfigVo = ConfigManager.Ins.Get<ProductionConfigVo>(itemID);
            FiefBuildingVo itemData = FiefBuildingData.Ins.dicNDItem_Vo[itemID];
            

            if (itemData.messageVo != null)
            {
                // States other than these four leave the bar and label as they were, but the tint
                // below still resets to white.
                if (itemData.messageVo.state == (int)BuildStateType.STATE_VERIFY)
                {
                    time_hp.SetActive(false);
                    lbl_build_state.SetActive(false);
                }
                else if (itemData.messageVo.state == (int)BuildStateType.STATE_COLLECTING)
                {
                    time_hp.SetActive(true);
                    lbl_build_state.Text = Language.GetTextByLanguageId(245);
                    lbl_build_state.SetColor(Const.white3TextColor);
                    lbl_build_state.SetActive(true);
                }
                else if (itemData.messageVo.state == (int)BuildStateType.STATE_COLLECT)
                {
                    time_hp.SetActive(false);
                    lbl_build_state.Text = Language.GetTextByLanguageId(246);
                    lbl_build_state.SetColor(Const.greenTextColor);
                    lbl_build_state.SetActive(true);
                }
                else if (itemData.messageVo.state == (int)BuildStateType.STATE_LOCK)
                {
                    time_hp.SetActive(false);
                    lbl_build_state.Text=Language.GetTextByLanguageId(78, productionConfigVo.level);
                    lbl_build_state.SetColor(Const.ColorGray2);
                    lbl_build_state.SetActive(true);
                }
                
                // Only the lock state grays the three sprites. Every other state restores white,
                // which undoes RefreshItem's lock tint.
                bool isShowGray = itemData.messageVo.state == (int)BuildStateType.STATE_LOCK; ;
                
                sp_build_statebg.SetSpriteColor(isShowGray ? Const.ColorGray2 : Color.white);
                sp_reward_image.SetSpriteColor(isShowGray ? Const.ColorGray2 : Color.white);
                sp_item_border.SetSpriteColor(isShowGray ? Const.ColorGray2 : Color.white);
            }
        }
    }

    public void RefreshSelectUI(bool isShow)
    {
        sp_selected_icon.SetActive(isShow);
    }
}
