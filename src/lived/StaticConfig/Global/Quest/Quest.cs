/// <summary>
/// Base of every quest: a status machine that moves from created to accepted to completed to
/// submit, one step per Process call. Subclasses extend the virtual hooks and mirror the track and
/// quest text fields into their panels.
/// </summary>
public abstract class Quest
{
    public eQuestStatus questStatus;
    public SubQuest subQuest;
    public string trackName;
    public string trackContent;
    public string questContent;

    public virtual void Init(SubQuest subQuest, params object[] args)
    {
        this.subQuest = subQuest;
    }

    public void Process()
    {
        // A quest in submit status, or any other status, is left as it is.
        switch (this.questStatus)
        {
            case eQuestStatus.created:
                this.Accept();
                break;
            case eQuestStatus.accepted:
                this.Complete();
                break;
            case eQuestStatus.completed:
                this.Submit();
                break;
            default:
                break;
        }
    }

    public virtual void GiveUp()
    {
        // Trial quests are built with a null sub-quest, hence the check.
        if (subQuest != null)
        {
            subQuest.GiveUp();
        }
        // Create is virtual, so a subclass's Create reruns too, resetting the status to created
        // and redoing its tracker text and NPC registration.
        Create();
    }

    protected virtual void Create() 
    {
        questStatus = eQuestStatus.created;
    }

    protected virtual void Accept() 
    {
        questStatus = eQuestStatus.accepted;
    }

    protected virtual void Complete() 
    {
        questStatus = eQuestStatus.completed;
    }

    protected virtual void Submit() 
    {
        questStatus = eQuestStatus.submit;
    }

    public abstract void Track();

    public virtual void VisitNpc() 
    {
    }

    public virtual void SetTrackName(string content)
    {
        trackName = content;
    }

    public virtual void SetTrackContent(string content)
    {
        trackContent = content;
    }

    public virtual void SetQuestContent(string content)
    {
        questContent = content;
    }
}
