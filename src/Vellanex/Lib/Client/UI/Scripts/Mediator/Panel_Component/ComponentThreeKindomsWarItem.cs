/*
 * Shows one war-line tab: its icon and name from InstanceWarTypeConfigVo, whether the current
 * role's level opens it, and how many of its stages are unlocked. RefreshItem stores the id in
 * curId and drives both sub-refreshes. A tap forwards curId to
 * ThreeKindomsWarMediator.RefreshBySelectID. Progress comes from the last unlocked scene id that
 * ThreeKindomsWarData holds for the line, converted to a stage count by GetProgressValue.
 */
using UnityEngine;

public class ComponentThreeKindomsWarItem : BaseComponentView {

    public CButton btn_tag;
    public CSprite sp_select_icon;
    public CSprite sp_tag;
    public CLabel lbl_name;
    public CLabel lbl_progress;
    public CLabel lbl_open_level;

    /// <summary>
    /// Id of the InstanceWarTypeConfigVo this item shows. It is set only by RefreshItem when the
    /// config exists, and is read by the click handler and by RefreshOpenStateUI.
    /// </summary>
    public int curId;

    protected override void GetCom() {
        btn_tag = panel.GetCom("(Button)btn_tag") as CButton;
        sp_select_icon = panel.GetCom("(Sprite)sp_select_icon") as CSprite;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
        lbl_open_level = panel.GetCom("(Label)lbl_open_level") as CLabel;
        sp_tag = panel.GetCom("(Sprite)sp_tag") as CSprite;
    }

    public override void Init(CPanel panel) {
        base.Init(panel);
        btn_tag.SetClickDelegate(BtnClickTag);
        btn_tag.StateColor(false);
        // This is the same RGB value that RefreshOpenStateUI gives lbl_progress when the line is
        // open.
        lbl_open_level.SetColor(new Color(0.99215686f, 0.77254903f, 0f));
    }

    public override void InitFontSettingKorea() {
        lbl_open_level.FontSize = 15;
        // Only x changes, to 40; y and z are copied from the current position.
        lbl_open_level.tf.localPosition = new Vector3(40, lbl_open_level.tf.localPosition.y, lbl_open_level.tf.localPosition.z);
    }

    private void BtnClickTag(CButton resource) {
        MediatorManager.Ins.GetBaseMediator<ThreeKindomsWarMediator>().RefreshBySelectID(curId);
    }
    public void RefreshItem(int id, bool isSelect) {
        // An unknown id returns without touching curId or any widget.
        InstanceWarTypeConfigVo config = ConfigManager.Ins.Get<InstanceWarTypeConfigVo>(id);
        if(config != null) {
            curId = id;
            sp_select_icon.SetActive(isSelect);
            sp_tag.SetSpriteName(config.icon);
            lbl_name.Text = config.name;
            RefreshProgressUI(id);
            RefreshOpenStateUI();
        }
    }

    public void RefreshOpenStateUI() {
        InstanceWarTypeConfigVo config = ConfigManager.Ins.Get<InstanceWarTypeConfigVo>(curId);
        if(config != null) {
            RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
            // A missing current role is treated like a level below openlevel, so the line shows as
            // locked.
            if(roleMessageVo != null && roleMessageVo.level >= config.openlevel) {
                lbl_open_level.SetActive(false);
                sp_tag.SetSpriteColor(Color.white);
                lbl_progress.SetColor(new Color(0.99215686f, 0.77254903f, 0f));
            } else {
                lbl_open_level.SetActive(true);
                lbl_open_level.Text = Language.GetTextByLanguageId(78, config.openlevel);
                sp_tag.SetSpriteColor(Color.grey);
                lbl_progress.SetColor(Color.grey);
            }
        }
    }

    public void RefreshProgressUI(int warId) {
        InstanceWarTypeConfigVo configTypeVo = ConfigManager.Ins.Get<InstanceWarTypeConfigVo>(warId);
        if(configTypeVo != null) {
            DupWarInfoMessageVo dupWarInfoMessageVo = ThreeKindomsWarData.Ins.curLastUnlockDupWarInfoVo;
            if (dupWarInfoMessageVo != null) {
                if(warId == 1) {
                    // The maximum counts six stages per battlefield, so with number = 3 the label
                    // reads value/18.
                    int value = GetProgressValue(dupWarInfoMessageVo.lastUnlockMainTaskId1, configTypeVo.number * 6);
                    // A negative value is logged and the previous label text is kept.
                    if(value>=0) {
                        lbl_progress.Text = value + "/" + (configTypeVo.number * 6);
                    } else {
                        LogUtil.Log_debug("三国战役进度出错，战线id：" + warId);
                    }
                }else if(warId == 2) {
                    int value = GetProgressValue(dupWarInfoMessageVo.lastUnlockMainTaskId2, configTypeVo.number * 6);
                    if (value >= 0) {
                        lbl_progress.Text = value + "/" + (configTypeVo.number * 6);
                    }else {
                        LogUtil.Log_debug("三国战役进度出错，战线id：" + warId);
                    }
                }else if(warId == 3) {
                    int value = GetProgressValue(dupWarInfoMessageVo.lastUnlockMainTaskId3, configTypeVo.number * 6);
                    if (value >= 0) {
                        lbl_progress.Text = value + "/" + (configTypeVo.number * 6);
                    }else {
                        LogUtil.Log_debug("三国战役进度出错，战线id：" + warId);
                    }
                }else {
                    LogUtil.Log_debug("战线id出错");
                }
            }
        }
    }

    /// <summary>
    /// sceneId 0 means nothing is unlocked and yields 0. Otherwise the last three digits are taken:
    /// the hundreds digit counts 1-based groups of six and the rest is the position. For example,
    /// 12304 → 304 → (3 - 1) * 6 + 4 = 16. A remainder below 100, such as 1005 → 5 → -1, gives a
    /// negative result, which the caller logs. Results above maxValue are clamped to it.
    /// </summary>
    private int GetProgressValue(int sceneId, int maxValue) {
        int number = 0;
        if (sceneId == 0) {
            number = 0;
        } else {
            int chapter = sceneId % 1000;
            number = (chapter / 100 - 1) * 6 + chapter % 100;
        }
        if (number > maxValue) {
            number = maxValue;
        }
        return number;
    }
}
