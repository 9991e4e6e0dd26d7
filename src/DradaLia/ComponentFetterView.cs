/*
 * Fills a bond panel from a FetterConfigVo and the current LeaderConfigVo. It shows the bond name
 * coloured by FetterMgr's current reach state, an optional reduce tip, one
 * ComponentGeneralHeadView per leader in the bond's leaderArr, and a result text built from a tips
 * template, the leader's name and FetterMgr's attribute string. Init must run before RefreshView,
 * because Init resolves the widgets and sets the tip text once.
 */
using System;
using UnityEngine;

public class ComponentFetterView : BaseComponentView
{
	public CLabel lbl_name;

	public CLabel lbl_reducetips;

	public CScrollPanel spl_icon;

	public CLabel lbl_result;


	protected override void GetCom()
	{
        this.lbl_name = (this.panel.GetCom("(Label)lbl_name") as CLabel);
        this.lbl_reducetips = (this.panel.GetCom("(Label)lbl_reducetips") as CLabel);
        this.spl_icon = (this.panel.GetCom("(ScrollPanel)spl_icon") as CScrollPanel);
        this.lbl_result = (this.panel.GetCom("(Label)lbl_result") as CLabel);
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);
		this.InitDefault();
	}

	private void InitDefault()
	{
		this.lbl_reducetips.Text = Language.GetTextByLanguageId(783);
	}

	/// <summary>
	/// Returns early when fetterConfigVo is null, leaving the old contents on screen.
	/// leaderConfigVo must be set, because its id and name are both read below.
	/// </summary>
	public void RefreshView(FetterConfigVo fetterConfigVo, LeaderConfigVo leaderConfigVo)
	{
		if (fetterConfigVo == null)
		{
			return;
		}
		this.lbl_name.Text = fetterConfigVo.name;
		if (FetterMgr.Ins.curFetterReachType == FetterReachType.inactive)
		{
			this.lbl_name.SetColor(Color.grey);
		}
		else
		{
			this.lbl_name.SetColor(Color.green);
		}
		// The same flag shows the reduce tip and is passed to GetFetterAttrStr, so the tip and the
		// attribute text stay in step. It is true only when the bond is reached and IsShowGrabTips
		// returns true.
		bool flag = FetterMgr.Ins.curFetterReachType == FetterReachType.reach && FetterMgr.Ins.IsShowGrabTips(fetterConfigVo);
		this.lbl_reducetips.SetActive(flag);
		// A leader config id divided by 100 gives the value stored in leaderArr; for example, id
		// 1203 gives 12 by integer division. The matching entry is swapped into slot 0 so the
		// current leader's head is added first. The swap writes into the config's own array, so
		// the new order stays for later calls.
		int num = leaderConfigVo.id / 100;
		for (int i = 0; i < fetterConfigVo.leaderArr.Length; i++)
		{
			if (fetterConfigVo.leaderArr[i] == num)
			{
				int num2 = fetterConfigVo.leaderArr[0];
				fetterConfigVo.leaderArr[0] = fetterConfigVo.leaderArr[i];
				fetterConfigVo.leaderArr[i] = num2;
				break;
			}
		}
		this.spl_icon.ClearItem();
		for (int j = 0; j < fetterConfigVo.leaderArr.Length; j++)
		{
			ComponentGeneralHeadView componentGeneralHeadView = this.spl_icon.AddItem<ComponentGeneralHeadView>();
			componentGeneralHeadView.RefreshHead(fetterConfigVo.leaderArr[j]);
		}
		string text = string.Empty;
		// Level 0 uses template 142 unchanged. Any other level uses template 143 with its %s
		// replaced by level_parameter; for example, a level_parameter of 5 puts 5 in place of %s.
		if (fetterConfigVo.level == 0)
		{
			text += ConfigManager.Ins.Get<TipsConfigVo>(142).text;
		}
		else
		{
			text += ConfigManager.Ins.Get<TipsConfigVo>(143).text.Replace("%s", fetterConfigVo.level_parameter.ToString());
		}
		text += Const.GetColorString(leaderConfigVo.name, "fdc500");
		text += FetterMgr.Ins.GetFetterAttrStr(fetterConfigVo, flag);
		this.lbl_result.Text = text;
	}
}
