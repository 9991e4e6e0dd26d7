/*
 * Progress view for a timed build. SetTotalTime records the full duration, and RefreshProgress
 * shows the remaining fraction and a time label rounded up to whole seconds.
 */
using System;
public class ComponentSpeMonsterBuildView : BaseComponentView
{
	public CProgressBar pb_time;

	public CLabel lbl_time;

	private float totalTime;

	public ComponentSpeMonsterBuildView()
	{
	}

	protected override void GetCom()
	{
		this.pb_time = (this.panel.GetCom("(ProgressBar)pb_time") as CProgressBar);
		this.lbl_time = (this.panel.GetCom("(Label)lbl_time") as CLabel);
	}

	public void SetTotalTime(float _totalTime)
	{
		this.totalTime = _totalTime;
	}

	public void RefreshProgress(float leftTime)
	{
		if (leftTime > 0f)
		{
			// Example: 7.2 seconds left of 10 sets the bar to 0.72 and labels 8 seconds.
			this.pb_time.SetValue(leftTime / this.totalTime);
			this.lbl_time.Text = GameUtil.GetTimeString((int)Math.Ceiling(Convert.ToDouble(leftTime)));
		}
	}
}
