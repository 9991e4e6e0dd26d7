/*
 * Shows popups described by PopUpVo, one at a time: a title, scrollable text, an optional consume
 * checkbox and one or two buttons whose callbacks come from the vo. OpenPupUp shows a vo at once
 * when the panel is closed and queues it otherwise. A button handler runs the vo's callback and
 * then Process either shows the next queued vo or closes the panel. UpdateWin fills title, content
 * and buttons, RePosition sizes the clip area and background from the text height, and
 * MiddleGoContent recenters the content block vertically. The vo field is state shared by every
 * handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//负责显示提示窗以及触发按钮回调
public class PopUpMediator : BaseMediator {
	//背景
	protected CSprite sp_bg;
	//放组件的table
	protected CTable tb_popup;
	//顶端标题区域
	protected CGameObject go_title;
	//标题文字
	protected CLabel lbl_title;
	//X 关闭按钮
	protected CButton btn_close;

	//裁剪的容器
	protected CGameObject go_content;

	protected CSprite sp_content_border;
	protected CScrollPanel spl_content;

	//内容文字
	protected CLabel lbl_content;

	//checkbox
	protected CGameObject go_tip;

	protected CCheckbox cb_tip;

	//按钮所在的位置
	protected CGameObject go_button;
	protected CGrid grid_button;

	//双按钮时的取消按钮
	protected CButton btn_canel;
	protected CLabel lbl_canel;

	//单按钮时的确定按钮
	protected CButton btn_ok;
	protected CLabel lbl_ok;

	//双按钮时的确定按钮
	protected CButton btn_sure;
	protected CLabel lbl_sure;

	protected CLabel lbl_tip;

	/// <summary>
	/// The popup currently shown; the button handlers use it without a null check, so it must be
	/// set before any button can be clicked.
	/// </summary>
	private PopUpVo vo;

	/// <summary>
	/// Cap on the clip height; longer text scrolls inside this height and the border sprite is
	/// shown.
	/// </summary>
	private const int MAX_SPL_HEIGHT = 450;
	private const int CONTENT_MARGIN = 10;
	/// <summary>
	/// Minimum text height used for layout, so short text still gets a fixed-size content area.
	/// </summary>
	private const int LAB_TEXT_DEFAULT_HEIGHT = 108;

	/// <summary>
	/// Popups requested while one is showing; Process takes them in arrival order.
	/// </summary>
	private Queue<PopUpVo> queue = new Queue<PopUpVo> ();

	public PopUpMediator () {

		}

	public override void LoadWin() {
        
		LoadWinPrefab ("panel/system/panel_popup");

	}

	public override void DestoryWin() {
		// Pending popups are dropped when the window is destroyed, so none of them is shown later.
		queue.Clear ();
		base.DestoryWin ();

	}

	protected override void GetCom() {
		this.sp_bg = this.panel.GetCom ("(Sprite)sp_bg")as CSprite;

		this.tb_popup = this.panel.GetCom ("(Table)tb_popup")as CTable;

		//====
		this.go_title = this.panel.GetCom ("(GameObject)go_title");
		this.lbl_title = this.panel.GetCom ("(Label)lbl_title")as CLabel;
		this.btn_close = this.panel.GetCom ("(Button)btn_close")as CButton;

		//=======
		this.go_content = this.panel.GetCom ("(GameObject)go_content");
		this.sp_content_border = this.panel.GetCom ("(Sprite)sp_content_border")as CSprite;
		this.spl_content = this.panel.GetCom ("(ScrollPanel)spl_content")as CScrollPanel;
		this.lbl_content = this.panel.GetCom ("(Label)lbl_content")as CLabel;

		//=======
		this.go_tip = this.panel.GetCom ("(GameObject)go_tip");
		this.cb_tip = this.panel.GetCom ("(Checkbox)cb_tip")as CCheckbox;

		//按钮区域
		this.go_button = this.panel.GetCom ("(GameObject)go_button");
		this.grid_button = this.panel.GetCom ("(Grid)grid_button")as CGrid;

		//按钮
		this.btn_canel = this.panel.GetCom ("(Button)btn_canel")as CButton;
		this.lbl_canel = this.panel.GetCom ("(Label)lbl_canel")as CLabel;
		this.btn_ok = this.panel.GetCom ("(Button)btn_ok")as CButton;
		this.lbl_ok = this.panel.GetCom ("(Label)lbl_ok")as CLabel;
		this.btn_sure = this.panel.GetCom ("(Button)btn_sure")as CButton;
		this.lbl_sure = this.panel.GetCom ("(Label)lbl_sure")as CLabel;

		//checkbox 后面的文字 
		this.lbl_tip = this.panel.GetCom ("(Label)lbl_tip")as CLabel;
	}

	protected override void Init() {
		this.GetCom ();
		//这个panel的层级
		this.SetFix (149);

		//checkbox 的状态改变
		this.cb_tip.canEmpty = true;
		this.cb_tip.SetStateChange (this.TipStateChange);
		//确定按钮
		this.btn_sure.SetClickDelegate (this.ClickSureDelegate);
		//1个按钮
		this.btn_ok.SetClickDelegate (this.ClickSureDelegate);
		//2按钮的情况下取消按钮
		this.btn_canel.SetClickDelegate (this.ClickCanelDelegate);
		//右上角关闭
		this.btn_close.SetClickDelegate (this.Close);

		// The checkbox caption is set once here and is not changed per popup.
		this.lbl_tip.Text = Language.GetTextByLanguageId(1008);
	}

	//checkbox 的状态改变
	protected void TipStateChange(CCheckbox checkbox, bool state) {
		// consumeTipId picks which mute setting the checkbox writes: 1 and 2 each map to one
		// setting, and any other value writes nothing.
		if(this.vo != null) {
			if(this.vo.consumeTipId == 1) {
				LocalDataMgr.Ins.SetOtherConsumeMute(state);
			}
			else if(this.vo.consumeTipId == 2) {
				LocalDataMgr.Ins.SetBuildingAddSpeedMute(state);
			}
		}
	}

	//取消按钮
	protected void ClickCanelDelegate (CButton source) {
		// The cancel callback runs while vo still refers to the current popup; Process then
		// replaces vo or closes the panel.
		if (this.vo.delegateCanel != null) {
			this.vo.delegateCanel ();
		}

		this.Process ();
	}

	private void Process() {
		// Each dequeued vo is drawn with UpdateWin on the panel that is already open, without
		// opening it again.
		if (this.queue.Count > 0) {
			this.vo = this.queue.Dequeue ();
			this.UpdateWin ();
		}else{
			//关闭
			this.Close(null);
		}
	}

    //确定按钮
	protected void ClickSureDelegate(CButton source) {
		// The sure callback runs before the close-or-refresh choice, so it sees the current vo.
		if(this.vo.delegateSure != null) {
			this.vo.delegateSure();
		}

        //确定后是否关闭当前窗口，不关闭则刷新
		if(this.vo.isCloseCurWin) {
			this.Process();
		}else{
			// When isCloseCurWin is false the same vo is drawn again and the popup stays, for
			// example after the callback has changed the vo's fields.
			this.UpdateWin();
		}
	}

	public void OpenPupUp(PopUpVo vo) {
		// The X button calls Close directly, not Process, so entries queued here stay in the queue
		// until a later sure or cancel click or DestoryWin.
		if(this.IsOpen) {

			this.queue.Enqueue(vo);
		}else{
			this.vo = vo;
			this.Open();
		}
	}

    public void OpenPupUpDebug(PopUpVo vo)
    {
        // Bypasses the queue: if a popup is already showing, its vo is replaced, and Open is
        // called either way.
        this.vo = vo;
        this.Open();
    }

	public void UpdateWin(PopUpVo vo) {
		// Replaces the shown vo and redraws without queueing or opening the panel.
		this.vo = vo;
		this.UpdateWin();
	}

	public override void UpdateWin() {

		//1标题
        ShowTitle();

		//2内容
		this.ShowContent();

		//3按钮
		this.ShowButton();
		// RePosition must follow ShowContent because it reads the label size that the new text
		// produces.
		this.RePosition();

		// first is set by FirstOpen; on first open the centering runs after a 0.01 s one-time
		// timer that also clears first, and later calls center right away.
		if(this.first) {
			//第一次打开时延迟居中
			TimerMgr.Ins.AddTimer(delegate(object [] args) {
				this.MiddleGoContent();
				this.first = false;
			}, 0.01f, TimerMgr.eTaskType.OneTime);
		}else{
            //go_content 居中
			this.MiddleGoContent();
		}

	}

	private void ShowTitle() {
		// An empty title falls back to the language's default tip text.
		if(this.vo.strTitle != string.Empty) {
			this.lbl_title.Text = this.vo.strTitle;
		}else{
            //默认提示文字
			this.lbl_title.Text = Singleton<Language>.Ins.tip;
		}
	}

	private void ShowContent() {
		this.lbl_content.SetActive(true);
		// fontSize is copied as given; PopUpVo leaves it at 0 unless the caller sets it.
		this.lbl_content.uiLabel.fontSize = this.vo.fontSize;
		//灰色显示内容
		this.lbl_content.Text = Const.GetColorString(this.vo.content, "bebeb7");
	}

	//单按钮或双按钮
	private void ShowButton() {
		// isTwo shows sure and cancel and hides ok; otherwise only ok is shown. Both modes use
		// strSure for the confirm caption, with the language default when it is empty.
		if(this.vo.isTwo) {
			this.btn_sure.SetActive(true);
			this.btn_canel.SetActive(true);
			this.btn_ok.SetActive(false);

			if(this.vo.strSure != string.Empty) {
				this.lbl_sure.Text = this.vo.strSure;
			}else{
				this.lbl_sure.Text = Singleton<Language>.Ins.sure;
			}
		}else{
			this.btn_sure.SetActive(false);
			this.btn_canel.SetActive(false);
			this.btn_ok.SetActive(true);

			if(this.vo.strSure != string.Empty) {
				//自定义文字的显示
				this.lbl_ok.Text = this.vo.strSure;
			}else{
				//默认就是确定
				this.lbl_ok.Text = Singleton<Language>.Ins.sure;
			}
		}
	}

	//内容重新定位
	private void RePosition() {
	    // Resets any earlier scroll so new content starts at the top.
	    this.spl_content.dragOffset = Vector2.zero;

		int ySize = 0;
		ySize += this.go_title.GetWidget().height;
		float tempHeight = 0f;
		// The area is the text height or the 108 minimum, plus a 10 margin above and below; a
		// 60-high label gives 108 + 20 = 128, and a 500-high label gives 520.
		if(this.lbl_content.Size.y > LAB_TEXT_DEFAULT_HEIGHT) {
			tempHeight = this.lbl_content.Size.y + CONTENT_MARGIN * 2;
		}else{
			tempHeight = LAB_TEXT_DEFAULT_HEIGHT + CONTENT_MARGIN * 2;
		}

		//文字太多高度不可超过450
		if(tempHeight > MAX_SPL_HEIGHT) {
			// Example: 520 is cut to 450, the text then scrolls inside it, and the border marks
			// the scroll area.
			tempHeight = MAX_SPL_HEIGHT;
			this.sp_content_border.SetActive(true);
		}else{
			this.sp_content_border.SetActive(false);
		}

		//设置scrollpanel的裁剪尺寸
		this.spl_content.clipSize = new Vector2(530f, tempHeight);
		//上下间距10
		this.spl_content.clipSoftness = new Vector2(0, 10f);

		// The label is placed at half the clip height minus the margin, so a 128 clip puts its top
		// at 64 - 10 = 54, and its x is minus half the label width.
		Vector2 tempSplContentSize = this.spl_content.clipSize;
        //文字水平居中
        float lblx =  0 - this.lbl_content.Size.x/2f;
        //文字顶端对齐裁剪区域
        float lbly = tempSplContentSize.y/2f - CONTENT_MARGIN;
		this.lbl_content.tf.localPosition = new Vector3(lblx,lbly, 0);
		//边框
		this.sp_content_border.Size = tempSplContentSize;
		// go_content is 3 taller than the clip area, and this height goes into the background
		// total.
		this.go_content.GetWidget().height = (int)tempSplContentSize.y + 3;
		ySize += this.go_content.GetWidget().height;

		// A nonzero consumeTipId shows the checkbox row unchecked for each popup and adds its
		// height to the total.
		if(this.vo.consumeTipId != 0) {
			this.go_tip.SetActive(true);
			this.cb_tip.IsChecked = false;
			ySize += this.go_tip.GetWidget().height;
		}else{
			this.go_tip.SetActive(false);
		}

		//按钮所在高度
		ySize += this.go_button.GetWidget().height;
		// The table is repositioned once every section has its final visibility and size.
		this.tb_popup.Reposition();
		//背景尺寸
		this.sp_bg.Size = new Vector2(600f, ySize + CONTENT_MARGIN);
	}

	protected override void FirstOpen() {
		this.first = true;
	}

	private bool first;

	//go_content 垂直方向居中
	private void MiddleGoContent() {
		// Each height is halved; the widget heights are ints, so their halves are truncated, for
		// example 131 becomes 65.
		float sp_content_height = this.lbl_content.Size.y / 2f;
		float cb_tip_height = this.go_tip.GetWidget().height / 2;
		float go_content_height = this.go_content.GetWidget().height / 2;
		float btn_height = this.lbl_tip.Size.y / 2f;
        float button_height = this.go_button.GetWidget().height / 2;

		float everyYPos1 = 0f;
		float everyYPos2 = 0f;
		float everyYPos3 = 0f;
		// If the label's half-height reaches go_content's, the block is pinned at y = 20;
		// otherwise the gaps above (everyYPos1) and below (everyYPos2) the text are compared and
		// the block moves by half their difference to even them out.
		if(sp_content_height >= go_content_height) {
			this.go_content.tf.localPosition = new Vector3(this.go_content.tf.localPosition.x, 20f, this.go_content.tf.localPosition.z);
		}else{
			everyYPos1 = go_content_height - this.lbl_content.tf.localPosition.y + sp_content_height;
			everyYPos2 = go_content_height - sp_content_height + cb_tip_height + this.lbl_content.tf.localPosition.y - btn_height;
            
			if(everyYPos2 > everyYPos1) {
				// Example: gaps of 40 above and 60 below move the block down by (60 - 40) / 2 =
				// 10.
				everyYPos3 = this.go_content.tf.localPosition.y - (everyYPos2 - everyYPos1) / 2f;
			}else{
				everyYPos3 = this.go_content.tf.localPosition.y + (everyYPos1 - everyYPos2) / 2f;
			}

			this.go_content.tf.localPosition = new Vector3(this.go_content.tf.localPosition.x, everyYPos3, this.go_content.tf.localPosition.z);
		}
	}
}

//提示窗的数据
public class PopUpVo {
	/// <summary>
	/// The string fields start as string.Empty, which is what ShowTitle and ShowButton test to pick
	/// the language defaults.
	/// </summary>
	public string strTitle = string.Empty;
	public string content = string.Empty;
	/// <summary>
	/// false gives the single ok button; true gives sure plus cancel.
	/// </summary>
	public bool isTwo;
	public string strSure = string.Empty;
    //确定或取消完了是否需要关闭
	public bool isCloseCurWin = true;
    //文字字号
	public int fontSize;
	//消耗提示类型，0 不显示 checkbox
	public int consumeTipId;
	/// <summary>
	/// Run by the sure or ok button; a null value is skipped.
	/// </summary>
	public VoidDelegate delegateSure;
	/// <summary>
	/// Run only by the cancel button, which exists only when isTwo is true.
	/// </summary>
	public VoidDelegate delegateCanel;

}
