/// <summary>
/// Backed by int, which is already the enum default; values run 0 to 6 with no gaps.
/// </summary>
public enum CloseSacOpenMediatorType:int
{
	None=0,//不打开UI
	
	RecruitMedaitor=1,//打开招募
	
	BulidingOrUpLevel=2,//打开建造或升级
	
	StrengthArmyFlag = 3,//打开强化将旗

    GuardMediator = 4,//打开太守府

    AddTroops = 5,//补兵

    InstallGems = 6,//镶嵌宝石

}
