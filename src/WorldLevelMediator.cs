/*
 * Shows the world-level info panel. Init sets static titles once from TipsConfigVo rows, plus an
 * explanation whose %s takes a CurConfigConfigVo parameter. Every Open then calls
 * RefreshOpenSystemUI, which writes the current role's world level and fills three unlock entries
 * from tips row 325, a string of three sprite|level parts. Each entry gets its icon and a label
 * from tips row 324 whose %s becomes the level, coloured one way when reached and another when
 * not. A missing config row or role leaves the affected labels as they were.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
public class WorldLevelMediator : BaseMediator
{
    private CLabel lbl_name;
    private CButton btn_sure;
    private CLabel lbl_sure;
    private CLabel lbl_world_level_title;
    private CLabel lbl_world_level;
    private CLabel lbl_world_level_explain_title;
    private CLabel lbl_world_level_explain;
    private CLabel lbl_control_open_title;
    private CSprite sp_system_item1;
    private CLabel lbl_system_item1;
    private CSprite sp_system_item2;
    private CLabel lbl_system_item2;
    private CSprite sp_system_item3;
    private CLabel lbl_system_item3;

    public WorldLevelMediator()
    {

    }
    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/alliance/panel_world_level");
    }
    protected override void GetCom()
    {
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        btn_sure = panel.GetCom("(Button)btn_sure") as CButton;
        lbl_sure = panel.GetCom("(Label)lbl_sure") as CLabel;
        lbl_world_level_title = panel.GetCom("(Label)lbl_world_level_title") as CLabel;
        lbl_world_level = panel.GetCom("(Label)lbl_world_level") as CLabel;
        lbl_world_level_explain_title = panel.GetCom("(Label)lbl_world_level_explain_title") as CLabel;
        lbl_world_level_explain = panel.GetCom("(Label)lbl_world_level_explain") as CLabel;

        lbl_control_open_title = panel.GetCom("(Label)lbl_control_open_title") as CLabel;
        sp_system_item1 = panel.GetCom("(Sprite)sp_system_item1") as CSprite;
        lbl_system_item1 = panel.GetCom("(Label)lbl_system_item1") as CLabel;
        sp_system_item2 = panel.GetCom("(Sprite)sp_system_item2") as CSprite;
        lbl_system_item2 = panel.GetCom("(Label)lbl_system_item2") as CLabel;
        sp_system_item3 = panel.GetCom("(Sprite)sp_system_item3") as CSprite;
        lbl_system_item3 = panel.GetCom("(Label)lbl_system_item3") as CLabel;
    }

    //根节点显示
    protected override void Init()
    {
        // GetCom comes first because every later step writes to the fields it fills.
        GetCom();
        SetFix(116);


        // btn_sure just closes the panel.
        btn_sure.SetClickDelegate(Close);
        lbl_name.Text = Language.GetTextByLanguageId(1140);
        // Each config-driven text is set only when its TipsConfigVo row exists; a missing row
        // leaves the prefab's text.
        TipsConfigVo tipsConfigVo1 = ConfigManager.Ins.Get<TipsConfigVo>(320);
        if (tipsConfigVo1 != null)
        {
            lbl_world_level_title.Text = tipsConfigVo1.text;
        }
        TipsConfigVo tipsConfigVo2 = ConfigManager.Ins.Get<TipsConfigVo>(321);
        if (tipsConfigVo2 != null)
        {
            lbl_world_level_explain_title.Text = tipsConfigVo2.text;
        }
        TipsConfigVo tipsConfigVo3 = ConfigManager.Ins.Get<TipsConfigVo>(322);
        if (tipsConfigVo3 != null)
        {
            // The explanation needs both tips row 322 and CurConfigConfigVo 101; its %s is
            // replaced by that row's parameter, e.g. a text "... %s ..." with parameter "50" reads
            // "... 50 ...".
            CurConfigConfigVo currConfigConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(101);
            if (currConfigConfigVo!=null)
            {
                lbl_world_level_explain.Text = tipsConfigVo3.text.Replace("%s", currConfigConfigVo.parameter);
            }
        }
        TipsConfigVo tipsConfigVo4 = ConfigManager.Ins.Get<TipsConfigVo>(323);
        if (tipsConfigVo4 != null)
        {
            lbl_control_open_title.Text = tipsConfigVo4.text;
        }
        lbl_sure.Text = Language.GetTextByLanguageId(1);
    }
    /// <summary>
    /// Korean font sizes for every label; the three unlock item labels use the smallest size.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_name.FontSize = 30;
        lbl_sure.FontSize = 28;
        lbl_world_level_title.FontSize = 16;
        lbl_world_level.FontSize = 16;
        lbl_world_level_explain_title.FontSize = 16;
        lbl_world_level_explain.FontSize = 16;

        lbl_control_open_title.FontSize = 16;
        lbl_system_item1.FontSize = 14;
        lbl_system_item2.FontSize = 14;
        lbl_system_item3.FontSize = 14;
    }

    //默认打开时调，只调一次
    protected override void FirstOpen() { }
    public override void Open()
    {
        base.Open();
        // Refreshes on every open, after base.Open, so the level and unlock colours follow the
        // role's current world level.
        RefreshOpenSystemUI();
    }
    public void RefreshOpenSystemUI()
    {
        RoleMessageVo roleMessageVo =RoleData.Ins.GetCurRole();
        // Without a current role nothing below runs and every label keeps its previous text.
        if (roleMessageVo != null)
        {
            // The level text is written before the config checks, so it updates even when row 325
            // is missing or malformed.
            lbl_world_level.Text = roleMessageVo.worldLevel.ToString();
            TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(325);
            if (tipsConfigVo != null)
            {
                // Row 325 is split on ';' into parts and each part on '|' into sprite name and
                // required level, e.g. "a|10;b|20;c|30" yields three parts and "b|20" yields "b"
                // and "20".
                string[] strs = tipsConfigVo.text.Split(';');
                // Anything but exactly three parts skips all entries; a part without exactly one
                // '|' skips just its own entry.
                if (strs.Length==3)
                {
                    for (int i = 0; i < strs.Length; i++)
                    {
                        string[] tempDatas = strs[i].Split('|');
                        if (tempDatas.Length == 2)
                        {
                            // The part index picks the widget pair: 0 → item1, 1 → item2, 2 →
                            // item3; the three branches otherwise run the same steps.
                            if (i == 0)
                            {
                                sp_system_item1.SetSpriteName(tempDatas[0]);
                                // Template row 324 is shared by all three entries and fetched
                                // again in each branch; only the inserted level differs.
                                TipsConfigVo tipsConfigVo1 = ConfigManager.Ins.Get<TipsConfigVo>(324);
                                if (tipsConfigVo1 != null)
                                {
                                    // int.Parse throws on a non-numeric level, which ends the
                                    // whole refresh at that entry.
                                    int needWorldLevel = int.Parse(tempDatas[1]);
                                    // The level counts as reached when worldLevel is at least the
                                    // requirement: with worldLevel 20, a requirement of 20 uses
                                    // colour code 2af00f and 30 uses dd3030.
                                    if (roleMessageVo.worldLevel>= needWorldLevel)
                                    {
                                        string str = Const.GetColorString(tempDatas[1], "2af00f");
                                        // Line breaks are applied to the template before %s is
                                        // swapped for the coloured level, so the inserted markup
                                        // does not pass through AddLineBreak.
                                        lbl_system_item1.Text = Language.AddLineBreak(tipsConfigVo1.text).Replace("%s", str);
                                    }
                                    else
                                    {
                                        string str = Const.GetColorString(tempDatas[1], "dd3030");
                                        lbl_system_item1.Text = Language.AddLineBreak(tipsConfigVo1.text).Replace("%s", str);
                                    }
                                }
                            }
                            else if (i == 1)
                            {
                                // Second entry: same steps as the first, writing to
                                // sp_system_item2 and lbl_system_item2.
                                sp_system_item2.SetSpriteName(tempDatas[0]);
                                TipsConfigVo tipsConfigVo2 = ConfigManager.Ins.Get<TipsConfigVo>(324);
                                if (tipsConfigVo2 != null)
                                {
                                    int needWorldLevel = int.Parse(tempDatas[1]);
                                    if (roleMessageVo.worldLevel >= needWorldLevel)
                                    {
                                        string str = Const.GetColorString(tempDatas[1], "2af00f");
                                        lbl_system_item2.Text = Language.AddLineBreak(tipsConfigVo2.text).Replace("%s", str);
                                    }
                                    else
                                    {
                                        string str = Const.GetColorString(tempDatas[1], "dd3030");
                                        lbl_system_item2.Text = Language.AddLineBreak(tipsConfigVo2.text).Replace("%s", str);
                                    }
                                }
                            }
                            else if (i == 2)
                            {
                                // Third entry: same steps again, writing to sp_system_item3 and
                                // lbl_system_item3.
                                sp_system_item3.SetSpriteName(tempDatas[0]);
                                TipsConfigVo tipsConfigVo3 = ConfigManager.Ins.Get<TipsConfigVo>(324);
                                if (tipsConfigVo3 != null)
                                {
                                    int needWorldLevel = int.Parse(tempDatas[1]);
                                    if (roleMessageVo.worldLevel >= needWorldLevel)
                                    {
                                        string str = Const.GetColorString(tempDatas[1], "2af00f");
                                        lbl_system_item3.Text = Language.AddLineBreak(tipsConfigVo3.text).Replace("%s", str);
                                    }
                                    else
                                    {
                                        string str = Const.GetColorString(tempDatas[1], "dd3030");
                                        lbl_system_item3.Text = Language.AddLineBreak(tipsConfigVo3.text).Replace("%s", str);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
