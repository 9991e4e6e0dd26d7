/*
 * Command queue: a pushed command runs at once when it can, otherwise it waits. Each
 * ProcessCommand retries the waiting commands in order and keeps only those still not ready.
 */
using System.Collections.Generic;

public class CommandGroup
{
	protected List<EntityCommand> listCommand = new List<EntityCommand>();

	public void PushCommand(EntityCommand cmd)
	{
		if (cmd.CanExecute())
		{
			cmd.Execute();
		}
		else
		{
			listCommand.Add(cmd);
		}
	}

	public void Clear()
	{
		listCommand.Clear();
	}

	public virtual void ProcessCommand()
	{
		List<EntityCommand> listRemainCacheCommand = new List<EntityCommand>();
		for (int i = 0; i < listCommand.Count; i++)
		{
			EntityCommand cmd = listCommand[i];

			if (cmd.CanExecute())
			{
				cmd.Execute();
			}
			else
			{
				listRemainCacheCommand.Add(cmd);
			}
		}

		// Swapping in a new list instead of removing in place keeps the loop index valid.
		listCommand = listRemainCacheCommand;
	}
}
