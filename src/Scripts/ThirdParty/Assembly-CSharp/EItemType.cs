/// <summary>
/// none is 0; prop through townwall take 1 to 6.
/// </summary>
public enum EItemType{
		
	none,
	prop,
    general,
    equip,
    gem,
    monster,
    townwall,
}
