/*
 * Reply body for recent chats; the chat list starts as an empty list.
 */
using System.Collections.Generic;

/// <summary>
/// 获取聊天信息 (600002)
/// </summary>
public class GetChatsMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public List<ChatMessageVo> chats = new List<ChatMessageVo>();
}
