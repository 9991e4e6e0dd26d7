/*
 * Throttles attack checks by adding up frame time, and succeeds at most once per 0.5 seconds while
 * the creature can cast a skill.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
    public class CreatureAttackCondition : Conditional
    {
        protected const float TIME_GAP = 0.5f;
        protected float time;
        public override TaskStatus OnUpdate()
        {
            Creature c = (Owner as CreatureTree).c;

            time += TimeSystemMgr.Ins.deltaTime;

            //技能释放中不判断
            if (!SkillUtil.Ins.CanSkillSim(c))
            {
                // Time keeps adding up while this branch fails, so once casting becomes possible
                // after a long wait, the next check succeeds at once.
                return TaskStatus.Failure;
            }
            else if (time >= TIME_GAP)
            {
                time = 0f;
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;

        }
    }
}
