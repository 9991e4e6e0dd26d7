/*
 * Shows one VIP benefit line. UpdateUI loads a CurConfigConfigVo by txtId and replaces every "%s"
 * in its parameter with str, so "x%s" with "5" becomes "x5". If the config is missing, the label
 * keeps its old text.
 */
using UnityEngine;
using System;
/// <summary>
/// 单项vip功能备注
/// </summary>
public class ComponentVipTipItem : BaseComponentView
{
    public CLabel lbl_tip;
    protected override void GetCom()
    {
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
    }
    public override void InitFontSettingKorea()
    {
        lbl_tip.FontSize = 22;
    }
    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="txtId">文本id</param>
    /// <param name="str">拼接参数</param>
    public void UpdateUI(int txtId, String str)
    {
        CurConfigConfigVo cconfig = ConfigManager.Ins.Get<CurConfigConfigVo>(txtId);
        if (cconfig != null)
        {
            string afstr = cconfig.parameter.Replace("%s", str);
            lbl_tip.Text = afstr;
        }
    }
}
