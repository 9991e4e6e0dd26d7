/*
 * Holds one guide step row loaded from configuration and derives typed values from it in Init.
 * Init parses the step type by name from type and casts the view and arrow values to their enums.
 * It also builds a click offset and box size, three map points from two-part strings, the speaker
 * and line from the localised text, and a task name and progress from the localised task. task and
 * text each pick one of four language columns through GetStrByType, and GetSpDetails1 picks a
 * detail entry by the current role's camp.
 */
using System;
using UnityEngine;

public class GuideConfigVo : BaseConfigVo
{
	public int nextid;//下一个ID
    public int step;//步骤：用来定位下一步骤的配置
    public int restartStep;//当前面板关闭时，跳转到重新弹出时的那个Step（只有一些需要重新弹出面板的时候才有用）
    public string restartMediator;//需要重新弹出的面板Mediator，配合restartStep实现上一条
    public int pause;//暂停：0：不暂停，1暂停
	public int finish;//强制跳转时结束ID
	public string type;//hui_gui|refer
	public string taskChinese;
	public string taskEnglish;
	public string taskKorean;
	public string taskTw;//文本（任务）
	public int rewardType;
	public string reward;
	public int viewType;//视图：0表示无视图配置发消息给服务器国战
	public string textChinese;
	public string textEnglish;
	public string textKorean;
	public string textTw;//文本（对话）
	public string icon;//卡牌头像ID
    public int arrowdirection;//箭头方向 0：不显示 4：上，1：右，2：下，3：左
	public int noMask;
    public float X;//点击X位置偏移
    public float Y;//点击Y位置偏移
    public int Xscale;//点击框X缩放
    public int Yscale;//点击框Y缩放

	public string trigger;//开始于
	public string monsters;//怪物（兵）阵型
	public string locals;//中心点坐标
	public string initFocus;//初始化时摄像机中心
	public string focus;//目标镜头坐标（镜头自动移动,该部分两个参数必须同时存在，分别表示地图中要把类似指引播放摄像机移动的X与Z坐标）
	public string details1;//沟通详情
	public string details2;//沟通图1
	public string details3;//沟通图2
	public string details4;//沟通图3

    public string mediatorName;//面板类名（类似HeroWakeConfirmMediator）
    public string componentName;//组件类名（类似TableViewHeroDialogView）

	public int skip;//引导流程中跳过是否出现,0为不出现，1为出现
	public string note;//备注
	public EGuideStepType eGuideStepType;
	public EGuideViewType eGuideViewType;
	public EGuideArrowDirection eGuideArrowDirection;
	public Vector2 position = Point.Zero;
	public Vector2 size = Point.Zero;
	public Point monsterRefreshPoint = Point.Zero;
	public Point initFocusPoint = Point.Zero;
	public Point focusPoint = Point.Zero;
	public string speakRoleName = string.Empty;
	public string speakContent = string.Empty;
	public string taskName = string.Empty;
	public string taskProgress = string.Empty;

	public string task {
		get {
			return GetStrByType(taskChinese,taskEnglish,taskKorean,taskTw);
		}
	}

	public string text {
		get {
			return  GetStrByType(textChinese,textEnglish,textKorean,textTw);
		}
	}

	public override void Init() {
		// Enum.Parse is case-sensitive and throws unless type exactly names an EGuideStepType
		// member.
		eGuideStepType = (EGuideStepType)Enum.Parse(typeof(EGuideStepType), type);
		eGuideViewType = (EGuideViewType)viewType;
		eGuideArrowDirection = (EGuideArrowDirection)arrowdirection;
        position = new Vector2(X, Y);
        size = new Vector2(Xscale, Yscale);
		// Each point string must split into exactly two parts on STR_SIGN_UNDERLINE. Any other
		// shape leaves the point at zero.
		if(locals!=string.Empty){
			string[] values = locals.Split(StringConstant.STR_SIGN_UNDERLINE[0]);
			if(values.Length==2){
				monsterRefreshPoint = new Point(GameUtil.IntParse(values[0]), GameUtil.IntParse(values[1]));
			}
		}
		if(initFocus!=string.Empty)
		{
			string[] values = initFocus.Split(StringConstant.STR_SIGN_UNDERLINE[0]);
			if(values.Length==2)
			{
				initFocusPoint = new Point(GameUtil.IntParse(values[0]), GameUtil.IntParse(values[1]));
			}
		}
		if(focus!=string.Empty)
		{
			string[] values = focus.Split(StringConstant.STR_SIGN_UNDERLINE[0]);
			if(values.Length==2)
			{
				focusPoint = new Point(GameUtil.IntParse(values[0]), GameUtil.IntParse(values[1]));
			}
		}
		// The split uses the full-width colon. Exactly two parts are required, so a line with
		// several colons leaves speakRoleName and speakContent empty.
		string[] speakInfos = text.Split('：');//特殊处理，注意是中文的	如果有多个说话的人，在表里要求策划用“,”隔开
		if(speakInfos.Length == 2)
		{
			speakRoleName = speakInfos[0];
			speakContent = speakInfos[1];
		}
		// The task must split into exactly two parts, a name and a progress value; otherwise both
		// fields stay empty.
		string[] progress = task.Split(StringConstant.STR_SIGN_SEMICOLON[0]);
		if(progress.Length == 2){
			taskName = progress[0];
			taskProgress = progress[1];
		}

	}

	/// <summary>
	/// 根据国家获得出兵武将Sp资源
	/// </summary>
	/// <returns></returns>
	public string GetSpDetails1() {
		string strDetail = string.Empty;
		string[] array = details1.Split(StringConstant.STR_SIGN_SEMICOLON[0]);
		if (array.Length == 1) {
			strDetail = array[0];
		} else {
			RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
			if (roleMessageVo != null) {
				int camp = roleMessageVo.camp;
				if (camp > 0 && camp <= array.Length) {
					strDetail = array[roleMessageVo.camp - 1];
				}
			}
		}
		return strDetail;
	}
}
