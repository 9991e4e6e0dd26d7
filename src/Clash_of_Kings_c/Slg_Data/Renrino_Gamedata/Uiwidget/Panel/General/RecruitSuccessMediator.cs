/*
 * Shows newly recruited generals one at a time from a queue. Callers add general types with
 * EnqueueNewGeneral, and Open then shows the first one. Each click on the mask or the show button
 * dequeues the next general, and the panel closes itself once the queue is empty.
 * curShowGeneralType remembers the general on screen, so the show button can open its details.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RecruitSuccessMediator : BaseMediator
{
    private CTexture sp_general_image; //武将大图
    private TextureHandle textureHandle;
    private CLabel lbl_recruit_success; //招募成功（武将）
    private CButton btn_show; //查看按钮 
    private CLabel label_show;

    private int curShowGeneralType; //当前展示的武将
    /// <summary>
    /// Items stay queued across openings until they are shown. Enqueuing before Open is what gives
    /// Open something to show; an empty queue closes the panel immediately.
    /// </summary>
    private Queue<int> recruitGeneralTypeQueue = new Queue<int>(); //等待展示的新武将队列

    public RecruitSuccessMediator():base()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/general/recruit/panel_recruit_success");
    }

    protected override void GetCom()
    {
        this.sp_general_image = this.panel.GetCom("(Texture)sp_general_image") as CTexture;
        this.textureHandle = this.sp_general_image.Go.GetComponent<TextureHandle>();
        this.btn_show = this.panel.GetCom("(Button)btn_show") as CButton;
        this.lbl_recruit_success = this.panel.GetCom("(Label)lbl_recruit_success") as CLabel;
        this.label_show = this.panel.GetCom("(Label)label_show") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(70);
        Singleton<EffectManager>.Ins.PlayUiEffect("zhaomuchenggong_beijing", sp_general_image.tf, sp_general_image.GetWidget(), 0, false);

        // Clicking the mask advances to the next general, and closes the panel once none remain.
        maskView.btn_mask.SetClickDelegate(ShowNextNewGeneral);
        this.btn_show.SetClickDelegate(ShowBtnClick);
        this.label_show.Text = Language.GetTextByLanguageId(1541);
    }

    public override void Open()
    {
        base.Open();
        //打开下一个新武将界面
        ShowNextNewGeneral();
    }

    //点击查看武将详情
    private void ShowBtnClick( CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().Open();
        // The details screen is opened for the general on display before the queue advances.
        // Advancing replaces curShowGeneralType and may close this panel.
        MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().ShowGeneral(curShowGeneralType, EGeneralInfoTab.none); //这里直接展示了第一种功能
        ShowNextNewGeneral();
        AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.LookOverGeneral);
    }

    //添加一个招募成功的武将到队列
    public void EnqueueNewGeneral(int generalType)
    {
        this.recruitGeneralTypeQueue.Enqueue(generalType);
    }

    //显示下一个武将，如果不存在则关闭界面
    public void ShowNextNewGeneral( CButton source = null)
    {
        // Each call consumes exactly one queued type. The sound plays even if no GeneralVo is
        // found for it.
        if (this.recruitGeneralTypeQueue.Count > 0)
        {
            this.curShowGeneralType = this.recruitGeneralTypeQueue.Dequeue();

            // 设置界面展示
            GeneralVo getGeneral = GeneralData.Ins.GetGeneral(this.curShowGeneralType);
            if (getGeneral != null)
            {
                // The portrait name is "wujiang_" plus the config's headsculpture value. For
                // example, headsculpture 12 gives "wujiang_12".
                this.textureHandle.TexSpriteName = "wujiang_" + getGeneral.configVo.headsculpture;
                // The general's name is coloured by rarity and wrapped, together with the leading
                // text and "！", in the outer "bebeb7" colour.
                this.lbl_recruit_success.Text = Const.GetColorString(Language.GetTextByLanguageId(619) +
                    Const.GetColorString(getGeneral.configVo.name, Const.GetRareColorStr(getGeneral.configVo.eGeneralRare)) + "！", "bebeb7");
                AssistantMgr.Ins.CheckGuideBind(getGeneral.configVo.eGeneralRare, getGeneral.messageVo.grantState);

            }

            // 播放音效
            SoundManager.Ins.sePlayer.PlaySE("ui_zhaomuchenggong");
        }
        else
        {
            // Close is only reached when the queue is empty, so every enqueued general is shown
            // first.
            this.Close();
        }
    }

    public Vector2 BtnShow
    {
        get { return this.btn_show.Position; }
    }


}
