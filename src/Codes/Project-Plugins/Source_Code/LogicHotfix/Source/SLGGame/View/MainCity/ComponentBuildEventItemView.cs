/*
 * Shows one row of the building-event list. A normal row shows one building's event name, its
 * description and a countdown to when the event runs out. A special row shows how many refreshes
 * are left and a countdown to the next refresh. The owning mediator sets buildingVo and normal,
 * then calls UpdateData to fill the labels and choose which node is visible. Update runs every
 * frame to rewrite whichever timer applies.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;


public class ComponentBuildEventItemView : BaseComponentView
{
	public CGameObject info_node;
	public CButton btn_go;
	public CLabel lbl_go_btn_name;
	public CLabel lbl_left_time;
	public CLabel lbl_event_name;
	public CLabel lbl_event_desc;
    //刷新描述
	public CGameObject next_event_refresh_left_time;
	public CLabel lbl_next_event_refresh_left_time;
	public CLabel lbl_next_event_refresh;


	public BuildingVo buildingVo;

	/// <summary>
	/// True for a row tied to an event building. False for the trailing refresh-status row.
	/// </summary>
	public bool normal;

	protected override void GetCom()
	{
		info_node = panel.GetCom("(GameObject)info_node");
		btn_go = panel.GetCom("(Button)btn_go") as CButton;
		lbl_go_btn_name = panel.GetCom("(Label)lbl_go_btn_name") as CLabel;
		lbl_left_time = panel.GetCom("(Label)lbl_left_time") as CLabel;
		lbl_event_name = panel.GetCom("(Label)lbl_event_name") as CLabel;
		lbl_event_desc = panel.GetCom("(Label)lbl_event_desc") as CLabel;

		next_event_refresh_left_time = panel.GetCom("(GameObject)next_event_refresh_left_time");
		lbl_next_event_refresh_left_time = panel.GetCom("(Label)lbl_next_event_refresh_left_time") as CLabel;
        lbl_next_event_refresh = panel.GetCom("(Label)lbl_next_event_refresh") as CLabel;

	}

	public override void Init(CPanel panel)
	{
        base.Init(panel);
        lbl_go_btn_name.Text = Language.GetTextByLanguageId(17);
	}

	public override void UpdateData()
	{
		// Name and description are only written when the building, its message and its event
		// config are all present. The visibility switch below runs either way.
		if (buildingVo != null && buildingVo.messageVo != null && buildingVo.buildEventConfigVo != null)
		{
			lbl_event_name.Text = GetTextStrByEventviewType(buildingVo.buildEventConfigVo.eventname, buildingVo.buildEventConfigVo.eventview);
			lbl_event_desc.Text = buildingVo.buildEventConfigVo.text;
		}
		// Normal rows show info_node and special rows show the refresh countdown node, so only one
		// of the two is ever visible.
		info_node.SetActive(normal);
		next_event_refresh_left_time.SetActive(!normal);
	}
	
	/// <summary>
	/// Wraps the event name in a colour picked from eventview 1, 2 or 3. Any other value keeps the
	/// default, which is the same colour as 1.
	/// </summary>
	private string GetTextStrByEventviewType(string str,int eventview)
	{
		string _str = string.Empty;
		string _color = "2af00f";
		if (eventview == 1)
		{
			_color = "2af00f";
		}
		else if (eventview == 2)
		{
			_color = "dd3030";
		}
		else if (eventview == 3)
		{
			_color = "ffa632";
		}
		_str = Const.GetColorString(str, _color);
		return _str;
	}

	public override void Update(float deltaTime)
	{
		if (buildingVo != null && buildingVo.messageVo != null && buildingVo.buildEventConfigVo != null && normal)
		{
			// Remaining seconds are measured up to the trigger time plus the config's eventtime
			// seconds. Past that moment the value is clamped to zero, so the label never shows a
			// negative time.
			int tempTime = WorldData.Ins.GetDeltaTime(buildingVo.messageVo.triggerEventTime.AddSeconds(
					buildingVo.buildEventConfigVo.eventtime));
			if (tempTime <= 0)
			{
				tempTime = 0;
			}

			lbl_left_time.Text = GameUtil.GetTimeString(tempTime);
		}
		else 
		{
			// This branch runs for special rows, and also for normal rows whose building data is
			// incomplete.
			if (BuildingData.Ins.buildEventInfo != null)
			{
				int leftCount = BuildingData.Ins.LeftRefreshCount();
                int tempTime = WorldData.Ins.GetDeltaTime(BuildingData.Ins.buildEventInfo.nextRefreshEventTime);
                if (tempTime <= 0)
                {
                    tempTime = 0;
                }
                // The format string gets the number of refreshes left as its only argument.
                lbl_next_event_refresh.Text = string.Format(Language.GetTextByLanguageId(Language.LANGUAGE_ID_1591), leftCount);
                lbl_next_event_refresh_left_time.Text = GameUtil.GetTimeString(tempTime);
                if (leftCount <= 0)
                {
                    // When no refreshes are left, the row hides itself from inside its own Update.
                    SetActive(false);//做特殊处理，此处显示已经没有事件可以刷新了
                }
			}
		}
	}
}
