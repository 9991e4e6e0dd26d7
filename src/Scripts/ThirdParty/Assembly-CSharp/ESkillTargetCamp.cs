/// <summary>
/// None is 0; Enemy is 1 and Friend is 2.
/// </summary>
public enum ESkillTargetCamp
{
	None,
	Enemy,		//敌人
	Friend,		//友方
}
