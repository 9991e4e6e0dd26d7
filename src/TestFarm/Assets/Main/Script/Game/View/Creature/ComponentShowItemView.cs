/*
 * Shows a floating dropped-item label. GetCom binds the name and count labels. Init stores hpSign
 * and resets age and position. Update lifts the view at 80 units per second while counting
 * lifeTime.
 */
using UnityEngine;
//显示掉落道具
public class ComponentShowItemView : BaseComponentView
{
    public CLabel lbl_show_item;
    public CLabel lbl_show_item_num;
    public float lifeTime;
    private Vector3 pos = Vector3.zero;
    public int hpSign;
    private float speed = 80;
    protected override void GetCom()
    {
        lbl_show_item = panel.GetCom("(Label)lbl_show_item") as CLabel;
        lbl_show_item_num = panel.GetCom("(Label)lbl_show_item_num") as CLabel;
    }
    public void Init(int hpSign = 0)
    {
        this.hpSign = hpSign;
        // Reset so that a repeated Init restarts the rise from zero.
        pos = Vector3.zero;
        lifeTime = 0;
    }

    public void Update(float deltaTime)
    {
        lifeTime += deltaTime;
        pos.y += speed * deltaTime;
        go.transform.localPosition = pos;
    }
}
