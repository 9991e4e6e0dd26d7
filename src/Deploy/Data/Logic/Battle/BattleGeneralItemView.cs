/*
 * Fills one general slot in the battle UI. Init binds the button, two sprites and a count label
 * from the panel. UpdateInfo first resets the slot to a plain frame with everything hidden, then,
 * if generalType is nonzero and maps to a leader config, shows that leader's rarity frame,
 * portrait and army icon.
 */
using UnityEngine;

public class ComponentBattleGeneralView : BaseComponentView
{
    public CButton btn_battle_army;
    public CSprite sp_battle_army_image;
    public CSprite sp_battle_army_type;
    public CLabel lbl_battle_army_num;
    /// <summary>
    /// Must be set before UpdateInfo is called; zero leaves the slot empty.
    /// </summary>
    public int generalType;
    public ComponentBattleGeneralView()
	{
	}
	
	public override void Init(CPanel panel)
	{
		base.Init(panel);
		this.btn_battle_army = (this.panel.GetCom("(Button)btn_battle_army") as CButton);
		this.sp_battle_army_image = (this.panel.GetCom("(Sprite)sp_battle_army_image") as CSprite);
		this.sp_battle_army_type = (this.panel.GetCom("(Sprite)sp_battle_army_type") as CSprite);
		this.lbl_battle_army_num = (this.panel.GetCom("(Label)lbl_battle_army_num") as CLabel);
	}
	
	public void UpdateInfo()
	{
        this.btn_battle_army.SetSpriteName("border_ty_0001_01");
        this.sp_battle_army_image.SetActive(false);
        this.sp_battle_army_type.SetActive(false);
        this.lbl_battle_army_num.SetActive(false);

        if (this.generalType == 0)
        {
			return;
		}
		// The leader config id is the type times 100, so generalType 3 looks up leader 300.
		int leaderid = this.generalType * 100;
		LeaderConfigVo leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(leaderid);
		if (leaderConfigVo == null)
		{
			return;
		}
        // The rarity enum's integer is appended to the frame name, so rarity 2 gives
        // "border_ty_0001_02".
        this.btn_battle_army.SetSpriteName("border_ty_0001_0" + (int)leaderConfigVo.eGeneralRare);
        this.sp_battle_army_image.SetSpriteName("touxiang_" + leaderConfigVo.headsculpture);
        this.sp_battle_army_type.SetSpriteName(leaderConfigVo.armyIcon);
        this.sp_battle_army_image.SetActive(true);
        this.sp_battle_army_type.SetActive(true);
        this.lbl_battle_army_num.SetActive(true);
    }
}
