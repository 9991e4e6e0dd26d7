/*
 * Condition whose result is only the isRun flag that the move and stun tasks set and clear.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Combat")]
	public class IsRunConditional : Conditional
	{
		public bool isRun;
		public override TaskStatus OnUpdate()
		{
			return isRun ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}
