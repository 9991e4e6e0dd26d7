/*
 * A view that holds the town grid's widgets: the fief button, and a button, timer and anchor each
 * for rewards, business and affairs. GetCom fetches each widget from the panel by a "(Type)name"
 * key and casts it with as, so a missing widget or one of the wrong type leaves its field null
 * instead of throwing.
 */
using UnityEngine;

public class TownGridComponent : BaseView
{
    /// <summary>
    /// Container that groups the action buttons below.
    /// </summary>
    public CGrid grid_btn;
    public CButton btn_fief;

    /// <summary>
    /// Reward button with its time label and anchor point.
    /// </summary>
    public CButton btn_reward;
    public CLabel lbl_reward_time;
    public CGameObject go_reward_direct_pos;

    /// <summary>
    /// Business button with its progress bar, time and state labels, and anchor point.
    /// </summary>
    public CButton btn_bussiness;
    public CProgressBar pb_bussiness_time;
    public CLabel lbl_bussiness_time;
    public CLabel lbl_bussiness_state;
    public CGameObject go_bussiness_direct_pos;

    /// <summary>
    /// Affair-event button with its countdown bar and label, assistant icon, name label, effect
    /// anchor and anchor point.
    /// </summary>
    public CButton btn_affair_event;
    public CProgressBar pb_affairCountDown_time;
    public CLabel lbl_affairCountDown_time;
    public CSprite sp_assistant_icon;
    public CLabel lbl_affair_name;
    public CGameObject go_effectAffair_pos;
    public CGameObject go_affair_direct_pos;
    
    /// <summary>
    /// Adds nothing to the base initialization.
    /// </summary>
    public override void Init(CPanel panel)
    {
        base.Init(panel);
    }

    protected override void GetCom()
    {
        // Each key's prefix names the widget type that its cast expects; a renamed panel object
        // must keep the same key string here.
        grid_btn = panel.GetCom("(Grid)grid_btn") as CGrid;
        btn_fief = panel.GetCom("(Button)btn_fief") as CButton;
        btn_reward = panel.GetCom("(Button)btn_reward") as CButton;
        lbl_reward_time = panel.GetCom("(Label)lbl_reward_time") as CLabel;
        go_reward_direct_pos = panel.GetCom("(GameObject)go_reward_direct_pos") as CGameObject;
        btn_bussiness = panel.GetCom("(Button)btn_bussiness") as CButton;
        pb_bussiness_time = panel.GetCom("(ProgressBar)pb_bussiness_time") as CProgressBar;
        lbl_bussiness_time = panel.GetCom("(Label)lbl_bussiness_time") as CLabel;
        lbl_bussiness_state = panel.GetCom("(Label)lbl_bussiness_state") as CLabel;
        go_bussiness_direct_pos = panel.GetCom("(GameObject)go_bussiness_direct_pos") as CGameObject;
        btn_affair_event = panel.GetCom("(Button)btn_affair_event") as CButton;
        pb_affairCountDown_time = panel.GetCom("(ProgressBar)pb_affairCountDown_time") as CProgressBar;
        lbl_affairCountDown_time = panel.GetCom("(Label)lbl_affairCountDown_time") as CLabel;
        sp_assistant_icon = panel.GetCom("(Sprite)sp_assistant_icon") as CSprite;
        lbl_affair_name = panel.GetCom("(Label)lbl_affair_name") as CLabel;
        go_effectAffair_pos = panel.GetCom("(GameObject)go_effectAffair_pos") as CGameObject;
        go_affair_direct_pos = panel.GetCom("(GameObject)go_affair_direct_pos") as CGameObject;
    }

}
