/*
 * Renders one gem slot from its GemVo, which the caller must assign before calling UpdateInfo. A
 * gem with message data and a positive count shows that count in full colour, plus the full marker
 * once the count reaches maxquantity from config. Otherwise the slot shows 0 in grey with no
 * marker.
 */
using UnityEngine;
using Config;

public class ComponentGemView : BaseComponentView
{
    
    public CCheckbox cb_gem;
    public CSprite sp_gem_border;
    public CSprite sp_gem_image;
    public CLabel lbl_gem_num;
    public CLabel lbl_gem_lv;
    private CGameObject go_full;

    public GemVo gemVo;
    
    protected override void GetCom()
    {
        cb_gem = panel.GetCom("(Checkbox)cb_gem") as CCheckbox;
        sp_gem_border = panel.GetCom("(Sprite)sp_gem_border") as CSprite;
        sp_gem_image = panel.GetCom("(Sprite)sp_gem_image") as CSprite;
        lbl_gem_num = panel.GetCom("(Label)lbl_gem_num") as CLabel;
        lbl_gem_lv = panel.GetCom("(Label)lbl_gem_lv") as CLabel;
        go_full = panel.GetCom("(GameObject)go_full");
    }

    public void UpdateInfo()
    {
        if (gemVo.messageVo != null && gemVo.messageVo.gemcount > 0)
        {
            int gemCount = gemVo.messageVo.gemcount;
            lbl_gem_num.Text = gemCount.ToString();
            sp_gem_border.SetSpriteColor(Color.white);
            sp_gem_image.SetSpriteColor(Color.white);//设置材质有颜色
            
            // For example, with maxquantity 99, a count of 99 or more shows the full marker.
            go_full.SetActive(gemCount >= gemVo.configVo.maxquantity);
        }
        else
        {
            lbl_gem_num.Text = "0";
            sp_gem_border.SetSpriteColor(Color.gray);
            sp_gem_image.SetSpriteColor(Color.gray);//设置材质为灰度
            go_full.SetActive(false);   
        }



        // Border, icon and level come from config whatever the count. The border sprite name ends
        // with the rarity number, so rarity 3 gives the suffix 03.
        sp_gem_border.SetSpriteName("border_ty_0001_0" + (int) gemVo.configVo.eGemRare);
        sp_gem_image.SetSpriteName(gemVo.configVo.gemicon);
        lbl_gem_lv.Text = gemVo.configVo.gemlevel.ToString();
    }

}
