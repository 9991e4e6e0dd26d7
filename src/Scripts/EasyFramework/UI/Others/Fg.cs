/*
 * Keeps a short in-memory log list and shows it in a debug panel. AddLog appends entries and trims
 * the oldest. The label is rebuilt only when the panel is opened through btn_debug or a checkbox
 * changes, and the two checkboxes filter error and non-error entries. ShowF1 toggles whether
 * btn_debug is visible, and btn_exit hides the panel and shows the button again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One log entry; isError decides which checkbox filters it.
/// </summary>
public class LogVo
{
    public bool isError;
    public string str = string.Empty;
}

public class FgMediator : BaseMediator
{
    private CCheckbox cb_error;
    private CCheckbox cb_log;
    private CButton btn_exit;
    private CGameObject go_debug;
    private CLabel lbl_content;

    private CButton btn_debug;

    private const int MAX = 20;

    private bool isLog;
    private bool isError;
    private bool isBtn;

    private List<LogVo> list = new List<LogVo>();

    public override void LoadWin()
    {
        GameObject obj = LoadManager.Ins.LoadResourcesGoIns("prefab/panel_fg");
        LoadWinCompleteMask(obj);
    }
    
    protected override void GetCom()
    {
        cb_error = panel.GetCom("(Checkbox)cb_error") as CCheckbox;
        cb_log = panel.GetCom("(Checkbox)cb_log") as CCheckbox;
        btn_exit = panel.GetCom("(Button)btn_exit") as CButton;
        go_debug = panel.GetCom("(GameObject)go_debug");
        lbl_content = panel.GetCom("(Label)lbl_content") as CLabel;
        btn_debug = panel.GetCom("(Button)btn_debug") as CButton;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)Panel.PanelEnum.fg);
        SetMaskActive(false);

        //按钮初始化
        cb_log.SetStateChange(StateChange_cb_log);
        cb_log.canEmpty = true;
        cb_error.SetStateChange(StateChange_cb_error);
        cb_error.canEmpty = true;

        btn_exit.SetClickDelegate(ClickDelegate_btn_Exit);
        btn_debug.SetClickDelegate(ClickDelegate_btn_Vip);
        btn_debug.SetActive(false);

        cb_error.IsChecked = true;
        cb_log.IsChecked = true;

        go_debug.SetActive(false);
    }

    private void ClickDelegate_btn_Vip(CButton source)
    {
        go_debug.SetActive(true);
        ShowLabel();
        btn_debug.SetActive(false);
    }

    private void ClickDelegate_btn_Exit(CButton source)
    {
        go_debug.SetActive(false);
        btn_debug.SetActive(true);
    }

    private void StateChange_cb_error(CCheckbox checkbox, bool state)
    {
        isError = state;
        ShowLabel();
    }

    private void StateChange_cb_log(CCheckbox checkbox, bool state)
    {
        isLog = state;
        ShowLabel();
    }

    public void AddLog(LogVo vo)
    {
        // The oldest entry is dropped only once the count exceeds MAX, so the list holds at most
        // 21 entries after each add.
        if (list.Count > MAX)
        {
            list.RemoveAt(0);
        }
        list.Add(vo);
    }

    private void ShowLabel()
    {
        string str = string.Empty;
        foreach (LogVo vo in list)
        {
            int temp = 500;
            // Entries longer than 500 characters are never shown.
            if (vo.str.Length > temp)
            {
                continue;
            }

            if (vo.isError)
            {
                if (!isError)
                {
                    continue;
                }
            }
            else
            {
                if (!isLog)
                {
                    continue;
                }
            }

            str += vo.str + "\n";
        }
        lbl_content.Text = str;
    }

    internal void ShowF1()
    {
        // Flips btn_debug's visibility on each call; since isBtn starts false, the first call
        // shows it.
        isBtn = !isBtn;
        btn_debug.SetActive(isBtn);
    }
}
