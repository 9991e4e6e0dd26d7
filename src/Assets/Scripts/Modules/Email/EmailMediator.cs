/*
 * Drives the email window: a scrolling list of ComponentEmailView rows and a detail pane for the
 * selected email. FirstOpen subscribes to the add, update and delete delegates of EmailData, and
 * Open rebuilds the whole list from the store. The delegate handlers then patch single rows, but
 * only while the window is open. The selection is tracked in curSelectEmailId, where 0 means none,
 * and dicEmailId_View maps each id to its row. Button clicks only send requests, and the visible
 * changes come back through the delegates.
 */
using System.Collections.Generic;

public class EmailMediator : BaseMediator
{
    private CButton btn_close;
    private CScrollPanel spl_email_list;
    private CButton btn_delete_all;
    private CButton btn_receive_all;
    private CGameObject go_info_read;
    private CLabel lbl_info_read_title;
    private CLabel lbl_info_read_time;
    private CScrollPanel spl_info_read_content;
    private CLabel lbl_info_read_content;
    private CGameObject go_info_read_item;
    private CScrollPanel spl_info_read_item;
    private CButton btn_info_get;
    private CButton btn_info_delete;
    private CLabel lbl_d_title;
    private CLabel lbl_d_theme;
    private CLabel lbl_d_content;
    private CLabel lbl_d_extra;
    private CLabel lbl_d_deleteall;
    private CLabel lbl_d_receiveall;
    private CLabel lbl_d_get;
    private CLabel lbl_d_delete;
    private CLabel lbl_d_empty;

    /// <summary>
    /// 0 means no selection; DeleteBtnClick and GetItemBtnClick send whatever value this holds.
    /// </summary>
    private long curSelectEmailId = 0;
    /// <summary>
    /// Passed to each row checkbox through SetGroup; cleared together with the rows on every full
    /// rebuild.
    /// </summary>
    private List<CCheckbox> checkboxList = new List<CCheckbox>();
    /// <summary>
    /// Row lookup by email id, which lets AddEmail, UpdateEmail and DeleteEmail patch single rows
    /// without a rebuild.
    /// </summary>
    private Dictionary<long, ComponentEmailView> dicEmailId_View = new Dictionary<long, ComponentEmailView>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/email/panel_email");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_email_list = panel.GetCom("(ScrollPanel)spl_email_list") as CScrollPanel;
        btn_delete_all = panel.GetCom("(Button)btn_delete_all") as CButton;
        btn_receive_all = panel.GetCom("(Button)btn_receive_all") as CButton;
        go_info_read = panel.GetCom("(GameObject)go_info_read");
        lbl_info_read_title = panel.GetCom("(Label)lbl_info_read_title") as CLabel;
        lbl_info_read_time = panel.GetCom("(Label)lbl_info_read_time") as CLabel;
        spl_info_read_content = panel.GetCom("(ScrollPanel)spl_info_read_content") as CScrollPanel;
        lbl_info_read_content = panel.GetCom("(Label)lbl_info_read_content") as CLabel;
        go_info_read_item = panel.GetCom("(GameObject)go_info_read_item");
        spl_info_read_item = panel.GetCom("(ScrollPanel)spl_info_read_item") as CScrollPanel;
        btn_info_get = panel.GetCom("(Button)btn_info_get") as CButton;
        btn_info_delete = panel.GetCom("(Button)btn_info_delete") as CButton;
        lbl_d_title = panel.GetCom("(Label)lbl_d_title") as CLabel;
        lbl_d_theme = panel.GetCom("(Label)lbl_d_theme") as CLabel;
        lbl_d_content = panel.GetCom("(Label)lbl_d_content") as CLabel;
        lbl_d_extra = panel.GetCom("(Label)lbl_d_extra") as CLabel;
        lbl_d_deleteall = panel.GetCom("(Label)lbl_d_deleteall") as CLabel;
        lbl_d_receiveall = panel.GetCom("(Label)lbl_d_receiveall") as CLabel;
        lbl_d_get = panel.GetCom("(Label)lbl_d_get") as CLabel;
        lbl_d_delete = panel.GetCom("(Label)lbl_d_delete") as CLabel;
        lbl_d_empty = panel.GetCom("(Label)lbl_d_empty") as CLabel;
    }

    /// <summary>
    /// GetCom must run first, because InitDefault and the click hookups dereference the bound
    /// widgets.
    /// </summary>
    protected override void Init()
    {
        GetCom();
        SetFix(127);
        InitDefault();

        btn_close.SetClickDelegate(Close);
        btn_delete_all.SetClickDelegate(DeleteAllBtnClick);
        btn_receive_all.SetClickDelegate(ReceiveAllBtnClick);
        btn_info_get.SetClickDelegate(GetItemBtnClick);
        btn_info_delete.SetClickDelegate(DeleteBtnClick);
    }

    private void InitDefault()
    {
        lbl_d_title.Text = Language.GetTextByLanguageId(716);
        lbl_d_theme.Text = Language.GetTextByLanguageId(717);
        lbl_d_content.Text = Language.GetTextByLanguageId(718);
        lbl_d_extra.Text = Language.GetTextByLanguageId(719);
        lbl_d_deleteall.Text = Language.GetTextByLanguageId(720);
        lbl_d_receiveall.Text = Language.GetTextByLanguageId(721);
        lbl_d_get.Text = Language.GetTextByLanguageId(16);
        lbl_d_delete.Text = Language.GetTextByLanguageId(722);
        lbl_d_empty.Text = Language.GetTextByLanguageId(778);
    }

    /// <summary>
    /// The handlers added here check IsOpen themselves, so they ignore changes while the window is
    /// not open.
    /// </summary>
    protected override void FirstOpen()
    {
        dicEmailId_View.Clear();

        curSelectEmailId = 0;

        EmailData.Ins.addEmailDelegate += AddEmail;
        EmailData.Ins.updateEmailDelegate += UpdateEmail;
        EmailData.Ins.deleteEmailDelegate += DeleteEmail;

        go_info_read.SetActive(false);
    }

    public override void Open()
    {
        base.Open();

        RefreshEmailList();
    }
    
    /// <summary>
    /// Only the checked transition matters. The sender is matched to its row by scanning the views,
    /// and that email then becomes the selection and its details load.
    /// </summary>
    private void EmailStateChange(CCheckbox checkbox, bool state)
    {
        if (state)
        {
            foreach (ComponentEmailView view in dicEmailId_View.Values)
            {
                if (checkbox == view.cb_email)
                {
                    curSelectEmailId = view.emailVo.id;

                    ShowEmailInfo();

                    break;
                }
            }
        }
    }

    private void ReceiveAllBtnClick(CButton source)
    {
        // Sends type 2 with the default id 0; the result reaches the list through
        // ReceiveEmailsReceive and the delegates of EmailData.
        EmailData.Ins.SendReceiveEmails(2);
    }

    private void DeleteAllBtnClick(CButton source)
    {
        // Nothing is sent unless the popup invokes this callback.
        MediatorManager.Ins.OpenPopUpMediatorTwo(Language.GetTextByLanguageId(551), 
            ()=> {
                EmailData.Ins.SendDelEmails(2);
            }, Language.GetTextByLanguageId(63));
    }

    /// <summary>
    /// Uses the current selection, so with nothing selected this sends id 0.
    /// </summary>
    private void DeleteBtnClick(CButton source)
    {
        EmailData.Ins.SendDelEmails(1, curSelectEmailId);
    }

    private void GetItemBtnClick(CButton source)
    {
        EmailData.Ins.SendReceiveEmails(1, curSelectEmailId);
    }
    
    /// <summary>
    /// Full rebuild: clears the selection, hides the detail pane and recreates every row from a
    /// sorted copy of the store; resetDragOffset goes straight to Reposition.
    /// </summary>
    private void RefreshEmailList(bool resetDragOffset = true)
    {
        curSelectEmailId = 0;
        go_info_read.SetActive(false);
        spl_email_list.ClearItem();
        checkboxList.Clear();
        dicEmailId_View.Clear();
        List<EmailVo> emailList = EmailData.Ins.GetEmailList();

        SortUtil.Sort(emailList);

        for (int i = 0; i < emailList.Count; i++)
        {
            EmailVo emailVo = emailList[i];

            ComponentEmailView view = spl_email_list.AddItem<ComponentEmailView>();
            // Index 3 gives "03" and 12 gives "12"; AddEmail later parses these names back to
            // integers to shift the rows.
            view.go.name = i > 9 ? i.ToString() : "0" + i;
            view.emailVo = emailVo;
            view.cb_email.SetGroup(checkboxList);
            view.cb_email.SetStateChange(EmailStateChange);
            view.UpdateInfo();

            dicEmailId_View.Add(emailVo.id, view);
        }

        spl_email_list.Reposition(resetDragOffset);
    }

    /// <summary>
    /// Puts a newly stored email's row at the front by naming it "00" and raising every other row's
    /// numeric name by one. If the id already has a row, that row is refreshed, renamed "0" and an
    /// error is logged.
    /// </summary>
    private void AddEmail(long emailId)
    {
        if (!IsOpen)
        {
            return;
        }

        if (dicEmailId_View.ContainsKey(emailId))
        {
            ComponentEmailView view = dicEmailId_View[emailId];
            view.go.name = "0";
            view.emailVo = EmailData.Ins.GetEmail(emailId);
            view.UpdateInfo();

            LogUtil.LogError_sys("AddEmail 重复键值：" + emailId);
        }
        else
        {
            ComponentEmailView view = spl_email_list.AddItem<ComponentEmailView>();
            view.go.name = "00";
            view.emailVo = EmailData.Ins.GetEmail(emailId);
            view.cb_email.SetGroup(checkboxList);
            view.cb_email.SetStateChange(EmailStateChange);
            view.UpdateInfo();

            dicEmailId_View.Add(emailId, view);
        }
            

        foreach (ComponentEmailView item in dicEmailId_View.Values)
        {
            // The new or refreshed row keeps its name; only the other rows shift, for example "03"
            // becomes "04".
            if (item == dicEmailId_View[emailId])
            {
                continue;
            }
            int idx = GameUtil.IntParse(item.go.name) + 1;
            string value = idx > 9 ? idx.ToString() : "0" + idx;
            item.go.name = value;
        }
        // When scrolled farther than one grid step, the list keeps its offset and then moves back
        // by one step, for example (0, 250) with an interval of 100 becomes (0, 150). Otherwise
        // the offset is reset.
        if (spl_email_list.dragOffset.magnitude > spl_email_list.gridInterval)
        {
            spl_email_list.Reposition(false);
            spl_email_list.dragOffset -= new UnityEngine.Vector2(0, spl_email_list.gridInterval);
        }
        else
        {
            spl_email_list.Reposition(true);
        }
    }

    /// <summary>
    /// Refreshes the row and, when this email is the selection, redraws the detail pane from the
    /// store.
    /// </summary>
    private void UpdateEmail(long emailId)
    {
        if (!IsOpen)
        {
            return;
        }

        if (dicEmailId_View.ContainsKey(emailId))
        {
            ComponentEmailView view = dicEmailId_View[emailId];
            view.emailVo = EmailData.Ins.GetEmail(emailId);
            view.UpdateInfo();
        }

        if (curSelectEmailId != 0 && emailId == curSelectEmailId)
        {
            ShowEmailInfo();
        }
    }

    private void DeleteEmail(long emailId)
    {
        if (!IsOpen)
        {
            return;
        }

        // The selection is cleared before the row is removed, because this lookup needs the row
        // still present in the dictionary.
        if (curSelectEmailId != 0 && emailId == curSelectEmailId)
        {
            ComponentEmailView selectView = dicEmailId_View[curSelectEmailId];
            selectView.cb_email.IsChecked = false;
            curSelectEmailId = 0;
            go_info_read.SetActive(false);
        }

        if (dicEmailId_View.ContainsKey(emailId))
        {
            ComponentEmailView view = dicEmailId_View[emailId];
            dicEmailId_View.Remove(emailId);
            spl_email_list.RemoveItem(view);
            spl_email_list.Reposition(false);
        }
    }

    /// <summary>
    /// Fills the detail pane for curSelectEmailId, or hides it when the store has no such email.
    /// </summary>
    private void ShowEmailInfo()
    {
        EmailVo emailVo = EmailData.Ins.GetEmail(curSelectEmailId);

        if (emailVo != null)
        {
            // Showing an email in state 2 sends a state-change request. The reply comes back
            // through EmailChangeStatReceive and the update delegate, which call this method again
            // for the selected email.
            if (emailVo.messageVo.emailState == 2)
            {
                EmailData.Ins.SendEmailChangeStat(emailVo.id);
            }

            go_info_read.SetActive(true);
            lbl_info_read_title.Text = emailVo.messageVo.title;
            lbl_info_read_time.Text = GameUtil.GetDateString(emailVo.messageVo.sendTime);
            // Turns literal backslash-n sequences in the text into real line breaks.
            lbl_info_read_content.Text = emailVo.messageVo.content.Replace("\\n", "\n");

            spl_info_read_item.ClearItem();

            if (!string.IsNullOrEmpty(emailVo.messageVo.adjunctContent))
            {
                btn_info_get.SetActive(true);

                // Attachment text is a ';'-separated list of 'id|count' pairs, so "1001|5;1002|1"
                // yields two item views. Parts without exactly one '|' are skipped, yet the get
                // button still shows whenever the text is non-empty.
                string[] itemArr = emailVo.messageVo.adjunctContent.Split(';');

                foreach (string item in itemArr)
                {
                    string[] itemInfoArr = item.Split('|');

                    if (itemInfoArr.Length == 2)
                    {
                        int itemId = GameUtil.IntParse(itemInfoArr[0]);
                        int itemNum = GameUtil.IntParse(itemInfoArr[1]);

                        ComponentItemView view = spl_info_read_item.AddItem<ComponentItemView>();
                        view.ShowItem(itemId, itemNum);
                    }
                }
            }
            else
            {
                btn_info_get.SetActive(false);
            }

            spl_info_read_item.Reposition();
        }
        else
        {
            go_info_read.SetActive(false);
        }
    }
}
