/*
 * Shows one spawn point from an InstanceBrushConfigVo row: its localized point name and up to
 * three monster icons with counts. RefreshUI looks the row up by id and turns slots on or off by
 * the length of monsterList. It fills each visible slot from that monster's MonsterConfigVo icon
 * and the count at the same index of numberList.
 */
using UnityEngine;

public class ComponentArenaInfoItem : BaseComponentView
{
    //种族图标
    public CSprite sp_camp_icon;
    //种族名字
    public CLabel lbl_camp_name;

    /// <summary>
    /// Containers for the three slots; RefreshUI toggles these, while the icon and count widgets
    /// inside them are only written to.
    /// </summary>
    public CSprite sp_monster1;
    public CSprite sp_monster2;
    public CSprite sp_monster3;


    //怪物1图标
    public CSprite sp_monster1_icon;
    //怪物1数量
    public CLabel lbl_monster1_num;

    //怪物2图标
    public CSprite sp_monster2_icon;
    //怪物2数量
    public CLabel lbl_monster2_num;

    //怪物3图标
    public CSprite sp_monster3_icon;
    //怪物3数量
    public CLabel lbl_monster3_num;

    protected override void GetCom()
    {
        sp_camp_icon = panel.GetCom("(Sprite)sp_camp_icon") as CSprite;
        lbl_camp_name = panel.GetCom("(Label)lbl_camp_name") as CLabel;
        sp_monster1_icon = panel.GetCom("(Sprite)sp_monster1_icon") as CSprite;
        lbl_monster1_num = panel.GetCom("(Label)lbl_monster1_num") as CLabel;
        sp_monster2_icon = panel.GetCom("(Sprite)sp_monster2_icon") as CSprite;
        lbl_monster2_num = panel.GetCom("(Label)lbl_monster2_num") as CLabel;
        sp_monster3_icon = panel.GetCom("(Sprite)sp_monster3_icon") as CSprite;
        lbl_monster3_num = panel.GetCom("(Label)lbl_monster3_num") as CLabel;
        sp_monster1 = panel.GetCom("(Sprite)sp_monster1") as CSprite;
        sp_monster2 = panel.GetCom("(Sprite)sp_monster2") as CSprite;
        sp_monster3 = panel.GetCom("(Sprite)sp_monster3") as CSprite;
    }

    public void RefreshUI(int id) {
        // An id with no config row leaves every widget unchanged.
        InstanceBrushConfigVo vo = ConfigManager.Ins.Get<InstanceBrushConfigVo>(id);
        if (vo != null) {
           
            this.lbl_camp_name.Text = vo.pointView;

            // Slot k uses monsterList[k-1] and numberList[k-1], so numberList needs at least as
            // many entries as monsterList, or indexing throws ArgumentOutOfRangeException.
            int monsterNum = vo.monsterList.Count;
            if (monsterNum == 3) {
                sp_monster1.SetActive(true);
                sp_monster2.SetActive(true);
                sp_monster3.SetActive(true);
                MonsterConfigVo monster1 = ConfigManager.Ins.Get<MonsterConfigVo>(vo.monsterList[0]);
                // When a monster id has no config row, the slot stays visible but keeps whatever
                // icon and count it showed before.
                if (monster1 != null)
                {
                    this.sp_monster1_icon.SetSpriteName(monster1.icon);
                    this.lbl_monster1_num.Text = vo.numberList[0].ToString();
                }

                MonsterConfigVo monster2 = ConfigManager.Ins.Get<MonsterConfigVo>(vo.monsterList[1]);
                if (monster2 != null)
                {
                    this.sp_monster2_icon.SetSpriteName(monster2.icon);
                    this.lbl_monster2_num.Text = vo.numberList[1].ToString();
                }

                MonsterConfigVo monster3 = ConfigManager.Ins.Get<MonsterConfigVo>(vo.monsterList[2]);
                if (monster3 != null)
                {
                    this.sp_monster3_icon.SetSpriteName(monster3.icon);
                    this.lbl_monster3_num.Text = vo.numberList[2].ToString();
                }
            }
            else  if(monsterNum == 2) {
                sp_monster1.SetActive(true);
                sp_monster2.SetActive(true);
                // With two monsters, slot 3 is hidden; its icon and count are not cleared.
                sp_monster3.SetActive(false);
                MonsterConfigVo monster1 = ConfigManager.Ins.Get<MonsterConfigVo>(vo.monsterList[0]);
                if (monster1 != null)
                {
                    this.sp_monster1_icon.SetSpriteName(monster1.icon);
                    this.lbl_monster1_num.Text = vo.numberList[0].ToString();
                }

                MonsterConfigVo monster2 = ConfigManager.Ins.Get<MonsterConfigVo>(vo.monsterList[1]);
                if (monster2 != null)
                {
                    this.sp_monster2_icon.SetSpriteName(monster2.icon);
                    this.lbl_monster2_num.Text = vo.numberList[1].ToString();
                }
            }
            else if (monsterNum == 1)
            {
                sp_monster1.SetActive(true);
                sp_monster2.SetActive(false);
                sp_monster3.SetActive(false);
                MonsterConfigVo monster1 = ConfigManager.Ins.Get<MonsterConfigVo>(vo.monsterList[0]);
                if (monster1 != null)
                {
                    this.sp_monster1_icon.SetSpriteName(monster1.icon);
                    this.lbl_monster1_num.Text = vo.numberList[0].ToString();
                }
            }
            else {
                // Zero or more than three monsters only logs the count; slot visibility and
                // contents stay as before.
                LogUtil.Log_soltenor("刷怪点数量不对:"+monsterNum);
            }
        }
    }
}
