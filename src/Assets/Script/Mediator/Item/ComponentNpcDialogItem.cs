/*
 * Shows NPC conversation lines one at a time in a dialog window and, for quest dialogs, advances
 * the quest when the last line is dismissed. SetNpcDialog or SetQuestDialogList loads lines and
 * shows the first, each continue click moves to the next line, and SetReward swaps the dialog pane
 * for a reward pane. The speaker portrait comes from DisplayManager's render texture, which is
 * applied again whenever it changes.
 */
using UnityEngine;
using System.Collections.Generic;


public class NpcDialog
{
    public int roleId;
    public string dialogContent;
}

public class NpcDialogMediator : BaseMediator
{
    CGameObject go_dialog;
    CButton btn_touch;
    CTexture tx_role_image;
    CLabel lbl_role_name;
    CLabel lbl_dialog_content;

    CGameObject go_reward;
    CScrollPanel rewardPanel;
    CButton btn_continue;

    /// <summary>
    /// Index into dialogList of the line on screen. It is reset to 0 when a new list is set or the
    /// last line is passed.
    /// </summary>
    int currentDialogIndex;

    /// <summary>
    /// Set only by SetQuestDialogList, and processed and cleared once the last line is dismissed.
    /// </summary>
    Quest dialogQuest;

    List<NpcDialog> dialogList = new List<NpcDialog>();
    List<TaskReward> rewardList = new List<TaskReward>();

    public NpcDialogMediator()
    {
        
    }
    public override void LoadWin()
    {
        LoadWinPrefab("panel/zalvito/CY_panel_npc_dialog");
    }

    protected override void Init()
    {
        SetFix(145);
        SetMaskActive(false);

        go_dialog = panel.GetCom("(GameObject)go_dialog");
        btn_touch = panel.GetCom("(Button)btn_touch") as CButton;
        Singleton<DisplayManager>.Ins.AddTouchEvent(btn_touch);

        tx_role_image = panel.GetCom("(Texture)tx_role_image") as CTexture;
        tx_role_image.uiTexture.mainTexture = Singleton<DisplayManager>.Ins.renderTexture;
        // Keeps the portrait texture in step when DisplayManager swaps its render texture.
        Singleton<DisplayManager>.Ins.renderTextureChangeDelegate += UpdateRenderTexture;
        lbl_role_name = panel.GetCom("(Label)lbl_role_name") as CLabel;
        lbl_dialog_content = panel.GetCom("(Label)lbl_dialog_content") as CLabel;

        go_reward = panel.GetCom("(GameObject)go_reward");
        rewardPanel = panel.GetCom("(ScrollPanel)rewardPanel") as CScrollPanel;
        btn_continue = panel.GetCom("(Button)btn_continue") as CButton;
        btn_continue.SetClickDelegate(ContinueBtnClick);
    }


    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    void ContinueBtnClick(CButton source)
    {
        // Past the last line, the window hides and closes and the quest's Process runs once.
        // Clearing dialogQuest stops a later plain dialog from processing it again.
        ++currentDialogIndex;
        if (currentDialogIndex >= dialogList.Count)
        {
            currentDialogIndex = 0;
            go_dialog.SetActive(false);
            Close();
            if (dialogQuest != null)
            {
                dialogQuest.Process();
                dialogQuest = null;
            }
        }
        else
        {
            ShowDialog();
        }
    }

    public void SetNpcDialog(NpcDialog dialog)
    {
        dialogList.Clear();
        dialogList.Add(dialog);
        currentDialogIndex = 0;
        ShowDialog();
    }

    public void SetQuestDialogList(Quest quest, List<NpcDialog> list)
    {
        // Keeps a reference to the caller's list rather than a copy.
        dialogList = list;
        dialogQuest = quest;
        currentDialogIndex = 0;
        ShowDialog();
    }

    public void SetReward(List<TaskReward> list)
    {
        rewardList = list;
        ShowReward();
    }

    void ShowDialog()
    {
        go_dialog.SetActive(true);
        go_reward.SetActive(false);
        // A roleId of 0 shows a fixed name and no portrait. Any other id must exist as an
        // NpcConfigVo: its name is shown and its portrait is sent to DisplayManager.
        int roleId = dialogList[currentDialogIndex].roleId;
        if (roleId == 0)
        {
            lbl_role_name.Text = "主角";
        }
        else
        {
            NpcConfigVo npcConfig = ConfigManager.Ins.Get<NpcConfigVo>(roleId);
            lbl_role_name.Text = npcConfig.name;
            Singleton<DisplayManager>.Ins.Show(npcConfig.id, EDisplayPanelType.DialogPortrait);
        }
        lbl_dialog_content.Text = dialogList[currentDialogIndex].dialogContent;
    }

    void ShowReward()
    {
        go_reward.SetActive(true);
        go_dialog.SetActive(false);
    }


    public void UpdateRenderTexture()
    {
        tx_role_image.uiTexture.mainTexture = Singleton<DisplayManager>.Ins.renderTexture;
    }
}
