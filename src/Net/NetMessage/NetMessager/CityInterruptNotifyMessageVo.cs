using UnityEngine;

/// <summary>
/// 城池中断的消息
/// </summary>
public class CityInterruptNotifyMessageVo : BaseMessageVo
{
    //没有参数
}
