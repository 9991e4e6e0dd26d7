/// <summary>
/// Around1 is an alias of HandleSelf at 3; HandleAllFriend is 4.
/// </summary>
public enum ESkillTargetType
{
	None,
	HandleObject,
	HandlePosition,
	HandleSelf,
    HandleAllFriend,
    Around1 = HandleSelf,           // 自身周围(无需判断距离)
}
