/*
 * Base for projectile effects. Init loads the fly effect, or falls back to an empty object named
 * missile plus the config id, placed under the effect root. Fire stores the attack and lifetime,
 * resets the timer and calls Start for subclasses. Blast plays the blast effect at each hurt
 * target, and DoHurt computes damage in sim mode, then applies each hurt entry to its target's
 * health and shows a hud.
 */
using UnityEngine;

public abstract class Missile : SceneEntity
{
	public MissileConfigVo cfg;
	public HurtVo hurtVo;
	protected Attack at;
	protected float time;
	protected bool isHide;
	protected float life = 1;
	private const string FLY = "missile";

	protected void Dead()
	{
		isRemove = true;
	}

	protected void Hide()
	{
		if (!isHide)
		{
			isHide = true;
			if (tf != null)
			{
				tf.gameObject.SetActive(false);
			}
		}
	}

	public void Init(MissileConfigVo vo)
	{
		cfg = vo;
		GameObject go = null;
		// An empty effect name skips loading, and a failed load also falls back to the empty
		// object.
		if (vo.effectFly != string.Empty)
		{
			go = EffectManager.Ins.LoadResourcesEffect(vo.effectFly);
		}
		if (go == null)
		{
			go = new GameObject(FLY + cfg.id);
		}
		tf = go.transform;
		UITool.AddChild(tf, EffectManager.Ins.tfInstance);
	}

	public void Fire(Attack at, float life)
	{
		this.at = at;
		this.life = life;
		time = 0;
		Start();

		if (tf != null)
		{
			GameObject go = tf.gameObject;
			UITool.ShowEffect(go);
		}
	}

	protected virtual void Start()
	{

	}

	protected virtual void Blast()
	{
		SoundManager.Ins.sePlayer.PlaySE(cfg.se_blast);
		foreach (HurtVo hurtVo in at.listHurtVo)
		{
			Creature c = hurtVo.GetCreatureTar;
			if (c!=null) {
				EffectManager.Ins.PlayWorldEffectPos(cfg.effectBlast, c.GetHitPositionBind(cfg.eTargetBindPoint,at.CreatureFire.Position), cfg.effectBlastTime, at.CreatureFire.Position);
			}
		}
	}


	protected void Blast(Vector3 pos,float blastTime)
	{
		EffectManager.Ins.PlayWorldEffectPos(cfg.effectBlast, pos, blastTime, at.CreatureFire.Position);
	}	

	protected virtual void DoHurt()
	{
		if (Game.Ins.isSim)
		{
			at.CalcAllDamageSim();
		}
		for (int i = 0; i < at.listHurtVo.Count; i++)
		{
			HandleHurtVo(at.listHurtVo[i]);
		}
	}

	public void HandleHurtVo(HurtVo vo)
	{
		Creature target = vo.GetCreatureTar;
		if (target == null)
		{
			return;
		}
		// Recover entries add health and all others subtract it. For example, damage 50 with
		// HurtNum 2 changes health by -100 for a normal hit.
		int isMinus = vo.eHurtType == EHurtType.recover ? 1 : -1;
		target.ModifyHPSim(vo.damage * isMinus * vo.HurtNum);
		HandleHit(at.CreatureFire, target, vo);
	}

	private void HandleHit(Creature creatureFire, Creature creatureTarget, HurtVo vo)
	{
		creatureTarget.CreateHud(vo, creatureFire);
	}

}
