/*
 * Scene entity that keeps its portal config, adopts the given object's transform and renames it,
 * while Update does nothing.
 */
using UnityEngine;
public class Portal : SceneEntity
{
    public PortalConfigVo portalConfigVo;

    public Portal()
    {
    }

    public void Init(PortalConfigVo vo, GameObject go)
    {
        this.portalConfigVo = vo;
        this.tf = go.transform;
        go.name = this.portalConfigVo.name;
    }

    public override void Update(float deltaTime)
    {
    }
}
