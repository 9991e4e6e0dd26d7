/*
 * Drives one sacrifice entry card: it shows the title, the remaining count and a gold cost or free
 * marker, and sends a start request on click. RefreshUI loads the entry for a type id from
 * SacrificeData.dicSacrifice_Vo into the sacrificeVo field. BtnClickBg and RefreshFreeItemShow
 * then read that field, so RefreshUI must run first. Types 1 and 2 each have a matching item,
 * 1030400 plus the type id; holding it lets a click send the request without the gold check.
 */
using System;
using UnityEngine;
using Config;

public class ComponetSacrificeView:BaseComponentView
{
    public CButton btn_Bg;
    public CLabel lbl_title_name;
    public CSprite sp_attack_num;
    public CLabel lbl_gain_num;
    public CGameObject go_cost_Icon;
    public CLabel lbl_cost_num;
    public CLabel lbl_free_Cost;
    public CLabel lbl_left_time;
    public CGameObject go_all_get;
    public CGameObject go_left_time;
    public CLabel label_tip;

    /// <summary>
    /// Set only by RefreshUI and null until then.
    /// </summary>
    private SacrificeVo sacrificeVo;
    public ComponetSacrificeView():base()
    {
    }

    protected override void GetCom()
    {
        btn_Bg = this.panel.GetCom("(Button)btn_Bg") as CButton;
        lbl_title_name = this.panel.GetCom("(Label)lbl_title_name") as CLabel;
        sp_attack_num = this.panel.GetCom("(Sprite)sp_attack_num") as CSprite;
        lbl_gain_num = this.panel.GetCom("(Label)lbl_gain_num") as CLabel;
        go_cost_Icon = this.panel.GetCom("(GameObject)go_cost_Icon");
        lbl_cost_num = this.panel.GetCom("(Label)lbl_cost_num") as CLabel;
        lbl_free_Cost = this.panel.GetCom("(Label)lbl_free_Cost") as CLabel;
        lbl_left_time = this.panel.GetCom("(Label)lbl_left_time") as CLabel;
        go_all_get = this.panel.GetCom("(GameObject)go_all_get");
        go_left_time = this.panel.GetCom("(GameObject)go_left_time");
        label_tip = this.panel.GetCom("(Label)label_tip") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // Fixed texts are set once, right after base.Init.
        InitDefaultLabel();
    }

    public override void InitFontSettingKorea()
    {
        this.lbl_title_name.FontSize = 24;
        this.lbl_gain_num.FontSize = 28;
        this.label_tip.FontSize = 20;
        this.lbl_cost_num.FontSize = 18;
        this.lbl_free_Cost.FontSize = 20;
        this.lbl_left_time.FontSize = 24;
    }

    private void InitDefaultLabel()
    {
        label_tip.Text = Language.GetTextByLanguageId(1502);
        // go_left_time's text is written through the UILabel component on its GameObject rather
        // than through a CLabel.
        go_left_time.Go.GetComponent<UILabel>().text = Language.GetTextByLanguageId(121);
    }
	
	public void BtnClickBg(CButton resouce)
    {
        // Nothing happens until RefreshUI has loaded an entry that has both a message and a
        // config.
        if (sacrificeVo!= null && sacrificeVo.messageVo != null && sacrificeVo.configVo != null)
        {
            //抽silver
            if (sacrificeVo.typeId == 1)
            {
                // If one or more of item 1030401 is held, a type 1 click sends the request
                // straight away, advances the LevySilver assistant step and returns, skipping the
                // gold path. If none is held, the click falls through to the gold path.
                ItemVo itemVo = ItemData.Ins.GetItem(1030401);
                if (itemVo != null)
                {
                    if (itemVo.messageVo.itemNum > 0)
                    {
                        SacrificeData.Ins.SendStartSacrifice(sacrificeVo.typeId);

                        //新手教程
                        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.LevySilver,0);
                        return;
                    }
                }
            }
            //抽food
            else if (sacrificeVo.typeId == 2)
            {
                // Type 2 does the same with item 1030402 and the LevyFood step.
                ItemVo vo = ItemData.Ins.GetItem(1030402);
                if (vo != null)
                {
                    if (vo.messageVo.itemNum > 0)
                    {
                        SacrificeData.Ins.SendStartSacrifice(sacrificeVo.typeId);

                        //新手教程
                        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.LevyFood,0);
                        return;
                    }
                }                
            }



            // The gold path is allowed while limit minus leftCount (the figure shown in
            // lbl_left_time) is above zero, or when limit is -1. For example, limit 5 and
            // leftCount 5 give 0, so nothing is sent.
            if (((sacrificeVo.configVo.limit -sacrificeVo.messageVo.leftCount)>0)||(sacrificeVo.configVo.limit==-1))
            {
                string des = string.Empty;
                TipsConfigVo t = ConfigManager.Ins.Get<TipsConfigVo>(301);
                if (t != null)
                {
                    // Tip 301's "%s" is replaced with the gold cost; if the tip is missing, an
                    // empty description is passed.
                    des = t.text.Replace("%s",sacrificeVo.messageVo.consume.ToString());
                }

                // The request is sent only from the delegate handed to CheckConsumeItemIsEnough,
                // along with the gold item id, the cost and text 1116.
                MediatorManager.Ins.CheckConsumeItemIsEnough(delegate{
                    SacrificeData.Ins.SendStartSacrifice(sacrificeVo.typeId);
                },Const.ITEM_GOLD,sacrificeVo.messageVo.consume,des,Language.GetTextByLanguageId(1116),true);
            }
        }
    }

    public void RefreshUI(int id)
    {
        // TryGetValue writes the field directly, so a missing id leaves sacrificeVo null and the
        // card unchanged.
        if (SacrificeData.Ins.dicSacrifice_Vo.TryGetValue(id,out sacrificeVo))
        {
            // Adding the type id gives the matching item: id 1 looks up 1030401 and id 2 looks up
            // 1030402, the same items BtnClickBg checks.
            int defineId = 1030400;
            if (sacrificeVo != null && sacrificeVo.configVo != null && sacrificeVo.messageVo != null)
            {
                //抽金币
                if (sacrificeVo.typeId == 1)
                {
                    lbl_title_name.Text = Language.GetTextByLanguageId(179);
                    btn_Bg.SetSpriteName("pic_cs_0002_01");
                }
                else if(sacrificeVo.typeId == 2)//抽粮食
                {
                    lbl_title_name.Text = Language.GetTextByLanguageId(180);
                    btn_Bg.SetSpriteName("pic_cs_0002_02");
                }

                //VALUE LIMIT IS -1 IS UNLIMITED
                if (sacrificeVo.configVo.limit == -1)
                {
                    go_left_time.SetActive(false);
                }
                else if ((sacrificeVo.configVo.limit - sacrificeVo.messageVo.leftCount) == 0)
                {
                    go_left_time.SetActive(true);
                    go_all_get.SetActive(true);
                    lbl_left_time.SetColor(new Color(0.7921569f, 0.08627451f, 0.08627451f));
                    ItemVo vo = ItemData.Ins.GetItem(defineId+id);
                    if (vo != null)
                    {
                        if (vo.messageVo.itemNum > 0)
                        {
                            go_all_get.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Any other remaining count shows in green with go_all_get hidden.
                    go_left_time.SetActive(true);
                    go_all_get.SetActive(false);
                    lbl_left_time.SetColor(new Color(0.33333334f, 0.7254902f, 0.47058824f));
                }
                // The text is written in every branch, including the unlimited one where its
                // container is hidden.
                lbl_left_time.Text = (sacrificeVo.configVo.limit - sacrificeVo.messageVo.leftCount).ToString();

                ItemVo itemVo = ItemData.Ins.GetItem(defineId + id);
                // If no item is found or its count is zero, the gold icon and consume cost show;
                // if the item is held, the free label shows instead.
                if ((itemVo == null) || (itemVo != null && itemVo.messageVo.itemNum == 0))
                {
                    lbl_free_Cost.SetActive(false);
                    go_cost_Icon.SetActive(true);
                    lbl_cost_num.Text = sacrificeVo.messageVo.consume.ToString();
                }
                else
                {
                    lbl_free_Cost.SetActive(true);
                    go_cost_Icon.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Repeats RefreshUI's cost display for a given item id, also guarding against a null
    /// messageVo, and hides go_all_get when the item is held. It reads sacrificeVo.messageVo when
    /// showing the cost, so RefreshUI must already have loaded an entry.
    /// </summary>
    public void RefreshFreeItemShow(int itemId)
    {
        ItemVo vo = ItemData.Ins.GetItem(itemId);
        if ((vo == null)||(vo !=null && vo.messageVo !=null && vo.messageVo.itemNum == 0))
        {
            lbl_free_Cost.SetActive(false);
            go_cost_Icon.SetActive(true);
            lbl_cost_num.Text = sacrificeVo.messageVo.consume.ToString();
        }
        else
        {
            lbl_free_Cost.SetActive(true);
            go_cost_Icon.SetActive(false);
            go_all_get.SetActive(false);
        }
    }
}
