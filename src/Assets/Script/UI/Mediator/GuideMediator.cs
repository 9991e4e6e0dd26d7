/*
 * Shows the shared tutorial overlay, which has a full-screen mask, a fading sequence of
 * introduction lines, a dialog box with a portrait, a highlighted operation target framed by four
 * masks with a finger or arrow hint, a task progress box and a skip button. GuideMgr calls Wait,
 * IntroduceGuide, OperationGuide or DialogGuide to open the panel and pick one section; each sets
 * eGuideViewType and resets the mask timer. Update then advances the guide through
 * GuideMgr.NextStep: it polls CheckStepComplete in wait and operation modes, or advances after the
 * introduction lines have faded. The dialog buttons and the skip button call back into GuideMgr
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;

//通用引导界面
public class GuideMediator : BaseMediator
{
	#region 组件
	//全UI遮罩
	private CButton btn_mask;
	private CSprite sp_mask;
	
	//介绍说明
	private CGameObject go_introduce;
	private CTexture tx_introduce_bg;
	private CGrid grid_introduce;
	
	//对话
	private CGameObject go_dialog;
	private CButton btn_dialog_next;
	private CSprite sp_dialog_next;
	private CLabel lbl_dialog_role_name;
	private CSprite sp_dialog_role_image;
	private CTexture tx_dialog_role_texture;
	/// <summary>
	/// Taken from the dialog role texture in GetCom; DialogGuide uses it to show portraits that are
	/// not atlas sprites.
	/// </summary>
	private TextureHandle textureHandle;
	private CLabel lbl_dialog_content;
	private CLabel lbl_dialog_next;
    //按钮
    private CGameObject go_button;
    private CButton btn_button;

	//功能指引
	private CGameObject go_function;
	private CButton btn_function_mask_up;
	private CSprite sp_function_mask_up;
	private CButton btn_function_mask_right;
	private CSprite sp_function_mask_right;
	private CButton btn_function_mask_down;
	private CSprite sp_function_mask_down;
	private CButton btn_function_mask_left;
	private CSprite sp_function_mask_left;
	private CGameObject go_function_center;
	
	//手指
	private CGameObject go_function_finger;
	private CSprite sp_function_finger;
	
	//手指说明
	private CGameObject go_function_finger_explain;
	private CSprite sp_function_finger_explain_bg;
	private CLabel lbl_function_finger_explain;

	//箭头
	private CGameObject go_function_arrow;
	private CSprite sp_function_arrow;
	
	//箭头说明
	private CGameObject go_function_arrow_explain;
	private CSprite sp_function_arrow_explain_bg;
	private CLabel lbl_function_arrow_explain;

	//新手任务
	private CGameObject go_task;
	private CTable tbl_task;
	private CLabel lbl_task_name;
	private CLabel lbl_task_progress;
	private CGameObject go_task_effect;
	
	//跳过
	private CGameObject go_skip;
	private CButton btn_skip;

	//组队引导时60，占位文字
	private CLabel lbl_d_enterwar;

	#endregion
	
	//组件动态赋值-====================================================
	private const float MASK_ALPHA_LIFE_TIME = 2;		//蒙版遮罩持续时间
	private const float MASK_ALPHA_MIN = 0.003921569f;	//蒙版遮罩最小，1/255
	private const float MASK_ALPHA_MAX = 0.003921569f;	//蒙版遮罩最大，1/255
	
	/// <summary>
	/// Set to MASK_ALPHA_LIFE_TIME by any mask click and counted down in Update while it is at
	/// least 0; every guide mode resets it to 0.
	/// </summary>
	private float maskAlphaTimer = 0;
	
	private const float INTRODUCE_LABEL_INTERVAL = 1;		//介绍文字间隔时间
	private const float INTRODUCE_LABEL_LIFETIME = 3;		//介绍文字显示时间
	private const float INTRODUCE_DISAPPEAR_TIME = 1;		//介绍文字消失时间
	
	/// <summary>
	/// Accumulates time between introduction lines and is reset to 0 each time a line is added;
	/// IntroduceGuide may start it negative to delay the first line.
	/// </summary>
	private float introduceIntervalTimer = 0;		//介绍文字间隔时间计时器
	/// <summary>
	/// Accumulates time only once every line is shown and finished, and drives the final fade of
	/// all lines.
	/// </summary>
	private float introduceDisAppearTimer = 0;		//介绍文字消失时间计时器
	
	//面板功能-====================================================
	//新手引导界面显示情况
	private EGuideViewType eGuideViewType = EGuideViewType.wait;
	
	//只有第一次用开启面板的命令
	protected override void FirstOpen()
	{
		// Clears the leftover introduction queue and views, the timers and the mode, so the first
		// open starts in wait mode.
		introduceViewList.Clear();
		introduceQueue.Clear();
		introduceIntervalTimer = 0;
		introduceDisAppearTimer = 0;
		maskAlphaTimer = 0;
		eGuideViewType = EGuideViewType.wait;

		// The masks start at the minimum alpha, so they block input while staying nearly
		// invisible.
		SetButtonAlpha(MASK_ALPHA_MIN);
	}

	public GuideMediator() : base(MediatorConst.GuideMediator)
	{
	}

	public override void LoadWin()
	{
		LoadWinPrefab("panel/slg/guide/panel_guide");
	}
	
	protected override void GetCom()
	{
		//全UI遮罩
		btn_mask = panel.GetCom("(Button)btn_mask") as CButton;
		sp_mask = panel.GetCom("(Sprite)sp_mask") as CSprite;
		
		//介绍说明
		go_introduce = panel.GetCom("(GameObject)go_introduce");
		tx_introduce_bg = panel.GetCom("(Texture)tx_introduce_bg") as CTexture;
		grid_introduce = panel.GetCom("(Grid)grid_introduce") as CGrid;

		//对话
		go_dialog = panel.GetCom("(GameObject)go_dialog");
		btn_dialog_next = panel.GetCom("(Button)btn_dialog_next") as CButton;
		sp_dialog_next = panel.GetCom("(Sprite)sp_dialog_next") as CSprite;
		lbl_dialog_role_name = panel.GetCom("(Label)lbl_dialog_role_name") as CLabel;
		sp_dialog_role_image = panel.GetCom("(Sprite)sp_dialog_role_image") as CSprite;
		tx_dialog_role_texture = panel.GetCom("(Texture)tx_dialog_role_texture") as CTexture;
		textureHandle = tx_dialog_role_texture.Go.GetComponent<TextureHandle>();
		lbl_dialog_content = panel.GetCom("(Label)lbl_dialog_content") as CLabel;
		lbl_dialog_next = panel.GetCom("(Label)lbl_dialog_next") as CLabel;

        //按钮
        go_button = panel.GetCom("(GameObject)go_button");
        btn_button = panel.GetCom("(Button)btn_button") as CButton;

		//功能指引
		go_function = panel.GetCom("(GameObject)go_function");
		btn_function_mask_up = panel.GetCom("(Button)btn_function_mask_up") as CButton;
		sp_function_mask_up = panel.GetCom("(Sprite)sp_function_mask_up") as CSprite;
		btn_function_mask_right = panel.GetCom("(Button)btn_function_mask_right") as CButton;
		sp_function_mask_right = panel.GetCom("(Sprite)sp_function_mask_right") as CSprite;
		btn_function_mask_down = panel.GetCom("(Button)btn_function_mask_down") as CButton;
		sp_function_mask_down = panel.GetCom("(Sprite)sp_function_mask_down") as CSprite;
		btn_function_mask_left = panel.GetCom("(Button)btn_function_mask_left") as CButton;
		sp_function_mask_left = panel.GetCom("(Sprite)sp_function_mask_left") as CSprite;
		go_function_center = panel.GetCom("(GameObject)go_function_center");
		
		//手指
		go_function_finger = panel.GetCom("(GameObject)go_function_finger");
		sp_function_finger = panel.GetCom("(Sprite)sp_function_finger") as CSprite;
		
		//手指说明
		go_function_finger_explain = panel.GetCom("(GameObject)go_function_finger_explain");
		sp_function_finger_explain_bg = panel.GetCom("(Sprite)sp_function_finger_explain_bg") as CSprite;
		lbl_function_finger_explain = panel.GetCom("(Label)lbl_function_finger_explain") as CLabel;

		//箭头
		go_function_arrow = panel.GetCom("(GameObject)go_function_arrow");
		sp_function_arrow = panel.GetCom("(Sprite)sp_function_arrow") as CSprite;
		
		//箭头说明
		go_function_arrow_explain = panel.GetCom("(GameObject)go_function_arrow_explain");
		sp_function_arrow_explain_bg = panel.GetCom("(Sprite)sp_function_arrow_explain_bg") as CSprite;
		lbl_function_arrow_explain = panel.GetCom("(Label)lbl_function_arrow_explain") as CLabel;

		//新手任务
		go_task = panel.GetCom("(GameObject)go_task");
		tbl_task = panel.GetCom("(Table)tbl_task") as CTable;
		lbl_task_name = panel.GetCom("(Label)lbl_task_name") as CLabel;
		lbl_task_progress = panel.GetCom("(Label)lbl_task_progress") as CLabel;
		go_task_effect = panel.GetCom("(GameObject)go_task_effect");
		
		//跳过
		go_skip = panel.GetCom("(GameObject)go_skip");
		btn_skip = panel.GetCom("(Button)btn_skip") as CButton;

		//组队引导时60，占位文字
		lbl_d_enterwar = panel.GetCom("(Label)lbl_d_enterwar") as CLabel;
	}
	
	protected override void Init()
	{
		GetCom();
		SetFix(151);
		SetMaskActive(false);
		InitDefault();
		
		// Both effects are attached once here; the task effect is later shown or hidden by
		// TaskGuide through go_task_effect.
		Singleton<EffectManager>.Ins.PlayUiEffect("renwuwancheng_01", go_task_effect.tf, lbl_task_progress.GetWidget(), 0, true);
		Singleton<EffectManager>.Ins.PlayUiEffect("xinshoudianji", go_function_finger.tf, sp_function_finger.GetWidget(), 0, false);

		// The introduction background arrives asynchronously through LoadDelegateTexture.
		BundleManager.Ins.LoadTexture(PathUtil.GetTextureRelativePath("vest/guide_01"), LoadDelegateTexture);

		btn_dialog_next.SetClickDelegate(DialogNextBtnClick);
		btn_skip.SetClickDelegate(SkipBtnClick);
		// The full mask and all four operation masks share MaskBtnClick, so a tap outside the
		// target only restarts the mask timer.
		btn_mask.SetClickDelegate(MaskBtnClick);
		btn_function_mask_up.SetClickDelegate(MaskBtnClick);
		btn_function_mask_right.SetClickDelegate(MaskBtnClick);
		btn_function_mask_down.SetClickDelegate(MaskBtnClick);
		btn_function_mask_left.SetClickDelegate(MaskBtnClick);
        btn_button.SetClickDelegate(OnDialogBtnClicked);
	}

	private void InitDefault()
	{
		lbl_d_enterwar.Text = Language.GetTextByLanguageId(745);
	}

	private void LoadDelegateTexture(string interim,Object asset)
	{
		tx_introduce_bg.uiTexture.mainTexture = asset as Texture;
	}
	
	protected override void UnloadBigRes()
	{
	}

	/** 每帧调用 */
	public override void Update(float deltaTime)
	{
		switch (eGuideViewType)
		{
			case EGuideViewType.wait:
			case EGuideViewType.operationGuide:
				// The operation is detected locally each frame, and the guide advances once the
				// current step reports completion.
				if (GuideMgr.Ins.CheckStepComplete())		//本地检测玩家是否操作了
				{
					GuideMgr.Ins.NextStep();
				}
				break;
			case EGuideViewType.introduceGuide:
				// Lines are released one at a time from the queue built by IntroduceGuide.
				if (introduceQueue.Count > 0)
				{
					introduceIntervalTimer += deltaTime;
					// With a starting timer of INTRODUCE_LABEL_INTERVAL the first line appears on
					// the first frame; for content "A|B", B follows one second later.
					if (introduceIntervalTimer >= INTRODUCE_LABEL_INTERVAL)
					{
						introduceIntervalTimer = 0;
						string newIntroduceName = introduceQueue.Dequeue();
						
						// Each new line starts fully transparent with lifetime
						// INTRODUCE_LABEL_LIFETIME, and its own Update handles its appearance
						// until IsComplete returns true.
						ComponentGuideIntroduceView componentGuideIntroduceView = grid_introduce.AddItem<ComponentGuideIntroduceView>();
						componentGuideIntroduceView.lbl_introduce.SetAlpha(0);
						componentGuideIntroduceView.lbl_introduce.Text = newIntroduceName;
						componentGuideIntroduceView.lifeTime = INTRODUCE_LABEL_LIFETIME;
						introduceViewList.Add(componentGuideIntroduceView);
						
						grid_introduce.Reposition();
					}
				}
				// Only lines that are not yet complete are updated, and any such line keeps the
				// final fade from starting.
				bool allComponentGuideIntroduceViewComplete = true;
				foreach (ComponentGuideIntroduceView componentGuideIntroduceView in introduceViewList)
				{
					if (!componentGuideIntroduceView.IsComplete())
					{
						componentGuideIntroduceView.Update(deltaTime);
						allComponentGuideIntroduceViewComplete = false;
					}
				}
				// The fade needs the queue to be empty as well, so it cannot start while the first
				// line is still delayed.
				if (allComponentGuideIntroduceViewComplete && introduceQueue.Count == 0)
				{
					introduceDisAppearTimer += deltaTime;
					// Alpha falls linearly with the fade timer; for example, 0.25 seconds into a
					// one-second fade every line has alpha 0.75.
					float disAppearAlpha =  (INTRODUCE_DISAPPEAR_TIME - introduceDisAppearTimer) / INTRODUCE_DISAPPEAR_TIME;
					foreach (ComponentGuideIntroduceView componentGuideIntroduceView in introduceViewList)
					{
						componentGuideIntroduceView.lbl_introduce.SetAlpha(disAppearAlpha);
					}
					// After the fade the queue, the views and the grid are cleared before
					// NextStep, so the next introduction starts empty.
					if (introduceDisAppearTimer > INTRODUCE_DISAPPEAR_TIME)
					{
						introduceDisAppearTimer = 0;
						introduceQueue.Clear();
						introduceViewList.Clear();
						grid_introduce.ClearItem();
						GuideMgr.Ins.NextStep();
					}
				}
				break;
		}

		// The block keeps running while the timer is at least 0; after a reset to 0 it runs once
		// more and then stops at a negative value.
		if (maskAlphaTimer >= 0)
		{
			maskAlphaTimer -= deltaTime;
			float spriteAlpha;
			// spriteAlpha is 1 while more than half of MASK_ALPHA_LIFE_TIME remains and then falls
			// linearly, for example to 0.5 with 0.5 seconds left, before the bounds below are
			// applied.
			if (maskAlphaTimer < MASK_ALPHA_LIFE_TIME / 2)
			{
				spriteAlpha = maskAlphaTimer / (MASK_ALPHA_LIFE_TIME / 2);
			}
			else
			{
				spriteAlpha = 1;
			}
			if (spriteAlpha > MASK_ALPHA_MIN)
			{
				spriteAlpha = MASK_ALPHA_MIN;
			}
			if (spriteAlpha < MASK_ALPHA_MIN)
			{
				spriteAlpha = MASK_ALPHA_MIN;
			}
			SetButtonAlpha(spriteAlpha);
		}
	}
	
	private void DialogNextBtnClick(CButton source)
	{
		// The dialog voice named in GuideMgr by DialogGuide is stopped before advancing, so it
		// does not play over the next step.
		SoundManager.Ins.sePlayer.StopSe(GuideMgr.Ins.curGuideDialogSoundName);
		GuideMgr.Ins.NextStep();
	}
	
	//跳过按钮按下广播
	private void SkipBtnClick(CButton source)
	{
		GuideMgr.Ins.Skip();
	}
	
	//遮罩按下广播
	private void MaskBtnClick(CButton source)
	{
		LogUtil.Log_sl(source.tf.name);
		// Restarts the mask countdown in Update from its full length.
		maskAlphaTimer = MASK_ALPHA_LIFE_TIME;
	}

	
	//等待
	public void Wait(bool showMask = true)
	{
		// Open comes first so the panel is shown before any section is toggled.
		Open();

		eGuideViewType = EGuideViewType.wait;
		maskAlphaTimer = 0;		
		
		// showMask decides whether the full-screen mask blocks input while the guide waits for its
		// step to complete.
		btn_mask.SetActive(showMask);
		
		go_introduce.SetActive(false);
		go_function.SetActive(false);
		go_dialog.SetActive(false);
		
		go_skip.SetActive(false);
	}
	
	//介绍指引
	//引导语句用|分割 
	private readonly List<ComponentGuideIntroduceView> introduceViewList = new List<ComponentGuideIntroduceView>();
	/// <summary>
	/// Lines still waiting to appear, filled by IntroduceGuide and drained one per interval by
	/// Update.
	/// </summary>
	private readonly Queue<string> introduceQueue = new Queue<string>();
    /// <summary>
    /// Created on the first introduction and then only reactivated, so later introductions reuse
    /// the same effect object.
    /// </summary>
    private GameObject eff_introduce;

	public void IntroduceGuide(string content, string bgSpriteName)
	{
		Open();

		eGuideViewType = EGuideViewType.introduceGuide;
		maskAlphaTimer = 0;	
		
		btn_mask.SetActive(true);
		
		go_introduce.SetActive(true);
		go_function.SetActive(false);
		go_dialog.SetActive(false);

		go_skip.SetActive(true);

	    if (eff_introduce == null)
	    {
            eff_introduce = Singleton<EffectManager>.Ins.PlayUiEffect("xinshouyindao_xiaoyan", go_introduce.tf, btn_skip.GetWidget(), 0, true);
	    }
        if (eff_introduce != null)
        {
            eff_introduce.SetActive(true);
        }

		introduceQueue.Clear();
		introduceViewList.Clear();
		grid_introduce.ClearItem();
		// Each '|'-separated part becomes one line; content with no '|' gives a single line, and
		// an empty string gives one empty line.
		string[] introduceNameList = content.Split('|');
		foreach (string introduceName in introduceNameList)
		{
			introduceQueue.Enqueue(introduceName);
		}
        //该引导步骤文字延后显示
        if (GuideMgr.Ins.CurGuideStep == 1001000)
        {
            // For step 1001000 the timer starts at -3, so the first line appears after 4 seconds
            // instead of at once.
            introduceIntervalTimer = -INTRODUCE_LABEL_LIFETIME;
        }
        else
        {
            // Starting at the interval makes the first line appear on the next Update.
            introduceIntervalTimer = INTRODUCE_LABEL_INTERVAL;
        }      
	}
	
	//功能指引
	public void OperationGuide(Vector2 centerPosition, Vector2 centerSize, 
		EGuideArrowDirection eGuideArrowDirection, string explain, bool showMask)
	{
		Open();

		eGuideViewType = EGuideViewType.operationGuide;
		maskAlphaTimer = 0;		
		
		btn_mask.SetActive(false);
		
		go_introduce.SetActive(false);
		go_function.SetActive(true);
		go_dialog.SetActive(false);
		
		go_skip.SetActive(false);
		
		go_function_center.Position = centerPosition;
		// The highlighted area is resized only when the center object has a UIWidget; otherwise it
		// keeps its prefab size.
		UIWidget uiWidget = go_function_center.GetWidget();
		if (uiWidget != null)
		{
			uiWidget.width = (int)centerSize.x;
			uiWidget.height = (int)centerSize.y;
		}

		if (showMask)
		{
			btn_function_mask_up.SetActive(true);
			btn_function_mask_right.SetActive(true);
			btn_function_mask_down.SetActive(true);
			btn_function_mask_left.SetActive(true);

			// Each mask is re-anchored after the center has moved and been resized, so it
			// recomputes its placement.
			btn_function_mask_up.Go.GetComponent<UIAnchor>().Reposition();
			btn_function_mask_right.Go.GetComponent<UIAnchor>().Reposition();
			btn_function_mask_down.Go.GetComponent<UIAnchor>().Reposition();
			btn_function_mask_left.Go.GetComponent<UIAnchor>().Reposition();
		}
		else
		{
			btn_function_mask_up.SetActive(false);
			btn_function_mask_right.SetActive(false);
			btn_function_mask_down.SetActive(false);
			btn_function_mask_left.SetActive(false);
		}
		
		// A center direction shows the finger on the target; any other direction shows the arrow
		// instead.
		if (eGuideArrowDirection == EGuideArrowDirection.center)
		{
			go_function_finger.SetActive(true);
			go_function_arrow.SetActive(false);
		}
		else
		{
			go_function_finger.SetActive(false);
			go_function_arrow.SetActive(true);
			// The arrow is rotated about z by 0, 90, 180 or 270 degrees for top, left, bottom and
			// right, and anchored to the matching side.
			switch (eGuideArrowDirection)
			{
				case EGuideArrowDirection.top:
					go_function_arrow.Go.GetComponent<UIAnchor>().side = UIAnchor.Side.Top;
					go_function_arrow.EulerAngles = Vector3.zero;
					break;
				case EGuideArrowDirection.left:
					go_function_arrow.Go.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
					go_function_arrow.EulerAngles = new Vector3(0, 0, 90);
					break;
				case EGuideArrowDirection.bottom:
					go_function_arrow.Go.GetComponent<UIAnchor>().side = UIAnchor.Side.Bottom;
					go_function_arrow.EulerAngles = new Vector3(0, 0, 180);
					break;
				case EGuideArrowDirection.right:
					go_function_arrow.Go.GetComponent<UIAnchor>().side = UIAnchor.Side.Right;
					go_function_arrow.EulerAngles = new Vector3(0, 0, 270);
					break;
			}
			go_function_arrow.Go.GetComponent<UIAnchor>().Reposition();
		}

		// Only an exactly empty explain string hides both hint boxes.
		if (explain != string.Empty)
		{
			//选中手指进行提示
			if (eGuideArrowDirection == EGuideArrowDirection.center)
			{
				//控制显示/隐藏
				go_function_arrow_explain.SetActive(false);
				go_function_finger_explain.SetActive(true);
				
				//提示文字设置
				lbl_function_finger_explain.Text = explain;
				// Example: a 200x40 label gives a 280x70 background, and the hint is placed at x =
				// -140 - 70 = -210, to the left of the finger.
				sp_function_finger_explain_bg.Size = lbl_function_finger_explain.Size + new Vector2(80, 30);
				
				//指引坐标
				go_function_finger_explain.tf.localPosition = new Vector3(-sp_function_finger_explain_bg.Size.x / 2 - 70, 0, 0);
			}
			//选中箭头进行提示
			else
			{
				//控制显示/隐藏
				go_function_finger_explain.SetActive(false);
				go_function_arrow_explain.SetActive(true);
				
				//提示文字设置
				lbl_function_arrow_explain.Text = explain;
				sp_function_arrow_explain_bg.Size = lbl_function_arrow_explain.Size + new Vector2(80, 30);
				
				//指引坐标
				switch (eGuideArrowDirection)
				{
					case EGuideArrowDirection.top:
						go_function_arrow_explain.Go.GetComponent<UIAnchor>().side = UIAnchor.Side.Top;
						go_function_arrow_explain.Go.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, sp_function_arrow_explain_bg.Size.y / 2);
						break;
					case EGuideArrowDirection.left:
						go_function_arrow_explain.Go.GetComponent<UIAnchor>().side = UIAnchor.Side.Top;
						go_function_arrow_explain.Go.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, sp_function_arrow_explain_bg.Size.x / 2);
						break;
					case EGuideArrowDirection.bottom:
						go_function_arrow_explain.Go.GetComponent<UIAnchor>().side = UIAnchor.Side.Top;
						go_function_arrow_explain.Go.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, sp_function_arrow_explain_bg.Size.y / 2);
						break;
					case EGuideArrowDirection.right:
						go_function_arrow_explain.Go.GetComponent<UIAnchor>().side = UIAnchor.Side.Top;
						go_function_arrow_explain.Go.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, sp_function_arrow_explain_bg.Size.x / 2);
						break;
				}
				go_function_arrow_explain.Go.GetComponent<UIAnchor>().Reposition();
			}
		}
		else
		{
			// Both hints are hidden so a hint from an earlier step does not stay on screen.
			go_function_finger_explain.SetActive(false);
			go_function_arrow_explain.SetActive(false);
		}
	}
	
	//对话指引
	public void DialogGuide(string roleName, string roleImage, string content)
	{
		Open();

		eGuideViewType = EGuideViewType.dialogGuide;
		maskAlphaTimer = 0;		
		
		btn_mask.SetActive(false);
		
		go_introduce.SetActive(false);
		go_function.SetActive(false);
		go_dialog.SetActive(true);
		
		go_skip.SetActive(false);
        
        go_button.SetActive(false);

		//配置判断
		Vector2 roleImagePosition;
		Vector3 roleImageEulerAngles;
		// The role name is matched against localized text 532, and the substitution below needs a
		// created player role.
		if (roleName == Language.GetTextByLanguageId(532)			//机师前辈
			&& RoleData.Ins.GetCurRole() != null)					//玩家已创建角色
		{
			lbl_dialog_role_name.Text = RoleData.Ins.GetCurRole().rolename;		//重置为玩家姓名
			// The player's portrait is placed on the right and flipped 180 degrees about y; other
			// speakers stay on the left without rotation.
			roleImagePosition = new Vector2(290, -220);		//重置为玩家坐标
			roleImageEulerAngles = new Vector3(0, 180, 0);	//翻转
			// The player's image name is built from the role's imageId, so it always takes the
			// atlas sprite path below.
			roleImage = "pic_rwyh_0001_0" + RoleData.Ins.GetCurRole().imageId;	//加载玩家图片
		}
		else
		{
			lbl_dialog_role_name.Text = roleName;
			roleImagePosition = new Vector2(-260, -220);
			roleImageEulerAngles = Vector3.zero;
		}

		//设置
		if (roleImage.StartsWith("pic_rwyh"))
		{
			// Names starting with pic_rwyh come from the 33_rwyh atlas; any other name is loaded
			// through the texture handle.
			sp_dialog_role_image.SetActive(true);
			tx_dialog_role_texture.SetActive(false);
			sp_dialog_role_image.SetSprite(Singleton<AtlasMgr>.Ins.GetAtlasByName("33_rwyh"), roleImage, UIWidget.Pivot.BottomRight);
		}
		else
		{
			sp_dialog_role_image.SetActive(false);
			tx_dialog_role_texture.SetActive(true);
			textureHandle.TexSpriteName = roleImage;
			textureHandle.SetPivot(UIWidget.Pivot.BottomRight);
		}

		// Position and rotation are applied to both portrait widgets, so whichever one is visible
		// is placed correctly.
		sp_dialog_role_image.EulerAngles = roleImageEulerAngles;
		sp_dialog_role_image.Position = roleImagePosition;
		tx_dialog_role_texture.EulerAngles = roleImageEulerAngles;
		tx_dialog_role_texture.Position = roleImagePosition;
		lbl_dialog_content.Text = content;
		lbl_dialog_next.Text = Language.GetTextByLanguageId(522);

		// Stored in GuideMgr so that DialogNextBtnClick can stop this voice.
		string curGuideDialogSoundName = "chongfeng";		//驾驶员语音
		GuideMgr.Ins.curGuideDialogSoundName = curGuideDialogSoundName;
	}

	//任务进度提示
	public void TaskGuide(string taskName, string taskProgress)
	{
		// Task progress is independent of the view mode, so it can overlay whichever section is
		// active.
		Open();
		
		maskAlphaTimer = 0;		
		
		if (taskName != string.Empty)
		{
			go_task.SetActive(true);
			lbl_task_name.Text = taskName;
			lbl_task_progress.Text = taskProgress;
			// The completion effect shows only when the progress text contains localized text 533.
			if (taskProgress.Contains(Language.GetTextByLanguageId(533)))
			{
				go_task_effect.SetActive(true);
			}
			else
			{
				go_task_effect.SetActive(false);
			}
		}
		else
		{
			go_task.SetActive(false);
		}
	}

	/// <summary>
	/// Gives one alpha to the dialog next sprite and to all four operation masks; the full-screen
	/// mask sprite is not changed here.
	/// </summary>
	private void SetButtonAlpha(float alpha)
	{
		sp_dialog_next.SetSpriteAlpha(alpha);
		
		sp_function_mask_up.SetSpriteAlpha(alpha);
		sp_function_mask_right.SetSpriteAlpha(alpha);
		sp_function_mask_down.SetSpriteAlpha(alpha);
		sp_function_mask_left.SetSpriteAlpha(alpha);
	}
	
	public EGuideViewType GetCurGuideViewType()
	{
		return eGuideViewType;
	}

    /// <summary>
    /// Reveals the button that DialogGuide hides, and is meant to be called after a dialog has
    /// opened.
    /// </summary>
    public void ShowButtonOnDialog()
    {
        go_button.SetActive(true);
    }

	/// <summary>
	/// Unlike the other modes it neither calls Open nor changes eGuideViewType, so Update keeps its
	/// previous behavior.
	/// </summary>
	public void OnlyShowMask()
	{
		btn_mask.SetActive(true);
		
		go_introduce.SetActive(false);
		go_function.SetActive(false);
		go_dialog.SetActive(false);
		
		go_skip.SetActive(false);
	}

    private void OnDialogBtnClicked(CButton btn)
    {
        // The gold supplement request is sent only while the guide is still incomplete; the step
        // advances in both cases.
        if (!GuideMgr.Ins.IsGuideComplete())
        {
            GeneralData.Ins.SendGeneralGoldSupplement();
        }
        GuideMgr.Ins.NextStep();
    }
}
