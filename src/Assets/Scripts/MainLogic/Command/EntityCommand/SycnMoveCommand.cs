/*
 * Applies a synced state to a creature. Health and buffs are always set; a city wall then gets a
 * health-bar update, and other creatures move to the next point or idle at the current one.
 */
using UnityEngine;

public class SycnMoveCommand : SycnSpriteCommand
{
	public override void Execute()
	{
		if (IsDispose)
		{
			if (vo!=null)
			{
				LogUtil.LogWarning("SycnMoveCommand IsDispose !!!uId:" + vo.id);
			}
			return;
		}
		if (c is CityWall)
		{
			// Health is read before and after the sync so the bar can show the change.
			int beforeBloodLeft = c.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH);
			c.SetHp(ECreatureAttributeBound.Value, vo.hp);
			c.SyncBuff(vo.addBuffs, vo.removeBuffs);
			int afterBloodLeft = c.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH);
			if (BattleMgr.Ins.curCityWarType == ECityWarType.CountryWar)
			{
				LogUtil.Log_sl($"刷新国战城墙血条 生物ID:{vo.id}");
				MediatorManager.Ins.GetBaseMediator<BattleMediator>().countryWarBattleView.UpdateCountryWarWallHp(vo.groupCamp, beforeBloodLeft, afterBloodLeft);
			}
			else
			{
				MediatorManager.Ins.GetBaseMediator<BattleMediator>().UpdateWallHp(beforeBloodLeft, afterBloodLeft);
			}
		}
		else {
			c.SetHp(ECreatureAttributeBound.Value, vo.hp);
			c.SyncBuff(vo.addBuffs, vo.removeBuffs);

			//取巧方案
			if (vo.nextPoint == Point.Zero)
			{
				c.SyncDestPoint(vo.curPoint);
				c.DoIdle();
			}
			else
			{
				c.SyncDestPoint(vo.nextPoint);

				c.speed = CalculateSpeed(vo.speed, vo.curPoint, vo.nextPoint);//瞬移
				c.DoMove();
			}
		}

	}

	private float CalculateSpeed(float pointSpeed, Point curPoint, Point desPoint)
	{
		float distance = Vector3.Distance(MapManager.Ins.ChangePointTo3D(curPoint), MapManager.Ins.ChangePointTo3D(desPoint));
		// Speed scales the point speed by world distance. For example, points 2 units apart at
		// speed 3 give 6.
		float realSpeed = distance * pointSpeed;
		return realSpeed;
	}
}
