/// <summary>
/// normal is 0; dead is 5 and retreat is 7, and the values between them are unnamed.
/// </summary>
public enum ESpriteState
{
	normal,
	dead		= 5,
	retreat		= 7,
}
