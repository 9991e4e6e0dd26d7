/// <summary>
/// Holds a single PerformerAction and tracks when it is done. Execute with no action finishes at
/// once. Update forwards time and finishes when the action does, and Break stops an unfinished
/// action.
/// </summary>
public class ActionSequence
{
    private bool isFinished;

    private PerformerAction action;

    public ActionSequence()
    {
    }
    public bool IsFinished
    {
        get
        {
            return this.isFinished;
        }
    }

    /// <summary>
    /// Requires an action to have been added; with none, these throw NullReferenceException.
    /// </summary>
    internal bool IsHand()
    {
        return this.action.IsHand;
    }

    internal bool CanActiveBreak()
    {
        return this.action.CanActiveBreak();
    }

    public void AddAction(PerformerAction act)
    {
        this.action = act;
    }

    public void Execute()
    {
        this.isFinished = false;
        if (this.action != null)
        {
            this.action.Execute();
        }
        else
        {
            this.isFinished = true;
        }
    }

    public void Update(float deltaTime)
    {
        // Expects Execute to have run first, since isFinished is also false before any Execute.
        if (!this.isFinished)
        {
            this.action.Update(deltaTime);
            if (this.action.IsFinish)
            {
                this.isFinished = true;
            }
        }
    }

    public void Break()
    {
        if (!this.isFinished)
        {
            this.action.Break();
            this.isFinished = true;
        }
    }
}
