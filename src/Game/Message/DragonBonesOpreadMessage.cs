/*
 * Message record for one activity. Each serialized field is tagged with its member number through
 * MessageMemberAttribute. On top of the raw fields, it offers a name picked from four per-language
 * strings through GetStrByType. It also has two helpers that turn the ';'-separated desID and
 * param1 strings into integer lists, skipping empty pieces.
 */
using UnityEngine;
using System.Collections.Generic;

public class DBOActivityInfoMessageVo : BaseMessageVo
{
    /// <summary>
    /// 活动id
    /// </summary>
    [MessageMemberAttribute(1)]
    public int id;
    /// <summary>
    /// 活动类型
    /// </summary>
    [MessageMemberAttribute(2)]
    public int actType;
    /// <summary>
    /// 活动开始时间
    /// </summary>
    [MessageMemberAttribute(3)]
    public System.DateTime startTime;
    /// <summary>
    /// 活动结束时间
    /// </summary>
    [MessageMemberAttribute(4)]
    public System.DateTime stopTime;
    /// <summary>
    /// 产生描述的ID列表
    /// </summary>
    [MessageMemberAttribute(7)]
    public string desID;
    /// <summary>
    /// 产生描述的参数1
    /// </summary>
    [MessageMemberAttribute(8)]
    public string param1;
    /// <summary>
    /// 参数2
    /// </summary>
    [MessageMemberAttribute(9)]
    public string param2;
    /// <summary>
    /// 奖励配置列表
    /// </summary>
    [MessageMemberAttribute(10)]
    public List<RewardConfigMessageVo> rewardConfigs = new List<RewardConfigMessageVo>();
    /// <summary>
    /// 活动列表类型
    /// </summary>
    [MessageMemberAttribute(11)]
    public int uiType;
    /// <summary>
    /// 重置时间
    /// </summary>
    [MessageMemberAttribute(12)]
    public int reset;
    /// <summary>
    /// 优先级别
    /// </summary>
    [MessageMemberAttribute(13)]
    public int priority;

    [MessageMemberAttribute(14)]
    public string nameChinese;
    [MessageMemberAttribute(15)]
    public string nameEnglish;
    [MessageMemberAttribute(16)]
    public string nameKorean;
    [MessageMemberAttribute(17)]
    public string nameTW;

    /// <summary>
    /// Calls GetStrByType with the four name fields on every read, so the result follows whatever
    /// that method selects at the time.
    /// </summary>
    public string name
    {
        get
        {
            return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTW);
        }
    }

    /// <summary>
    /// Unlike the fields above, this one has no MessageMemberAttribute.
    /// </summary>
    public string sortParam1;

    /// <summary>
    ///  根据描述ID获取描述文字
    /// </summary>
    /// <returns> 转换成 List<int> 用于替换的数字，在找到替换的Label文字</returns>
    public List<int> GetDesIDList()
    {
        List<int> list = new List<int>();

        // Unlike GetParam1List, desID is split without a null check, so desID must be set before
        // this is called.
        string[] strArr = desID.Split(';');

        foreach (string str in strArr)
        {
            // Empty pieces are skipped, so "3;;5;" yields [3, 5].
            if (str != string.Empty)
            {
                list.Add(GameUtil.IntParse(str));
            }
        }
        return list;
    }


    /// <summary>
    /// 根据参数1 获取活动对应参数1
    /// </summary>
    /// <returns>对应 result </returns>
    public List<int> GetParam1List()
    {
        List<int> list = new List<int>();

        // A null or empty param1 gives an empty list, not an error.
        if (!string.IsNullOrEmpty(param1))
        {
            string[] strArr = param1.Split(';');
            foreach (string str in strArr)
            {
                if (str != string.Empty)
                {
                    list.Add(GameUtil.IntParse(str));
                }
            }
        }

        return list;
    }
}
