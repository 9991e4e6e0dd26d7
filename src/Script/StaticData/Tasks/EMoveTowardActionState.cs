namespace BehaviorDesigner.Runtime.Tasks
{
    public enum EMoveTowardActionState
    {
        /// <summary>
        /// none is 0 and so is the default, followed by purse 1 and back 2.
        /// </summary>
        none = 0,
        purse = 1,
        back = 2,
    }
}
