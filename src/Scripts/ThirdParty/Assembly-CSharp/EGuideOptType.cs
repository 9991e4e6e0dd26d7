/// <summary>
/// Ten operations numbered 0 to 9; OnlySave at 0 is the default.
/// </summary>
public enum EGuideOptType
{
	OnlySave,
	CreateBattleScene,
	EnterBattleScene,
    Dispatch,
    UseTactics,
    DrinkWine,
    Award,
    RefreshReliefTroops,
    DefendTroops,
    FrinedsTroops,
}
