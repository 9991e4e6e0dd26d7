/*
 * Keeps a creature's buffs keyed by buff id, one instance per id. AddBuff creates and enables a
 * new buff, or for an id already present turns its effect off, reruns InitBuff and turns it on
 * again. RemoveBuff releases and drops a buff and, when the last stun-type buff goes, lets the
 * owner move and cast again. Update ticks every buff and, in sim mode, removes those whose life
 * has run out. SetEnable switches every buff's effect together.
 */
using System.Collections.Generic;

public class BuffGroup
{
	private Creature owner;

	/// <summary>
	/// 每一类Buff效果取第一个
	/// </summary>
	private Dictionary<int, Buff> dicId_Buff = new Dictionary<int, Buff>();

	private bool isEnable;

	public void Init(Creature owner)
	{
		this.owner = owner;
		isEnable = true;
	}

	public void AddBuff(Creature creatureFire, int buffID)
	{
		// Id 0 means no buff and is ignored silently; an id without a config is logged and
		// ignored.
		if (buffID == 0) return;
		BuffConfigVo configVo = ConfigManager.Ins.Get<BuffConfigVo>(buffID);
		if (configVo == null)
		{
			LogUtil.LogError_sys("buffID not found. id = " + buffID);
			return;
		}
		Buff buff;
		if (!dicId_Buff.TryGetValue(buffID, out buff))
		{
			buff = new Buff();			
			buff.Init(creatureFire,owner, buffID);
			dicId_Buff.Add(configVo.id, buff);
		}
		else
		{
			//叠加重置时间
			buff.SetEnable(false);
			buff.InitBuff();
			buff.SetEnable(true);
		}
	}

	private void ChangeState(Buff buff)
	{
		EBuffType type = buff.configVo.eBuffType;
		switch (type)
		{				
			case EBuffType.StunSim:
				{					
					owner.DoStun();
					break;
				}				
		}
	}

	public List<Buff> GetBuffList(EBuffType buffType)
	{
		List<Buff> list = new List<Buff>();
		foreach (Buff buff in dicId_Buff.Values)
		{
			if (buff.configVo.eBuffType == buffType)
			{
				list.Add(buff);
			}
		}
		return list;
	}

	/// <summary>
	/// 是否有指定类型buff
	/// </summary>
	/// <param name="buffType"></param>
	/// <returns></returns>
	public bool HasBuff(EBuffType buffType)
	{
		List<Buff> list = GetBuffList(buffType);
		if (list.Count > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 判定指定类型的懂是不是控制
	/// </summary>
	/// <param name="buffType"></param>
	/// <returns></returns>
	public bool IsControlBuffTypeSim(EBuffType buffType)
	{
		if (buffType == EBuffType.StunSim || buffType== EBuffType.StunRepulseSim)
		{
			return true;
		}
		return false;
	}

	public bool HasControlBuffSim()
	{
		return HasBuff(EBuffType.StunSim) || HasBuff(EBuffType.StunRepulseSim);
	}

	public void RemoveBuff(int buffId)
	{
		Buff buff;
		if (dicId_Buff.TryGetValue(buffId, out buff))
		{
			buff.Release();
			dicId_Buff.Remove(buffId);

			// This is checked after removal, so HasControlBuffSim sees only the remaining buffs.
			// For example, with StunSim and StunRepulseSim both active, removing one keeps the
			// owner controlled.
			if (IsControlBuffTypeSim(buff.configVo.eBuffType) && !HasControlBuffSim())
			{
				owner.DoCanMoveAndSkillSim();
			}
		}
	}

	public void SetEnable(bool enable)
	{
		if (this.isEnable != enable)
		{
			this.isEnable = enable;
			foreach (Buff item in this.dicId_Buff.Values)
			{
				item.SetEnable(this.isEnable);
			}
		}
	}

	public void Update(float deltaTime)
	{
		// Iterates a snapshot because RemoveBuff below changes the dictionary, which would break a
		// foreach over Values.
		List<Buff> list = new List<Buff>();
		foreach (Buff item in this.dicId_Buff.Values)
		{
			list.Add(item);
		}
		for (int i = 0; i < list.Count; i++)
		{
		    Buff buff = list[i];
			buff.Update(deltaTime);			
		}
		if (Game.Ins.isSim)
		{
			for (int i = 0; i < list.Count; i++)
			{
				Buff buff = list[i];
				if (buff.IsDeadSim())
				{
					RemoveBuff(buff.configVo.id);
					LogUtil.Log_landetor("" + owner + "buff结束：" + buff.configVo.id);
				}
			}
		}
	}

	public void Release()
	{
		foreach (Buff item in this.dicId_Buff.Values)
		{
			item.Release();
		}
		dicId_Buff.Clear();
	}
}
