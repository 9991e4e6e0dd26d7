/*
 * Movement and facing checks for creatures: CanMovePosition passes on the creature's own CanMove
 * answer, and the private forward tests compare a dot product from Game3dUtil against a threshold.
 */
using UnityEngine;

public class CollideMgr
{
    public static readonly CollideMgr Ins = new CollideMgr();

    internal bool CanMovePosition(Creature c)
    {
        if (!c.CanMove())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True only when the dot strictly exceeds pa; IsForward45 passes 0.7 and IsForward passes 0.
    /// </summary>
    private bool IsForwardPa(Creature creature, Creature creatureX, float pa)
    {
        float dot = Game3dUtil.GetDot(creature.Transform, creatureX.Position);
        if (dot > pa)
        {
            return true;
        }
        return false;
    }

    private bool IsForward45(Creature creature, Creature creatureX)
    {
        return IsForwardPa(creature, creatureX, 0.7f);
    }

    private bool IsForward(Creature creature, Creature creatureX)
    {
        return IsForwardPa(creature, creatureX, 0f);
    }
}
