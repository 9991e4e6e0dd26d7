/// <summary>
/// none at 0 is the default; three info kinds follow at 1 to 3.
/// </summary>
public enum ECreatureInfoType{

	none,
	soldier,
	townCityWall,
	instanceCityWall,
}
