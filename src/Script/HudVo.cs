/*
 * Pairs a hurt value object with the creature that fired it.
 */
using UnityEngine;

public class HudVo
{
    public HurtVo hurtVo;
    public Creature creatureFire;

    public HudVo(HurtVo hurtVo, Creature creatureFire)
    {
        this.hurtVo = hurtVo;
        this.creatureFire = creatureFire;
    }
}
