/*
 * Fills one row that describes a single grain print: its quality border, icon, rarity-coloured
 * name, owned count, and up to two property descriptions. The caller assigns grainPrintVo and then
 * calls UpdateData. Reset clears the assignment, so later UpdateData calls change nothing until a
 * new value is set.
 */
using System.Collections.Generic;

public class ComponentSetGrainPrintView : BaseComponentView
{
    public CSprite sp_gem_border;
    public CSprite sp_gem_image;
    public CLabel lbl_name;
    public CSprite sp_redpoint;
    public CLabel lbl_num;
    public CLabel lbl_desc_1;
    public CLabel lbl_desc_2;

    public CGrid grid;

    public CButton set_grian_print; 
    public GrainPrintingVo grainPrintVo;

    public ComponentSetGrainPrintView()
        : base()
    {

    }

    protected override void GetCom()
    {
        sp_gem_border = panel.GetCom("(Sprite)sp_gem_border") as CSprite;
        sp_gem_image = panel.GetCom("(Sprite)sp_gem_image") as CSprite;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;

        sp_redpoint = panel.GetCom("(Sprite)sp_redpoint") as CSprite;

        this.lbl_num= panel.GetCom("(Label)lbl_num") as CLabel;

        this.lbl_desc_1 = panel.GetCom("(Label)lbl_desc_1") as CLabel;
        this.lbl_desc_2 = panel.GetCom("(Label)lbl_desc_2") as CLabel;
        this.set_grian_print =panel.GetCom("(Button)set_grian_print") as CButton;
        this.grid = panel.GetCom("(Grid)grid") as CGrid;

    }

    public override void UpdateData()
    {
        // All three parts must be present. Otherwise the row keeps its previous contents.
        if (grainPrintVo!=null&&grainPrintVo.configVo!=null&&grainPrintVo.messageVo!=null)
        {
            // The descriptions come from a second config lookup by id, not from
            // grainPrintVo.configVo.
            GrainPrintingConfigVo gpConfigVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(
                grainPrintVo.id);

            // The border sprite is built from the quality number. For example, quality 3 gives
            // "border_ty_0001_03".
            sp_gem_border.SetSpriteName("border_ty_0001_0" + grainPrintVo.configVo.wenyinquality);
            this.sp_gem_image.SetSpriteName(grainPrintVo.configVo.wenyinicon);
          this.lbl_name.Text = grainPrintVo.configVo.name; 
            lbl_name.SetColor(Const.GetRareColor((ERare)grainPrintVo.configVo.wenyinquality));


            lbl_num.Text = grainPrintVo.messageVo.grainPrintingCount.ToString();

            RefreshLabelDesc(gpConfigVo);
 
            // The red point is always hidden in this row.
            sp_redpoint.SetActive(false);
        }
    }

    private void RefreshLabelDesc(GrainPrintingConfigVo config)
    {
        int itemIndex = 0;
        // Both labels are hidden first. With zero entries the row shows no descriptions, and with
        // one entry only lbl_desc_1 appears.
        lbl_desc_1.SetActive(false);
        lbl_desc_2.SetActive(false);

        // Entries are shown in dictionary enumeration order. A third or later entry is formatted
        // but never displayed.
        foreach (KeyValuePair<int, float> kv in config.propertyAddDic)
        {
            string desc = GrainPrintingData.Ins.GetDesc(kv.Key, kv.Value);
            if (itemIndex == 0)
            {
                lbl_desc_1.Text = desc;
                lbl_desc_1.SetActive(true);
            }
            else if (itemIndex == 1)
            {
                lbl_desc_2.Text = desc;
                lbl_desc_2.SetActive(true);
            }
            itemIndex++;
        }

        //刷新grid
        grid.Reposition();
    }

    public void Reset()
    {
        this.grainPrintVo = null;
    }
}
