/*
 * Guide panel that shows either a dialog box or a pointer (an arrow or a finger, each with
 * explanation text) placed around a center position. AssistantMgr supplies the current step ID,
 * the step index, the step config and the close flag. Init binds the components, starts the finger
 * effect and hooks the dialog button. A click hides everything and moves AssistantMgr to its next
 * step. ShowDialog and ShowArrow each hide the other part, so only one is visible at a time.
 * Update closes the panel 0.1 s after a mouse press unless the flag has been cleared.
 */
using UnityEngine;

/// <summary>
/// 引导面板
/// </summary>
public class AssistantGuideMediator : BaseMediator
{
    /// <summary>
    /// Offsets for the finger's explanation text, picked by fingerDirection 1 to 4 in ShowArrow.
    /// For example, 1 places the text 100 units above the center and 3 places it 192 units to the
    /// left.
    /// </summary>
    private UnityEngine.Vector2 fingerExplainPos_Top = new UnityEngine.Vector2(0, 100);
    private UnityEngine.Vector2 fingerExplainPos_Button = new UnityEngine.Vector2(0, -133);
    private UnityEngine.Vector2 fingerExplainPos_Left = new UnityEngine.Vector2(-192, 0);
    private UnityEngine.Vector2 fingerExplainPos_Right = new UnityEngine.Vector2(193, 0);

    private CGameObject go_dialog;                   //  对话框
    private CButton btn_dialog_next;                 //  下一步按钮
    private CSprite sp_dialog_next;                  //  下一步图片
    private CLabel lbl_dialog_role_name;             //  对话角色名称
    private CSprite sp_dialog_role_image;            //  对话角色头像
    private CLabel lbl_dialog_content;               //  对话内容
    private CLabel lbl_dialog_next;                  //  下一步文字内容

    private CGameObject go_function;                  //  功能性指引
    private CGameObject go_function_center;           //  功能指引中心点
    private CGameObject go_function_finger;           //  功能性指引指示手
    private CSprite sp_function_finger;              //  功能性指引指示手图标
    private CGameObject go_function_finger_explain;   //  功能指引指示手引导文字
    private CSprite sp_function_finger_explain_bg;    //  功能指引指示手引导文字背景
    private CLabel lbl_function_finger_explain;       //  功能指引指示手引导文字内容
    private CGameObject go_function_arrow;            //  功能指引指示箭头
    private CSprite sp_function_arrow;                //  功能指引指示箭头背景
    private CGameObject go_function_arrow_explain;    //  功能指引指示箭头引导文字
    private CSprite sp_function_arrow_explain_bg;     //  功能指引指示箭头引导文字背景
    private CLabel lbl_function_arrow_explain;        //  功能指引指示箭头引导文字内容

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/assistant/panel_guide_assistant");
    }

    protected override void GetCom()
    {
        go_dialog = panel.GetCom("(GameObject)go_dialog");
        btn_dialog_next = panel.GetCom("(Button)btn_dialog_next") as CButton;
        sp_dialog_next = panel.GetCom("(Sprite)sp_dialog_next") as CSprite;
        lbl_dialog_role_name = panel.GetCom("(Label)lbl_dialog_role_name") as CLabel;
        sp_dialog_role_image = panel.GetCom("(Sprite)sp_dialog_role_image") as CSprite;
        lbl_dialog_content = panel.GetCom("(Label)lbl_dialog_content") as CLabel;
        lbl_dialog_next = panel.GetCom("(Label)lbl_dialog_next") as CLabel;

        go_function = panel.GetCom("(GameObject)go_function");
        go_function_center = panel.GetCom("(GameObject)go_function_center");
        go_function_finger = panel.GetCom("(GameObject)go_function_finger");
        sp_function_finger = panel.GetCom("(Sprite)sp_function_finger") as CSprite;
        go_function_finger_explain = panel.GetCom("(GameObject)go_function_finger_explain");
        sp_function_finger_explain_bg = panel.GetCom("(Sprite)sp_function_finger_explain_bg") as CSprite;
        lbl_function_finger_explain = panel.GetCom("(Label)lbl_function_finger_explain") as CLabel;
        go_function_arrow = panel.GetCom("(GameObject)go_function_arrow");
        sp_function_arrow = panel.GetCom("(Sprite)sp_function_arrow") as CSprite;
        go_function_arrow_explain = panel.GetCom("(GameObject)go_function_arrow_explain");
        sp_function_arrow_explain_bg = panel.GetCom("(Sprite)sp_function_arrow_explain_bg") as CSprite;
        lbl_function_arrow_explain = panel.GetCom("(Label)lbl_function_arrow_explain") as CLabel;
    }

    protected override void Init()
    {
        // Must run first, because the effect and the click binding below read the fields it sets.
        GetCom();
        SetFix(161);
        SetMaskActive(false);
        
        // The click effect is attached to the finger's transform and uses the finger sprite's
        // widget, so it follows the finger's position.
        Singleton<EffectManager>.Ins.PlayUiEffect("xinshoudianji", go_function_finger.tf, sp_function_finger.GetWidget(), 0, false);
        btn_dialog_next.SetClickDelegate(OnDialogBoxClicked);
    }
    
    protected override void FirstOpen()
    {
        

    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    public void OnDialogBoxClicked(CButton source = null)
    {
        // Both parts are hidden before the step advances, so the next step starts from an empty
        // panel.
        ShowNone();// 关闭对话框
        // Step 29 reports FarmlandOne instead of DialogNext. Every other step simply advances the
        // dialog.
        if (AssistantMgr.Ins.GetCurStepID() == 29)
        {
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.FarmlandOne);
        }
        else
        {
            AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.DialogNext);
        }
    }

   
    /// <summary>
    /// 引导时会出现各种优化问题，点击关闭引导面板
    /// </summary>
    public override void Update(float deltaTime)
    {
        // Each left press while the panel is open schedules a 0.1 s check. When the check runs,
        // the panel closes only if isCloseGuidePanel is still true, and the flag is then set back
        // to true. Clearing the flag within that window keeps the panel open for exactly one
        // press.
        if (Input.GetMouseButtonDown(0) && IsOpen)
        {
            TimerMgr.Ins.AddTimer(delegate (object[] args)
            {
                if (AssistantMgr.Ins.isCloseGuidePanel)
                {
                    Close();
                }
                AssistantMgr.Ins.isCloseGuidePanel = true;
            }, 1 * 0.1f);
        }
    }



    /// <summary>
    /// 显示功能性引导小手
    /// </summary>
    public void ShowArrow(Vector2 centerPosition, int guideType, int guideDirection, string content)
    {
        go_dialog.SetActive(false);
        go_function.SetActive(true);
        go_function_center.Position = centerPosition;
        // guideType 1 shows the arrow and 2 shows the finger. Any other value leaves both pointer
        // pieces in their previous state, while go_function is still turned on.
        if (guideType == 1)
        {
            ShowArrow(true);
            lbl_function_arrow_explain.Text = content;
        }
        else if (guideType == 2)
        {
            ShowArrow(false);
            lbl_function_finger_explain.Text = content;
            // Defaults to 3 (left) when there is no config or the step index falls outside
            // fingerDirections.
            int fingerDirection = 3;
            int stepIndex = AssistantMgr.Ins.curAssistantStepIndex;
            if (AssistantMgr.Ins.curConfigVo != null && stepIndex >= 0 && stepIndex < AssistantMgr.Ins.curConfigVo.fingerDirections.Length)
            {
                fingerDirection = AssistantMgr.Ins.curConfigVo.fingerDirections[stepIndex];
            }
           
            // A value outside 1 to 4 leaves the text at its previous position.
            switch (fingerDirection)
            {
                case 1: go_function_finger_explain.Position = fingerExplainPos_Top; break;
                case 2: go_function_finger_explain.Position = fingerExplainPos_Button; break;
                case 3: go_function_finger_explain.Position = fingerExplainPos_Left; break;
                case 4: go_function_finger_explain.Position = fingerExplainPos_Right; break;
            }
        }
    }
    
    /// <summary>
    /// 显示对话框
    /// </summary>
    public void ShowDialog(string content, bool showBox = false)
    {
        go_dialog.SetActive(true);
        go_function.SetActive(false);
        lbl_dialog_role_name.Text = Language.GetTextByLanguageId(521);// 这个卡拉比预制体对应的id
        lbl_dialog_content.Text = content;

        // Steps with an ID of 100 or more use language text 522. Lower step IDs use 523.
        if (AssistantMgr.Ins.GetCurStepID() >= 100)
        {
            lbl_dialog_next.Text = Language.GetTextByLanguageId(522); // 这个["点击继续"预制体]对应的id
        }
        else
        {
            lbl_dialog_next.Text = Language.GetTextByLanguageId(523); // 这个["点击继续"预制体]对应的id
        }
    }

    public void ShowNone()
    {
        go_dialog.SetActive(false);
        go_function.SetActive(false);
    }

    /// <summary>
    /// When show is true, the arrow and its text are shown and the finger and its text are hidden.
    /// When false, it is the reverse.
    /// </summary>
    private void ShowArrow(bool show)
    {
        go_function_finger.SetActive(!show);
        go_function_finger_explain.SetActive(!show);
        go_function_arrow.SetActive(show);
        go_function_arrow_explain.SetActive(show);
    }
}
