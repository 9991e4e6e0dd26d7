/*
 * Holds the unlock requirements for one guard position: level, VIP level, general quality and
 * fighting.
 */
using UnityEngine;

public class GuardUnlockConfigVo : BaseConfigVo
{
    public int level;
    public int vip_level;
    public int quality;
    public int fighting;

    public GuardUnlockConfigVo()
    {

    }

    public override void Init()
    {

    }
}
