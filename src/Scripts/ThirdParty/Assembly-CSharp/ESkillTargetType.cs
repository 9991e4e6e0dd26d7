public enum ESkillTargetType
{
	None,
	HandleObject,
	HandlePosition,
	HandleSelf,
    HandleAllFriend,
}
