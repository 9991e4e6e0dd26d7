/*
 * Picks the creatures a skill hits in simulation. GetListTargetSim switches on the skill's area
 * type and passes the chosen list to Attack.SetListTargetSim, which rebuilds the attack's HurtVo
 * list. The circle, wall, fan and rectangle helpers all start from the creatures of the camp
 * chosen by eSkillTargetCamp. Walking backward, they drop every creature that is dead or outside
 * the shape. Shape sizes come from listAreaParm: index 0 is the radius or distance, 1 the fan
 * angle, and 2 and 3 the rectangle length and width. Missiles also call the circle and all-target
 * helpers directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AoeSkillUtil
{
    public static readonly AoeSkillUtil Ins = new AoeSkillUtil();
    /// <summary>
    /// 根据AreaType的分类，获取伤害目标集合sim
    /// </summary>
    /// <param name="at"></param>
    public void GetListTargetSim(Attack at)
    {
        // Outside simulation nothing is chosen, and the attack's HurtVo list is left as it is.
        if (!Game.Ins.isSim)
        {
            return;
        }

        // An area type with no case leaves this list empty, so SetListTargetSim clears the
        // attack's HurtVo list.
        List<Creature> list = new List<Creature>();

        switch (at.skillConfigVo.eSkillAreaType)
        {
            case ESkillAreaType.Single:
                list = GetListTargetSingle(at.CreatureTarMust, at.skillConfigVo);
                break;
            case ESkillAreaType.SelfCircle:
                // A wall firing a self circle uses GetListTargetWallSim, which widens the radius
                // by each target's body radius.
                if (at.CreatureFire is CityWall)
                {
                    list = GetListTargetWallSim(at);
                }
                else
                {
                    list = GetCanAttackCreatureCircleSim(at.CreatureFire, at.skillConfigVo, at.CreatureFire.Position);
                }
                break;
            case ESkillAreaType.PositionCircle:
            // Both position-circle types are centred on the attack's own position rather than on
            // the firer.
            case ESkillAreaType.SurroundPositionCircle:
                list = GetCanAttackCreatureCircleSim(at.CreatureFire, at.skillConfigVo, at.Position);
                break;
            case ESkillAreaType.SelfFaceFan:
                list = GetCanAttackCreatureFaceFanSim(at.CreatureFire, at.skillConfigVo, at.CreatureFire.Position);
                break;
            case ESkillAreaType.SelfRectangle:
                list = GetCanAttackCreatureRectangleSim(at.CreatureFire, at.skillConfigVo);
                break;
            default:
                break;
        }
        at.SetListTargetSim(list);
    }

    /// <summary>
    /// 直接取得所有可选目标,
    /// 主要用于，所有目标
    /// 以及其他一些　不需要执行的策略的技能
    /// </summary>
    /// <param name="at"></param>
    /// <returns></returns>
    public List<Creature> GetListTargetAll(Attack at)
    {
        SkillConfigVo vo = at.skillConfigVo;
        Creature cFire = at.CreatureFire;
        List<Creature> list = Battlefield.Ins.GetCampListCreatures(cFire, vo.eSkillTargetCamp == ESkillTargetCamp.Friend);

        // Walking from the end keeps RemoveAt from shifting entries that have not been checked
        // yet.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (!list[i].IsAlive())
            {
                list.RemoveAt(i);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取墙体攻击目标组
    /// </summary>
    /// <param name="at"></param>
    /// <returns></returns>
    public List<Creature> GetListTargetWallSim(Attack at)
    {
        SkillConfigVo vo = at.skillConfigVo;
        Creature cFire = at.CreatureFire;
        // Example: a radius of 3 and a target body radius of 0.5 keep that target while its
        // distance from the wall is at most 3.51.
        float dis = vo.listAreaParm[0];

        List<Creature> list = Battlefield.Ins.GetCampListCreatures(cFire, vo.eSkillTargetCamp == ESkillTargetCamp.Friend);

        bool result = false;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].IsAlive())
            {
                float dis2 = SkillUtil.Ins.Distance(cFire,list[i]);
                result = dis2 <= dis + list[i].creatureConfigVo.bodyRadius+0.01f;
            }
            else
            {
                result = false;
            }
            if (!result)
            {
                list.RemoveAt(i);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取圆形攻击目标组
    /// </summary>
    /// <returns></returns>
    public List<Creature> GetCanAttackCreatureCircleSim(Creature creatureFire, SkillConfigVo vo, Vector3 center)
    {

        float dis = vo.listAreaParm[0];
        //如果范围未配置，显示为1米
        if (dis == 0)
            dis = 1f;
        DrawUtil.DrawCircle(center, dis);
        List<Creature> list = Battlefield.Ins.GetCampListCreatures(creatureFire, vo.eSkillTargetCamp == ESkillTargetCamp.Friend);
        bool result=false;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].IsAlive())
            {
                // The centre's height is set to 0 before measuring, while the target's position is
                // used as it is.
                var v = new Vector3(center.x, 0, center.z);
                var distance = Vector3.Distance(v, list[i].Position);
                // Accepts targets closer than 1.45 times the radius. A radius of 2 reaches targets
                // under 2.9 away, and a target at exactly 2.9 is dropped.
                result = distance < dis * 1.45;
            }
            else
            {
                result = false;
            }
            if (!result)
            {
                list.RemoveAt(i);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取单体攻击目标组
    /// </summary>
    /// <param name="creatureTar"></param>
    /// <param name="skillConfigVo"></param>
    /// <returns></returns>
    private List<Creature> GetListTargetSingle(Creature creatureTar, SkillConfigVo skillConfigVo)
    {
        List<Creature> restlist = new List<Creature>();
        // Returns an empty list when there is no target or the skill is not single-target, so the
        // attack gets no HurtVo.
        if (creatureTar != null && skillConfigVo.eSkillAreaType == ESkillAreaType.Single)
            restlist.Add(creatureTar);

        return restlist;
    }

    //获取扇形攻击目标组
    private List<Creature> GetCanAttackCreatureFaceFanSim(Creature creatureFire, SkillConfigVo vo, Vector3 pos)
    {
        float dis = vo.listAreaParm[0];
        // The fan angle is the full width, and the test below allows half of it on each side of
        // the firer's forward axis, so 90 means 45 degrees to either side.
        float angle = vo.listAreaParm[1];

        DrawUtil.DrawFaceFan(creatureFire.Transform, dis, angle);

        List<Creature> list = Battlefield.Ins.GetCampListCreatures(creatureFire, vo.eSkillTargetCamp == ESkillTargetCamp.Friend);

        bool result=false;

        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].IsAlive())
            {
                float dis2 = Vector3.Distance(pos, list[i].Position);
                Vector3 dr1 = creatureFire.Transform.TransformDirection(Vector3.forward);
                Vector3 dr2 = list[i].Position - pos;
                // A zero vector is swapped for a small one along x before Vector3.Angle runs, so a
                // target standing exactly at pos is measured against the world x axis.
                dr1 = CheckVector3Zero(dr1);
                dr2 = CheckVector3Zero(dr2);
                float angle2 = Vector3.Angle(dr1, dr2);
                if (dis2 <= dis && angle2 <= angle / 2f)
                {
                    result = true;
                }
                else
                {
                    result =false;
                }
            }
            else
            {
                result = false;
            }
            if (!result)
            {
                list.RemoveAt(i);
            }
        }
        return list;
    }

    private Vector3 CheckVector3Zero(Vector3 vec)
    {
        if (vec == Vector3.zero)
        {
            return new Vector3(0.01f,0f,0f);
        }
        return vec;
    }

    /// <summary>
    /// 获取长方形攻击目标组
    /// </summary>
    /// <param name="creatureFire"></param>
    /// <param name="vo"></param>
    /// <returns></returns>
    private List<Creature> GetCanAttackCreatureRectangleSim(Creature creatureFire, SkillConfigVo vo)
    {
        // The rectangle reads indexes 2 and 3, so listAreaParm needs at least four entries for
        // this area type.
        float rectangleHeight = vo.listAreaParm[2];
        float rectangleWidth = vo.listAreaParm[3];

        //先全部画出来吧

        DrawUtil.DrawRectangle(creatureFire.Transform, rectangleHeight, rectangleWidth);

        List<Creature> list = Battlefield.Ins.GetCampListCreatures(creatureFire, vo.eSkillTargetCamp == ESkillTargetCamp.Friend);
        bool result=false;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].IsAlive())
            {
                result = CanAttackRectangle(creatureFire, list[i], rectangleHeight, rectangleWidth);
            }
            else
            {
                result = false;
            }
            if (!result)
            {
                list.RemoveAt(i);
            }
        }
        return list;
    }

    /// <summary>
    /// 攻击矩形区域判定
    /// </summary>
    /// <param name="creatureFire"></param>
    /// <param name="creatureTarget"></param>
    /// <param name="rectangleHeight"></param>
    /// <param name="rectangleWidth"></param>
    /// <returns></returns>
    private bool CanAttackRectangle(Creature creatureFire, Creature creatureTarget, float rectangleHeight, float rectangleWidth)
    {

        bool result = false;
        //获取矩形四个顶角

        Quaternion qua = creatureFire.Rotation;

        // vecOne and vecTwo lie half the width to the left and right of the firer, and vecThree
        // and vecFour are the same points pushed forward by the length. Example: a firer at the
        // origin facing +z with width 2 and length 5 gives (-1,0,0), (1,0,0), (-1,0,5) and
        // (1,0,5).
        Vector3 vecOne = creatureFire.Position + qua * Vector3.left * rectangleWidth / 2f;
        Vector3 vecTwo = creatureFire.Position + qua * Vector3.right * rectangleWidth / 2f;
        Vector3 vecThree = vecOne + qua * Vector3.forward * rectangleHeight;
        Vector3 vecFour = vecTwo + qua * Vector3.forward * rectangleHeight;

        Vector3 targetVec = creatureTarget.Position;

        // The corners are passed in order around the rectangle (front-left, front-right,
        // rear-right, rear-left), which IsInRect needs so that each of its edge pairs is a pair of
        // opposite sides.
        if (IsInRect(targetVec, vecThree, vecFour, vecTwo, vecOne))
        {
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    //计算叉积
    private float Multiply(float p1x, float p1y, float p2x, float p2y, float p0x, float p0y)
    {
        // Two-dimensional cross product of (p1 - p0) and (p2 - p0). Its sign tells which side of
        // the line through p0 and p2 the point p1 lies on, and zero means it lies on that line.
        return ((p1x - p0x) * (p2y - p0y) - (p2x - p0x) * (p1y - p0y));
    }

    private bool IsInRect(Vector3 point, Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        // Only x and z are used, so height is ignored and the test is a flat top-down check.
        float px = point.x, py = point.z, v0x = v0.x, v0y = v0.z, v1x = v1.x, v1y = v1.z, v2x = v2.x, v2y = v2.z, v3x = v3.x, v3y = v3.z;
        // Each pair of factors measures the point against two opposite, parallel edges, and a
        // product of 0 or less means it lies between them or on one of them. Being between both
        // pairs means being inside, so a target exactly on an edge counts as hit.
        if (Multiply(px, py, v0x, v0y, v1x, v1y) * Multiply(px, py, v3x, v3y, v2x, v2y) <= 0
          && Multiply(px, py, v3x, v3y, v0x, v0y) * Multiply(px, py, v2x, v2y, v1x, v1y) <= 0)
        {
            return true;
        }

        return false;
    }


}
