/*
 * Shows one announcement at a time in a window whose OK button asks LoginData for the next one;
 * LoginData closes the window once its queue is empty. The background texture is loaded each time
 * the window opens and released on close.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

public class NoticeMediator : BaseMediator {

    private CTexture bg;
    private CLabel lbl_title;
    private CLabel lbl_content;
    private CButton btn_sure;
	private CLabel lbl_d_sure;

	public NoticeMediator(){
	}
	public override void LoadWin(){
		LoadWinPrefab("panel/system/panel_notice");
	}
    protected override void GetCom()
    {
        this.bg = this.panel.GetCom("(Texture)bg") as CTexture;
        this.lbl_title = this.panel.GetCom("(Label)lbl_title") as CLabel;
        this.lbl_content = this.panel.GetCom("(Label)lbl_content") as CLabel;
        this.btn_sure = this.panel.GetCom("(Button)btn_sure") as CButton;
        this.lbl_d_sure = this.panel.GetCom("(Label)lbl_d_sure") as CLabel;
    }
    protected override void FirstOpen()
    {
        GetCom();
        SetFix(163);
        this.btn_sure.SetClickDelegate(OnBtnSure);

        this.lbl_d_sure.Text = Language.GetTextByLanguageId(1);
    }

    public override void Open()
    {
        base.Open();
        BundleManager.Ins.LoadTexture(PathUtil.GetTextureRelativePath("vest/ui_dl_0009_01"), LoadDelegateTexture);
    }
    public override void Close(CButton source = null)
    {
        // Close is ignored unless the window has been initialised and is open, so LoginData can
        // call it when nothing is shown.
        if (!MediatorManager.Ins.GetBaseMediator<NoticeMediator>().isInit || !MediatorManager.Ins.GetBaseMediator<NoticeMediator>().IsOpen) {
            return;
        }
        base.Close(source);
        if (bg.uiTexture.mainTexture != null)
        {
            bg.uiTexture.mainTexture = null;
        }
    }

    private void LoadDelegateTexture(string interim, Object asset)
    {
        if (asset != null)
        {
            bg.uiTexture.mainTexture = asset as Texture;
        }
    }

    /// <summary>
    /// Opens before checking the notice, so a null notice still shows the window with its previous
    /// text. Literal backslash-n pairs in the content become real line breaks, so the two
    /// characters \ and n between "a" and "b" display as two lines.
    /// </summary>
    public void ShowNotice(NoticeMessageVo noticeMessageVo)
    {
        Open();
        if (noticeMessageVo == null)
        {
            return;
        }
        this.lbl_title.Text = noticeMessageVo.title;
        this.lbl_content.Text = noticeMessageVo.content.Replace("\\n", "\n");
    }

    public void OnBtnSure(CButton btn)
    {
        LoginData.Ins.ShowNextNotice();
    }
}
