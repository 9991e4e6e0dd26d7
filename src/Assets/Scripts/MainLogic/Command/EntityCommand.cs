/// <summary>
/// Base command that is always ready by default and does nothing when executed.
/// </summary>
public abstract class EntityCommand
{
	public virtual bool CanExecute() { return true; }

	public virtual void Execute() { }
}
