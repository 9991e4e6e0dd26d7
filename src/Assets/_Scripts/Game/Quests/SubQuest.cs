/// <summary>
/// Base for one step of a Quest: Init keeps the owning quest, and subclasses supply Accept and
/// Track.
/// </summary>
public abstract class SubQuest
{
    protected Quest quest;

    public virtual void Init(Quest quest, params object[] args)
    {
        this.quest = quest;
    }

    public abstract void Accept();

    public virtual void GiveUp()
    { }

    public abstract void Track();
}
