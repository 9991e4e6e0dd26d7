/*
 * View component for one map entity. Init runs the base setup, then looks up the entity button and
 * the name label by their panel paths.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;

public class MapEntityView : BaseComponentView
{
	public CButton btn_entity;
    public CLabel lbl_name;

    public int entityUid;
    public Vector3 position;
	public EEntityType entityType;

	public override void Init(CPanel panel)
	{
		base.Init(panel);
		btn_entity = panel.GetCom("(Button)btn_entity") as CButton;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
    }
}
