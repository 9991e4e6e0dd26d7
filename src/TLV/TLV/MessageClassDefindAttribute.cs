using System;

/// <summary>
/// 消息类的编号（1xxxx 请求，2xxxx 返回），只作标记：协议号以 MvcManager 的注册为准
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class MessageClassDefindAttribute : Attribute
{
    public Int32 id;
    public MessageClassDefindAttribute(Int32 i)
    {
        id = i;
    }
}
