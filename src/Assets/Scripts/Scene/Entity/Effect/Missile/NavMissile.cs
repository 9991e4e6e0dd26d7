/// <summary>
/// Abstract missile base for navigating projectiles that adds no members beyond Missile.
/// </summary>
public abstract class NavMissile : Missile  {
     
	protected NavMissile()
    {

    }

}
