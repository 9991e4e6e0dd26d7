/*
 * Holds one salary config row and turns its ';'-separated reward strings into integer lists in
 * Init.
 */
using System;
using System.Collections.Generic;

public class SalaryConfigVo : BaseConfigVo
{
    public string reward_id;
    public string reward_num;
    public string Icon;
    public string RemarksChinese;
    public string RemarksEnglish;
    public string RemarksKorean;
    public string RemarksTw;

    public List<int> rewardIdList;
    public List<int> rewardNumList;

    // 说明
    public string Remarks
    {
        get
        {
            // Picks one of the four localized remark strings through GetStrByType.
            return GetStrByType(RemarksChinese, RemarksEnglish, RemarksKorean, RemarksTw);
        }
    }

    public override void Init()
    {
        // reward_id and reward_num must be set before Init, since Split is called on them; for
        // example, "101;102" becomes [101, 102] in the same order.
        string[] strReward_ids = reward_id.Split(';');
        rewardIdList = new List<int>();
        for (int i = 0; i < strReward_ids.Length; i++)
        {
            rewardIdList.Add(GameUtil.IntParse(strReward_ids[i]));
        }

        string[] strReward_nums = reward_num.Split(';');
        rewardNumList = new List<int>();
        for (int i = 0; i < strReward_nums.Length; i++)
        {
            rewardNumList.Add(GameUtil.IntParse(strReward_nums[i]));
        }
    }

}
