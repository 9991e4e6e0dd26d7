/*
 * Holds the army flag tab selection. UpdateInfo records the tab and, when the activity has an act
 * for it, refreshes that act, picks an extra task when the help flag is 1, and reloads the tab's
 * task list.
 */
using System.Collections.Generic;

public class CurSelectArmyFlagMessageVo
{
    public int curTab;
    public InsActTaskVo extroInsActTaskVo;
    public List<InsActTaskVo> curInsActTaskVoList=new List<InsActTaskVo>();

    public CurSelectArmyFlagMessageVo()
    {}

    public void UpdateInfo(int tab)
    {
        curTab = tab;
        if(ArmyFlagActivityData.Ins.dicInsTaskItem_Vo.ContainsKey(tab))
        {
            InsideActVo _activityVo = InsideActivityData.Ins.GetActivityByActType(ActivityType.ArmyFlag);
            if (_activityVo != null && _activityVo.messageVo != null)
            {
                // The act key is 3500 plus the tab, and the extra task key is that key times 100
                // plus 99; for example, tab 2 gives 3502 and 350299.
                int key = 3500 + tab;
                if (_activityVo.messageVo.dicActs.ContainsKey(key))
                {
                    _activityVo.messageVo.UpdateInfoBySevenDay(_activityVo.messageVo.dicActs[key]);
                    // When help is not 1 or the extra task is missing, extroInsActTaskVo keeps its
                    // earlier value.
                    if (_activityVo.messageVo.curActInsideMessageVo.help == 1)
                    {
                        int bd = (key) * 100 + 99;
                        if (ArmyFlagActivityData.Ins.dicInsTaskItem_Vo.ContainsKey(tab) && ArmyFlagActivityData.Ins.dicInsTaskItem_Vo[tab].ContainsKey(bd))
                        {
                            extroInsActTaskVo = ArmyFlagActivityData.Ins.dicInsTaskItem_Vo[tab][bd];
                        }
                    }
                    curInsActTaskVoList = ArmyFlagActivityData.Ins.GetActivityTaskList(tab);
                }
            }
        }
    }

}
