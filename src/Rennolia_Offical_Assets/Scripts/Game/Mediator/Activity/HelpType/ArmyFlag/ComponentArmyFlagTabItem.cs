/*
 * Drives one tab button of the army-flag activity panel. UpdateUI stores the tab id and name, and
 * a click asks ArmyFlagActivityMediator to rebuild the panel for that tab. The red point marks a
 * tab with a reward ready to claim, and the selection icon is set from outside through
 * RefreshSelectIconShow.
 */
using System.Collections.Generic;

public class ComponentArmyFlagTabItem : BaseComponentView
{
	public CButton btn_tag;

	public CSprite sp_select_icon;

	public CLabel lbl_name;

	public CSprite sp_tag_redPoint;

	private int curTab;

	public ComponentArmyFlagTabItem()
	{
	}

	protected override void GetCom()
	{
		this.btn_tag = (this.panel.GetCom("(Button)btn_tag") as CButton);
		this.sp_select_icon = (this.panel.GetCom("(Sprite)sp_select_icon") as CSprite);
		this.lbl_name = (this.panel.GetCom("(Label)lbl_name") as CLabel);
		this.sp_tag_redPoint = (this.panel.GetCom("(Sprite)sp_tag_redPoint") as CSprite);
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);
		this.btn_tag.SetClickDelegate(new ClickDelegate(this.BtnClickTab));
	}

	private void BtnClickTab(CButton resource)
	{
		int curTabId = MediatorManager.Ins.GetBaseMediator<ArmyFlagActivityMediator>().curTabId;
		// Clicking the tab that is already selected does nothing, so the panel is not rebuilt.
		if (this.curTab != curTabId)
		{
			MediatorManager.Ins.GetBaseMediator<ArmyFlagActivityMediator>().RefreshPanelUI(this.curTab);
		}
	}

	public void UpdateUI(Act_insideMessageVo vo, int tab)
	{
		// A null vo leaves the previous tab id and name in place.
		if (vo != null)
		{
			this.curTab = tab;
			this.lbl_name.Text = vo.name;
			this.RefreshRedPointShow(tab);
		}
	}

	public void RefreshSelectIconShow(bool isShow)
	{
		this.sp_select_icon.SetActive(isShow);
	}

	public void RefreshRedPointShow(int tabId)
	{
		bool isShow = false;
		Act_insideMessageVo insideConfigVoID = ArmyFlagActivityData.Ins.GetInsideConfigVoID(tabId);
		if (insideConfigVoID != null)
		{
			List<InsActTaskVo> activityAllTaskList = ArmyFlagActivityData.Ins.GetActivityAllTaskList(tabId);
			// Only help types 1 and 3 can show the red point. It appears when any task has
			// progress 1 and receiveProgress not equal to 1; a task without a message never
			// counts.
			if (insideConfigVoID.help == 1 || insideConfigVoID.help == 3)
			{
				for (int i = 0; i < activityAllTaskList.Count; i++)
				{
					if (activityAllTaskList[i].messageVo != null)
					{
						if (activityAllTaskList[i].messageVo.receiveProgress != 1f)
						{
							if (activityAllTaskList[i].messageVo.progress == 1f)
							{
								isShow = true;
								break;
							}
						}
					}
				}
			}
		}
		this.UpdateRedPointShow(isShow);
	}

	private void UpdateRedPointShow(bool isShow)
	{
		this.sp_tag_redPoint.SetActive(isShow);
	}
}
