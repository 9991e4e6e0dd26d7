/*
 * Configuration row for an assistant entry. The name and describe properties pick one of four
 * localized strings through GetStrByType. Init turns the '|'-separated level string into the
 * limitLevels array.
 */
using System;

// 辅助系统成就任务对话系统的配置表
public class AssistantConfigVo : BaseConfigVo
{
    public string namec;         //   姓名
    public string namee;         //   姓名
    public string namek;         //   姓名
    public string nameTw;        //   姓名
    public string describec;     //   描述
    public string describee;     //   描述
    public string describek;     //   描述
    public string describeTw;    //   描述
    public string icon;          //   对应图标
    public string groupid;       //   是否分组（1无分组 2主线引导 3农场引导）
    public string level;         //   对应成就解锁等级
    public int guideid;           //   对应引导id
    public int id2;               //   二次触发辅助对话
    /// <summary>
    /// Filled only by Init, with one slot per '|'-separated segment of level.
    /// </summary>
    public int[] limitLevels;           //   农场触发辅助的主城等级列表
    public string name
    {
        get
        {
            return GetStrByType(namec, namee, namek, nameTw);
        }
    }

    public string describe
    {
        get
        {
            return GetStrByType(describec, describee, describek, describeTw);
        }
    }

    public override void Init()
    {
        // Example: "3|5||8" splits into four segments and gives [3, 5, 0, 8]. The empty segment is
        // skipped and keeps the array's default of 0.
        string[] levelStrArr = level.Split('|');
        limitLevels = new int[levelStrArr.Length];
        for (int index = 0; index < levelStrArr.Length; index++)
        {
            if (levelStrArr[index] != string.Empty)
            {
                limitLevels[index] = GameUtil.IntParse(levelStrArr[index]);
            }
        }
    }
}
