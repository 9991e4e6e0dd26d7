/*
 * A scene entity for a military flag in battle, with a HUD label showing the owner's name, level
 * and general count. Init creates the HUD view once and finds the head and center bind points.
 * Update projects both points into NGUI space each frame and writes generalCount. DoClear returns
 * the view to ComponentManager and marks the entity removed; ForceRemove also releases it.
 */
using UnityEngine;

public class BattleMilitaryFlag : AnimationEntity
{
    public MilitiaryFlagMessageVo militiaryFlagMessageVo;

    public int generalCount = 0;

    Transform tfBindHead;
    Transform tfBindCenter;
    Vector3 worldPosition;

    ComponentPositionPlayerFlagInfoView view;

    public int index = 0;

    public BattleMilitaryFlag()
    { }

    public void Init(GameObject go, MilitiaryFlagMessageVo messageVo)
    {
        this.InitAnim(go);

        this.militiaryFlagMessageVo = messageVo;

        // A null message creates no view, so Update and SyncPosition then do nothing.
        if(militiaryFlagMessageVo != null)
        {
            // On a repeat Init, the existing view is reused and only its text is refreshed.
            if(view == null)
            {
                view = ComponentManager.Ins.GetComponentView<ComponentPositionPlayerFlagInfoView>();
                UITool.AddChild(view.go, UIRootManager.Ins.panelHud);

                tfBindHead = GetBindPointTransform(EBindPoint.head);
                tfBindCenter = GetBindPointTransform(EBindPoint.center);

                SyncPosition();
            }

            view.go.name = "PositionPlayerFlag:" + militiaryFlagMessageVo.name;
            view.lbl_role_name.Text = militiaryFlagMessageVo.name;
            view.lbl_role_level.Text = militiaryFlagMessageVo.level.ToString();
            // The count label starts hidden. Update writes its text but does not show it.
            view.lbl_general_count.SetActive(false);
        }
    }
    
    public override void Update(float deltaTime)
    {
        if (view == null)
            return;

        SyncPosition();
        view.lbl_general_count.Text = generalCount.ToString();
    }

    void SyncPosition()
    {
        if (view == null)
            return;

        // Both HUD parts follow their bind points: the info follows the head, and the count
        // follows the center.
        view.go_role_info.tf.position = CameraMgr.Ins.WorldPointToNGUI(this.tfBindHead.position);
        view.lbl_general_count.tf.position = CameraMgr.Ins.WorldPointToNGUI(this.tfBindCenter.position);
    }

    public override void ForceRemove()
    {
        DoClear();
        Release();
    }

    public void DoClear()
    {
        if (view != null)
        {
            ComponentManager.Ins.RemoveComponentView(view);
            view = null;
        }

        isRemove = true;
    }
}
