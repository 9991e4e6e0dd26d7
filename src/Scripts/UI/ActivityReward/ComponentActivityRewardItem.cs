/// <summary>
/// Shows one reward in the activity reward list: an icon, a name coloured by rarity and a count.
/// ShowItem looks the id up through IdSectionUtil and fills the labels from a GemConfigVo or an
/// ItemConfigVo; any other config type leaves the labels as they were.
/// </summary>
public class ComponentActivityRewardItem : BaseComponentView
{
    public CGameObject go_item_pos;
    public CLabel lbl_item_name;
    public CLabel lbl_item_num;

    public ComponentActivityRewardItem()
    {
    }

    protected override void GetCom()
    {
        this.lbl_item_name = this.panel.GetCom("(Label)lbl_item_name") as CLabel;
        this.lbl_item_num = this.panel.GetCom("(Label)lbl_item_num") as CLabel;
        this.go_item_pos = this.panel.GetCom("(GameObject)go_item_pos");
    }

    public override void InitFontSettingKorea()
    {
        this.lbl_item_name.FontSize = 22;
        this.lbl_item_num.FontSize = 22;
    }

    public void ShowItem(int itemId, int itemNum = 0, float scale = 1f)
    {
        ComponentItemView componentItemView = this.go_item_pos.AddItem<ComponentItemView>();
        // The icon is drawn with count 0 and scale 1 whatever itemNum and scale are passed, and
        // the count appears in lbl_item_num instead. Each call adds another item view; the reward
        // list creates a fresh component for every reward.
        componentItemView.ShowItem(itemId, 0, 1f, string.Empty, 0);
        this.go_item_pos.tf.GetComponent<UIPanel>().depth = 28;
        BaseConfigVo configVo = Singleton<IdSectionUtil>.Ins.GetConfigVo(itemId);
        if (configVo is GemConfigVo)
        {
            GemConfigVo gemConfigVo = configVo as GemConfigVo;
            if (gemConfigVo != null)
            {
                this.lbl_item_name.Text = gemConfigVo.gemname;
                this.lbl_item_name.SetColor(Const.GetRareColor(gemConfigVo.eGemRare));
                this.lbl_item_num.Text = Language.GetTextByLanguageId(21) + ":" + itemNum;
            }
        }
        else if (configVo is ItemConfigVo)
        {
            ItemConfigVo itemConfigVo = configVo as ItemConfigVo;
            if (itemConfigVo != null)
            {
                this.lbl_item_name.Text = itemConfigVo.name;
                this.lbl_item_name.SetColor(Const.GetRareColor(itemConfigVo.eItemRare));
                // This exact id and amount pair shows language text 22 in place of the number.
                if (itemId == 1000003 && itemNum == 999999)
                {
                    this.lbl_item_num.Text = Language.GetTextByLanguageId(22);
                }
                else
                {
                    this.lbl_item_num.Text = Language.GetTextByLanguageId(21) + ":" + itemNum;
                }
            }
        }
    }
}
