/*
 * Holds queued skill casts and the attacks in progress, keyed by lid. StartSkillAt registers an
 * attack, and EndSkillAt merges the final hurt list into the stored attack and removes it.
 */
using System.Collections.Generic;

public class SkillCommandGroup
{
    public Dictionary<long, Attack> dicId_Attack = new Dictionary<long, Attack>();
    List<EntityCommand> listCommand = new List<EntityCommand>();

    public void Clear()
    {
        listCommand.Clear();
    }

    public void ProcessCommand()
    {
        for (int i = 0; i < listCommand.Count; i++)
        {
            EntityCommand cmd = listCommand[i];

            if (cmd.CanExecute())
            {
                cmd.Execute();
                listCommand.RemoveAt(i);
                // Only the first ready command runs per call, and breaking right after RemoveAt
                // also avoids skipping the element that shifts into index i.
                break;
            }
        }
    }

    internal void AddCommand(Skill skill, Attack at)
    {
        SkillCommand skillCommand = new SkillCommand();
        skillCommand.Init(skill, at);
        listCommand.Add(skillCommand);
    }

	internal void StartSkillAt(Attack at)
	{
		if (dicId_Attack.ContainsKey(at.lid))
		{
			// For a duplicate lid, the error is logged and the first attack is kept.
			LogUtil.LogError_sys("StartSkillAt id has " + at.lid);
		}
		else
		{
			dicId_Attack.Add(at.lid, at);
		}
	}

	internal void EndSkillAt(Attack at)
	{
		if (dicId_Attack.ContainsKey(at.lid))
		{
			Attack localAt = dicId_Attack[at.lid];
			localAt.UpdateListHurtVo(at.listHurtVo);
			dicId_Attack.Remove(at.lid);
		}
	}
}
