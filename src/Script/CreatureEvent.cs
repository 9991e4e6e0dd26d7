/// <summary>
/// Event holding a creature, whose ID is set from ToString, which gives the event's type name.
/// </summary>
public class CreatureEvent : IEvent
{
    public Creature c;

    public CreatureEvent(Creature c)
    {
        this.c = c;
        ID = ToString();
    }

    #region IEvent Members

    public string ID
    {
        get;
        set;
    }

    #endregion
}
