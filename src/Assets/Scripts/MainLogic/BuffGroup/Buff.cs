/// <summary>
/// A single buff on a creature. Init loads its config by id and turns its effect on, and SetEnable
/// plays or stops the effect only when the flag changes. IsDeadSim reports expiry from leftTime or
/// leftCount according to the life type.
/// </summary>
public class Buff
{
	public BuffConfigVo configVo;
	private Creature c;
	private bool isEnable;

	public float leftTime;
	public int leftCount;
	private float buffTimer;
	
	public void Init(Creature creatureFire, Creature owner, int buffID)
	{
		this.c = owner;
		configVo = ConfigManager.Ins.Get<BuffConfigVo>(buffID);
		InitBuff();
		SetEnable(true);
	}

	public void InitBuff()
	{
	}

	public void SetEnable(bool b)
	{
		if (isEnable == b) return;
		isEnable = b;
		if (isEnable)
		{
			c.PlayEffect(this.configVo.effectPath, configVo.eBindPoint);
		}
		else
		{
			c.StopEffect(this.configVo.effectPath, configVo.eBindPoint);
		}
	}

	public bool IsDeadSim()
	{
		if (configVo.eBuffLifeType == EBuffLifeType.time)
		{			
			// A time buff is dead only below zero, so exactly zero is still alive, while a count
			// buff is dead at zero.
			return leftTime < 0;
		}
		else if (configVo.eBuffLifeType == EBuffLifeType.count)
		{			
			return leftCount <= 0;
		}
		return false;
	}

	public void Update(float deltaTime)
	{
	}

	public void Release()
	{
		SetEnable(false);
	}
}
