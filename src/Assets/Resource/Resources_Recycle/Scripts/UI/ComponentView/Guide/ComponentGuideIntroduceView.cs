/*
 * Fades in the guide introduction label. Each Update adds the frame time to a timer while the
 * timer is below lifeTime, and IsComplete reports when the timer has reached lifeTime.
 */
using UnityEngine;

public class ComponentGuideIntroduceView : BaseComponentView
{
    //介绍指引界面
	public CLabel lbl_introduce;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float lifeTime;
    /// <summary>
    /// 计时器
    /// </summary>
    private float timer;
    /// <summary>
    /// 指引显示转淡入淡出
    /// </summary>
    private const float INTRODUCE_LABEL_APPEAR = 1f;
	public ComponentGuideIntroduceView()
	{
		
	}

	protected override void GetCom()
	{
		lbl_introduce = this.panel.GetCom<CLabel>("lbl_introduce");
	}

    public override void Update(float deltaTime)
    {
        if (lifeTime > 0 && timer < lifeTime)
        {
            timer += deltaTime;

            float alpha = 0;
            // The ratio is not clamped here. Dividing by the one-second constant gives, for
            // example, 0.5 at timer 0.5 and 2.5 at timer 2.5.
            alpha = timer / INTRODUCE_LABEL_APPEAR;
            lbl_introduce.SetAlpha(alpha);
        }
    }
    /// <summary>
    /// 指引时间已到
    /// </summary>
    public bool IsComplete()
    {
        return timer >= lifeTime;
    }
}
