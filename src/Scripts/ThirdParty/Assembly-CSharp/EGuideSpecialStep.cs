/// <summary>
/// None is 0, and every other member carries an explicit seven-digit step number that comparisons
/// go by. Battle_Complete at 1008270 is declared out of numeric order, and GuideComplete at 9999999
/// is greater than every other step.
/// </summary>
public enum EGuideSpecialStep
{
	None = 0,
	GuideStart 						= 1001000,
	Battle_AutoCreate_1001020 		= 1001020,
	Building_Upgrade_Pause_Start_1002060    = 1002080,
	Building_Upgrade_Pause_End_1002080      = 1002100,
	Battle_UnlockItem_1005000		= 1005000,
	Open_GuideInstance_1005020		= 1005020,
	Battle_ClickCreate_1005030 		= 1005030,
	Battle_Supply_Pause_Start_1006000 		= 1006000,
	Battle_Supply_Pause_End_1006050 		= 1006070,
	Build_farmland_1007010		    = 1007010,
	Open_GuideInstance_1008040		= 1008040,
	Battle_ClickCreate_1008050 		= 1008050,
	Battle_Help_1008170             = 1008220,
	Battle_Help_1013080             = 1013090,
	Introduce_CityDefender          = 1013190,
	Click_CityWarReward_1013210     = 1013310,
	GetKSReward_1013360             = 1013360,
	Battle_Complete 				= 1008270,
    GuideComplete                   = 9999999
}
