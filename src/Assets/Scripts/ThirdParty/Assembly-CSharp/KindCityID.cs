/// <summary>
/// Three members, each bound to a fixed six-digit city ID; zero and default values name no member.
/// </summary>
public enum KindCityID { 
	WEI = 101010,
	SHU = 201010,
	WU = 301010
}
