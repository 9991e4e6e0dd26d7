/*
 * Shows a floating combat number over a creature. Init resets position and age, then picks pivot,
 * rise speed and font size by creature type. It sets text and colors by hurt type: recover, crit,
 * thorns, or anything else shown as plain damage. Update then lifts the label each frame and
 * accumulates lifeTime for the caller to read. Soldiers get smaller fonts and a slower rise than
 * other creature types.
 */
using UnityEngine;
//飘血
public class ComponentHudView : BaseComponentView
{
    public CLabel lbl_hud;//伤害值Label
    public int hpSign;//伤害值的符号，用于区分正负血量显示的字体颜色
    public float lifeTime;
    private Vector3 pos = Vector3.zero;
    private float speed = 20;

    protected override void GetCom()
    {
        lbl_hud = panel.GetCom("(Label)lbl_hud") as CLabel;
    }
    //初始化Hud
    public void Init(HudVo vo, ECreatureInfoType eCreacreatureInfoType)
    {
        // Reset so that a repeated Init starts the number from zero rather than where the previous
        // one ended.
        pos = Vector3.zero;
        lifeTime = 0;
        // City wall numbers anchor on their right edge; all other numbers are centered.
        lbl_hud.uiLabel.pivot = eCreacreatureInfoType == ECreatureInfoType.instanceCityWall ? UIWidget.Pivot.Right : UIWidget.Pivot.Center;
        lbl_hud.tf.localPosition = Vector3.zero;
        // Rise speed in local units per second: 20 for soldiers, 60 for every other type.
        speed = eCreacreatureInfoType == ECreatureInfoType.soldier ? 20 : 60;

        //恢复
        if (vo.hurtVo.eHurtType == EHurtType.recover)
        {
            lbl_hud.FontSize = eCreacreatureInfoType == ECreatureInfoType.soldier ? 16 : 18;
            lbl_hud.Text = "+" + vo.hurtVo.damage;
            lbl_hud.uiLabel.gradientTop = Color.white;
            lbl_hud.uiLabel.gradientBottom = Color.white;
            lbl_hud.Color = Const.GetColor("5cea59");
        }
        //暴击
        else if (vo.hurtVo.eHurtType == EHurtType.crit)
        {
            lbl_hud.FontSize = eCreacreatureInfoType == ECreatureInfoType.soldier ? 20 : 22;
            lbl_hud.Text = "-" + vo.hurtVo.damage;
            lbl_hud.uiLabel.gradientTop = Const.GetColor("fff380");
            lbl_hud.uiLabel.gradientBottom = Const.GetColor("dc4f17");
            lbl_hud.Color = Color.white;
        }
        //反伤
        else if (vo.hurtVo.eHurtType == EHurtType.thorns)
        {
            lbl_hud.FontSize = eCreacreatureInfoType == ECreatureInfoType.soldier ? 20 : 22;
            // The thorns text joins a localized prefix with the damage through
            // GameUtil.SpliceString; no minus sign is added here.
            lbl_hud.Text = GameUtil.SpliceString(Language.GetTextByLanguageId(629), vo.hurtVo.damage.ToString());
            lbl_hud.uiLabel.gradientTop = Const.GetColor("fff380");
            lbl_hud.uiLabel.gradientBottom = Const.GetColor("dc4f17");
            lbl_hud.Color = Const.GetColor("FFA5A5");
        }
        else // NoCommon
        {
            lbl_hud.FontSize = eCreacreatureInfoType == ECreatureInfoType.soldier ? 16 : 18;
            int n = vo.hurtVo.HurtNum;
            // A hit count above 1 appends a multiplier: damage 120 with HurtNum 3 shows -120 x3,
            // while 0 or 1 shows just -120.
            if (n > 1)
            {
                lbl_hud.Text = "-" + vo.hurtVo.damage + " x" + n;
            }
            else
            {
                lbl_hud.Text = "-" + vo.hurtVo.damage;
            }
            lbl_hud.uiLabel.gradientTop = Color.white;
            lbl_hud.uiLabel.gradientBottom = Color.white;
            lbl_hud.Color = Const.GetColor("e92d2d");
        }
    }

    public void Update(float deltaTime)
    {
        // At speed 60, half a second of frames lifts the label 30 units; the position is rewritten
        // from pos each frame rather than added to the transform.
        lifeTime += deltaTime;
        pos.y += speed * deltaTime;
        go.transform.localPosition = pos;
    }
}
