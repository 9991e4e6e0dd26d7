/*
 * Queue of at most three bubble strings. UpdateBubble appends a string, dropping the oldest one
 * when the queue is full, then notifies UpdateBubbleDelegate with isStart. GetBubbleStr reads the
 * oldest entry and DeleteBubble removes it. Reset empties the queue and drops the listener.
 */
using System.Collections.Generic;

/// <summary>
/// 辅助气泡提示数据
/// 队列长度限制为3，超出时移除最早的气泡
/// </summary>

public class AssistantBubbleData : BaseData
{
    private List<string> bubbleList = new List<string>();   // 气泡队列
    public System.Action<bool> UpdateBubbleDelegate;        // 刷新气泡委托

    public override void Reset()
    {
        bubbleList.Clear();
        UpdateBubbleDelegate = null;
    }

    public static AssistantBubbleData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<AssistantBubbleData>();
        }
    }

    /// <summary>
    /// 更新气泡
    /// </summary>
    /// <param name="str">字符串</param>
    public void UpdateBubble(string str, bool isStart = false)
    {
        if (bubbleList != null)
        {
            // Example: [a, b, c] plus d becomes [b, c, d].
            if(bubbleList.Count < 3)
            {
                bubbleList.Add(str);
            }
            else
            {
                bubbleList.RemoveAt(0);
                bubbleList.Add(str);
            }
            
        }
        else
        {
            bubbleList = new List<string>();
            bubbleList.Add(str);
        }
        // Fires after every add, including when the oldest bubble was dropped.
        if(UpdateBubbleDelegate != null)
        {
            UpdateBubbleDelegate(isStart);
        }
    }
    /// <summary>
    /// 移除第一个气泡
    /// </summary>
    public void DeleteBubble()
    {
        if (bubbleList != null && bubbleList.Count > 0)
        {
            bubbleList.RemoveAt(0);
        }
    }

    /// <summary>
    /// 获取当前气泡
    /// </summary>
    public string GetBubbleStr()
    {
        if (bubbleList !=null && bubbleList.Count>0)
        {
            return bubbleList[0];
        }
        // Returns null when the queue is empty.
        return null;
    }
}
