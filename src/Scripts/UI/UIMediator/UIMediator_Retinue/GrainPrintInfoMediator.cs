/// <summary>
/// Popup showing one grain printing's details from config: its name tinted by quality, its icon,
/// and one row per attribute bonus. Callers pass an id to OpenUI, and the panel opens only when a
/// config exists for it, so an unknown id leaves it closed. Clicking the mask closes it. The bonus
/// rows use GrainPrintingData.GetDesc, so their text matches GetPropertyDesc.
/// </summary>
public class GrainPrintInfoMediator : BaseMediator
{
    private CLabel lbl_gp_name;
    private CSprite sp_item_icon;
    private CScrollPanel scrollView_info;


    public GrainPrintInfoMediator() { }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/grain_printing/panel_grian_print_info");
    }

    protected override void GetCom()
    {
        lbl_gp_name = panel.GetCom("(Label)lbl_gp_name") as CLabel;
        sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        scrollView_info = panel.GetCom("(ScrollPanel)scrollView_info") as CScrollPanel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(141);
        maskView.btn_mask.SetClickDelegate(Close);

        InitDefaultLabel();
    }

    private void InitDefaultLabel()
    {
    }

    public void OpenUI(int grainPrintId)
    {
        GrainPrintingConfigVo configVo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(grainPrintId);
        if (configVo != null)
        {
            Open();
            lbl_gp_name.Text = configVo.name;
            lbl_gp_name.SetColor(Const.GetRareColor((ERare)configVo.wenyinquality));
            sp_item_icon.SetSpriteName(configVo.wenyinicon);
            ShowAttributeDescs(configVo);
        }
    }

    private void ShowAttributeDescs(GrainPrintingConfigVo config)
    {
        if (config != null)
        {
            // Clears first so rows from an earlier id do not linger. It then adds one row per
            // bonus in propertyAddDic order, and Reposition lays them out.
            scrollView_info.ClearItem();
            foreach (var item in config.propertyAddDic)
            {
                string desc = GrainPrintingData.Ins.GetDesc(item.Key, item.Value);
                ComponentAttributeDescsView itemView = scrollView_info.AddItem<ComponentAttributeDescsView>();
                itemView.RefreshUI(desc, "bebeb7");
                itemView.SetActive(true);
            }
            scrollView_info.Reposition(true);
        }
    }
}
