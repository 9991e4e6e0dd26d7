/*
 * Animated entity that shows a player's level, name and a count in a HUD view anchored to the
 * model's head and center bind points. Init fills the labels from the role message. Update
 * re-projects positions each frame and writes generalCount. DoClear returns the view to
 * ComponentManager.
 */
using UnityEngine;
public class PositionPlayerFlag : AnimationEntity
{
    public FightRoleMessageVo fightRoleMessageVo;

    public int generalCount;

    private Transform tfBindHead;

    private Transform tfBindCenter;

    private Vector3 worldPosition;

    private ComponentPositionPlayerFlagInfoView view;

    public PositionPlayerFlag()
    {
    }

    public void Init(GameObject go, FightRoleMessageVo messageVo)
    {
        this.InitAnim(go);
        this.fightRoleMessageVo = messageVo;
        // With a null message no view is created, so Update and SyncPosition do nothing.
        if (this.fightRoleMessageVo != null)
        {
            if (this.view == null)
            {
                this.view = ComponentManager.Ins.GetComponentView<ComponentPositionPlayerFlagInfoView>();
                UITool.AddChild(this.view.go, UIRootManager.Ins.panelHud);
                this.tfBindHead = this.GetBindPointTransform(EBindPoint.head);
                this.tfBindCenter = this.GetBindPointTransform(EBindPoint.center);
                this.SyncPosition();
            }
            this.view.go.name = "PositionPlayerFlag:" + this.fightRoleMessageVo.rolename;
            this.view.lbl_role_level.Text = this.fightRoleMessageVo.level.ToString();
            this.view.lbl_role_name.Text = this.fightRoleMessageVo.rolename;
            // The count label starts empty, and the first Update overwrites it with generalCount.
            this.view.lbl_general_count.Text = string.Empty;
        }
    }

    public override void Update(float deltaTime)
    {
        if (this.view == null)
        {
            return;
        }
        this.SyncPosition();
        this.view.lbl_general_count.Text = this.generalCount.ToString();
    }

    private void SyncPosition()
    {
        if (this.view == null)
        {
            return;
        }
        this.view.go_role_info.tf.position = CameraMgr.Ins.WorldPointToNGUI(this.tfBindHead.position);
        this.view.lbl_general_count.tf.position = CameraMgr.Ins.WorldPointToNGUI(this.tfBindCenter.position);
    }

    public override void ForceRemove()
    {
        this.DoClear();
        this.Release();
    }

    public void DoClear()
    {
        if (this.view != null)
        {
            // The view is nulled after release so later Update and SyncPosition calls return
            // early.
            ComponentManager.Ins.RemoveComponentView(this.view);
            this.view = null;
        }
        this.isRemove = true;
    }
}
