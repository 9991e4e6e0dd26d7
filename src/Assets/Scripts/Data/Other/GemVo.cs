/*
 * Pairs a gem id with its config row, looked up once in the constructor, and the latest server
 * message, which stays null until the server reports the gem.
 */
using UnityEngine;
using Config;

public class GemVo
{
    public int id;
    /// <summary>
    /// 消息数据
    /// </summary>
    public GemMessageVo messageVo;

    /// <summary>
    /// 配置数据
    /// </summary>
    public GemConfigVo configVo;

    public GemVo(int gemId, GemMessageVo gemMessageVo)
    {
        id = gemId;
        configVo = ConfigManager.Ins.Get<GemConfigVo>(gemId);
        messageVo = gemMessageVo;
    }

    public void UpdateInfo()
    {
        
    }
}
