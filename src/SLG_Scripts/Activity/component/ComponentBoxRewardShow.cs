/*
 * Fills one reward row: sets the icon sprite by name, shows the name followed by " x", and shows
 * the count as a number, so a name "Gold" with 50 reads "Gold x" and "50".
 */
using UnityEngine;

public class ComponentBoxRewardShow : BaseComponentView
{
    public CSprite sp_reward_icon;


    public CLabel lbl_reward_name;
    public CLabel lbl_reward_num;


    protected override void GetCom()
    {
        sp_reward_icon = panel.GetCom("(Sprite)sp_reward_icon") as CSprite;
        lbl_reward_name = panel.GetCom("(Label)lbl_reward_name") as CLabel;
        lbl_reward_num = panel.GetCom("(Label)lbl_reward_num") as CLabel;
    }

    public void UpdateUI(string name, string iconName, int num)
    {
        sp_reward_icon.SetSpriteName(iconName);
        lbl_reward_name.Text = name + " x";
        lbl_reward_num.Text = num.ToString();

    }
}
