/*
 * Pursuit request holding either a fixed position, marked by isPos, or a target creature with the
 * skill to use, built by the two GetMoveVo factories.
 */
using UnityEngine;

/// <summary>
/// 追击数据
/// </summary>
public class MoveVo
{
	public bool isPos;
	public Vector3 tarPosition;
	public int skillId;
	public Creature cTar;
	public float stopDistance = 999f;

	public static MoveVo GetMoveVo(Vector3 pos)
	{
		return new MoveVo { isPos = true, tarPosition = pos };
	}

	public static MoveVo GetMoveVo(int skillId, Creature tar)
	{
		return new MoveVo { cTar = tar, skillId = skillId };
	}
}
