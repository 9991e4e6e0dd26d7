/// <summary>
/// Creature event whose ID is its own type name, set by the base constructor.
/// </summary>
public class DeadCreatureEvent : CreatureEvent
{
    public DeadCreatureEvent(Creature c)
        : base(c)
    {
    }
}
