/*
 * Shows the Facebook share window. Init fills the title from a tips text with the activity's
 * single reward, and the share button closes the window and sends a claim request for the FaceBook
 * activity. Clicking the mask also closes it.
 */
using UnityEngine;

public class FaceBookMediator : BaseMediator
{
    private CButton btn_share;
    private CLabel lbl_share;
    private CLabel lbl_title;

    public FaceBookMediator()
    {}

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/facebook/panel_facebook");
    }

    protected override void GetCom()
    {
        btn_share = panel.GetCom("(Button)btn_share") as CButton;
        lbl_share = panel.GetCom("(Label)lbl_share") as CLabel;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(71);
        SetMaskActive(true);
        maskView.btn_mask.SetClickDelegate(Close);
        btn_share.SetClickDelegate(BtnClickShare);
        lbl_share.Text = Language.GetTextByLanguageId(1141);
        DBOActVo _activityVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.FaceBook);
        if (_activityVo != null && _activityVo.messageVo != null)
        {
            TipsConfigVo _tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(326);
            if(_tipsConfigVo != null)
            {
                // The title is filled only when there is exactly one reward config with one item
                // id and one count; otherwise lbl_title is not set here.
                if (_activityVo.messageVo.rewardConfigs.Count == 1 && _activityVo.messageVo.rewardConfigs[0].ids.Length == 1 && _activityVo.messageVo.rewardConfigs[0].nums.Length == 1)
                {
                    int _itemId = _activityVo.messageVo.rewardConfigs[0].ids[0];
                    ItemConfigVo _itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(_itemId);
                    if (_itemConfigVo != null)
                    {
                        // "%s1" becomes the reward count and "%s2" becomes the item name. For
                        // example, a text "Share to get %s1 %s2" with count 50 and name "Gold"
                        // gives "Share to get 50 Gold".
                        string _content = _tipsConfigVo.text.Replace("%s1", _activityVo.messageVo.rewardConfigs[0].nums[0].ToString());
                        string _result = _content.Replace("%s2", _itemConfigVo.name);

                        lbl_title.Text = _result;
                    }

                }
            }
        }
    }

    public override void InitFontSettingKorea()
    {
        lbl_share.FontSize = 32;
        lbl_title.FontSize = 20;
    }

    protected override void FirstOpen()
    {
    }

    void BtnClickShare(CButton resource)
    {
        DBOActVo _activityVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.FaceBook);
        if (_activityVo != null)
        {
            // The window is closed before the claim request is sent, with 1 passed as the second
            // argument.
            Close(null);
            ActivityData.Ins.SendReceiveAward(_activityVo.actId, 1);
        }
    }

    public void ShareSuccessCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
        }
    }
}
