/*
 * A "new system" button on the world UI for one SystemOpenConfigVo. RefreshView sets the config it
 * shows; clicking removes the button and opens SystemOpenMediator for that config. Inside a battle
 * scene with state 3, the refresh is deferred until the player has left the scene.
 */
using UnityEngine;

public class ComponentSystemNewView : BaseComponentView
{
    public CButton btn_systemnew;
    public CSprite sp_icon;
    public CLabel lbl_systemnew;
    public CSprite sp_new;
    public SystemOpenConfigVo curConfigVo;

    protected override void GetCom()
    {
        btn_systemnew = panel.GetCom("(Button)btn_systemnew") as CButton;
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        lbl_systemnew = panel.GetCom("(Label)lbl_systemnew") as CLabel;
        sp_new = panel.GetCom("(Sprite)sp_new") as CSprite;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_systemnew.SetClickDelegate(OnItemClicked);
        // The sweep effect is attached to the "new" sprite as soon as the component is
        // initialised.
        Singleton<EffectManager>.Ins.PlayUiEffect("xingongneng_saoguang", sp_new.tf, sp_new.GetWidget());
    }

    private void OnItemClicked(CButton cb)
    {
        // The button removes itself and the main grid is repositioned before navigating, so the
        // gap closes immediately.
        ComponentManager.Ins.RemoveComponentView(this);
        MediatorManager.Ins.GetBaseMediator<MainMediator>().RepositionGrid();
        //判断是否进战斗场景，搭建方案等临时世界界面
        if (MediatorManager.Ins.isBattleMediator)
        {
            // Inside a battle view the lighting state is switched off first on both branches.
            BattleData.Ins.IsLightingState = false;
            if (BattleMgr.Ins.curSceneState == 3)
            {
                // In scene state 3 the refresh is subscribed to the system-open manager's event
                // and a leave-scene request is sent, instead of opening the world view directly.
                SystemOpenMgr.Ins.ClickSysOpenNewOnBattle += RefreshSysOpenUI;
                BattleData.Ins.SendPlayerLeaveSceneReq(0);
            }
            else
            {
                MediatorManager.Ins.OpenWorld();
                MediatorManager.Ins.GetBaseMediator<SystemOpenMediator>().RefreshUI(curConfigVo);
            }
        }
        else
        {
            MediatorManager.Ins.OpenWorld();
            MediatorManager.Ins.GetBaseMediator<SystemOpenMediator>().RefreshUI(curConfigVo);
        }
    }

    private void RefreshSysOpenUI()
    {
        // Waits one second on a one-shot timer before refreshing the system-open view, using the
        // config stored at click time.
        TimerMgr.Ins.AddTimer((arg) => { MediatorManager.Ins.GetBaseMediator<SystemOpenMediator>().RefreshUI(curConfigVo); }, 1f, TimerMgr.eTaskType.OneTime);
    }

    public void RefreshView(SystemOpenConfigVo curConfigVo)
    {
        // RefreshView must run before a click, because the click handlers read curConfigVo.
        this.curConfigVo = curConfigVo;
        sp_icon.SetSpriteName(curConfigVo.icon);
        lbl_systemnew.Text = curConfigVo.name;
    }
}
