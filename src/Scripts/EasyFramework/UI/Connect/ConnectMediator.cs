/*
 * Shows a connecting panel whose message label pulses in alpha while it is open; OpenVo opens the
 * panel and sets the message text.
 */
using UnityEngine;

public class ConnectMediator : BaseMediator
{
    private CLabel lbl_text;

    private float time;
    private GameObject obj;
    private int sign = 1;

    public override void LoadWin()
    {
        GameObject obj = LoadManager.Ins.LoadResourcesGoIns("prefab/panel_connecting");
        LoadWinCompleteMask(obj);
    }
    
    protected override void GetCom()
    {
        lbl_text = panel.GetCom("(Label)lbl_text") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)Panel.PanelEnum.connect);
        SetMaskActive(true);

        lbl_text.Text = string.Empty;
    }

    protected override void FirstOpen()
    {
        time = 0f;
        sign = 1;
    }

    public override void Open()
    {
        // Reopening restarts the pulse at alpha 0 but keeps the current direction.
        time = 0f;
        base.Open();
    }

    public override void Update(float deltaTime)
    {
        if (!IsOpen)
        {
            return;
        }


        // time rises by deltaTime until it reaches 1.2 and then falls until it reaches 0, and that
        // value is used as the label alpha, so one rise takes about 1.2 seconds.
        time += (sign*deltaTime);
        if (time <= 0)
        {
            sign = 1;
        }else if (time >= 1.2f)
        {
            sign = -1;
        }
        lbl_text.SetAlpha(time);
    }

    internal void OpenVo(string str)
    {
        Open();
        lbl_text.Text = str;
    }
}
