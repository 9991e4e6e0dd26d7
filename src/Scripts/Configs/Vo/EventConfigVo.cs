/*
 * Holds one event config row: a localized name and button text resolved through GetStrByType, plus
 * several number lists that Init parses from delimited strings. Init reads each raw string field
 * once and appends its values to the matching List field, and callers then use the list instead of
 * the string.
 */
using System.Collections.Generic;

public class EventConfigVo : BaseConfigVo {
    public string nameChinese;
    public string nameEnglish;
    public string nameKorean;
    public string nameTw;
    /// <summary>
    /// Passes the four localized name columns to GetStrByType on every read, so the result follows
    /// whatever that method selects at the time of the call.
    /// </summary>
    public string name { get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); } }
    //图片
    public string icon;
    //一级区分类型
    public int type1;
    //二级区分类型
    public int type2;

    /// <summary>
    /// Filled by Init from level_cv and stays empty until Init runs.
    /// </summary>
    public List<int> level_cvList = new List<int>();
    //触发容忍系数
    public string level_cv;

    public string ButtonChinese;
    public string ButtonEnglish;
    public string ButtonKorean;
    public string ButtonTw;
    public string Button { get { return GetStrByType(ButtonChinese, ButtonEnglish, ButtonKorean, ButtonTw); } }

    public List<int> need_idList = new List<int>();
    //需求物品ID
    public string need_id;

    public List<int> need_numList = new List<int>();
    //需求物品数量
    public string need_num;

    //倒计时
    public int time;


    public List<int> reward_idList = new List<int>();
    //参与奖励ID
    public string reward_id;

    public List<int> reward_numList = new List<int>();
    //参与奖励数量
    public string reward_num;


    /// <summary>
    /// Every raw string must be non-null, because Split is called on each one directly and a null
    /// field throws a NullReferenceException. The lists are only appended to, so a second Init call
    /// adds a second copy of every value.
    /// </summary>
    public override void Init()
    {
        string[] level_cvValues = level_cv.Split(GameConst.CONST_CHAR_SEMICOLON);
        foreach (string level_cvStr in level_cvValues) {
            // Empty pieces are skipped instead of parsed; they come from an empty source string or
            // from leading, trailing or doubled separators.
            if (level_cvStr != string.Empty) {
                int value = GameUtil.IntParse(level_cvStr);
                level_cvList.Add(value);
            }
        }

        string[] need_idValues = need_id.Split(GameConst.CONST_CHAR_SEMICOLON);
        foreach (string need_idStr in need_idValues) {
            if (need_idStr != string.Empty) {
                int value = GameUtil.IntParse(need_idStr);
                need_idList.Add(value);
            }
        }

        string[] need_numValues = need_num.Split(GameConst.CONST_CHAR_SEMICOLON);
        foreach (string need_numStr in need_numValues) {
            if (need_numStr != string.Empty) {
                int value = GameUtil.IntParse(need_numStr);
                need_numList.Add(value);
            }
        }

        string[] reward_idValues = reward_id.Split(GameConst.CONST_CHAR_SEMICOLON);
        foreach (string reward_idStr in reward_idValues) {
            if (reward_idStr != string.Empty) {
                int value = GameUtil.IntParse(reward_idStr);
                reward_idList.Add(value);
            }
        }

        string[] reward_numValues = reward_num.Split(GameConst.CONST_CHAR_SEMICOLON);
        foreach (string reward_numStr in reward_numValues) {
            if (reward_numStr != string.Empty) {
                int value = GameUtil.IntParse(reward_numStr);
                reward_numList.Add(value);
            }
        }
    }
}
