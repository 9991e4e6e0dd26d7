/*
 * Keeps groups of windows that exclude each other. AddMediator records a mediator type's group
 * plus a getter that resolves the instance through MediatorManager only when it is needed.
 * ExclusionGroup looks up the opening window's type and closes every other open window registered
 * in the same group. A type that was never registered closes nothing.
 */
using System;
using System.Collections.Generic;

//窗口互斥分组: 同组的窗口同时只打开一个, 打开一个时关闭同组的其他窗口
public class WindowLayoutMgr : Singleton<WindowLayoutMgr>
{
    public enum EMediatorExclusionGroup
    {
        main,//主场景: 主城 世界地图 战斗
        menu,//菜单打开的功能界面
    }

    private class GroupVo
    {
        public EMediatorExclusionGroup group;
        public Func<BaseMediator> getMediator;
    }

    private Dictionary<Type, GroupVo> dicGroup = new Dictionary<Type, GroupVo>();

    public void AddMediator<T>(EMediatorExclusionGroup group) where T : BaseMediator
    {
        GroupVo vo = new GroupVo();
        vo.group = group;
        vo.getMediator = delegate { return MediatorManager.Ins.GetBaseMediator<T>(); };
        // Registering the same type again replaces its group and getter.
        dicGroup[typeof(T)] = vo;
    }

    //bm打开时调用: 关闭同组其他打开的窗口
    public void ExclusionGroup(BaseMediator bm)
    {
        GroupVo vo;
        if (!dicGroup.TryGetValue(bm.GetType(), out vo))
        {
            return;
        }
        // Windows are collected first and closed only after the walk over dicGroup has finished.
        List<BaseMediator> listClose = new List<BaseMediator>();
        foreach (KeyValuePair<Type, GroupVo> item in dicGroup)
        {
            if (item.Value.group != vo.group || item.Key == bm.GetType())
            {
                continue;
            }
            BaseMediator other = item.Value.getMediator();
            if (other != null && other != bm && other.IsOpen)
            {
                listClose.Add(other);
            }
        }
        foreach (BaseMediator other in listClose)
        {
            other.Close();
        }
    }
}
