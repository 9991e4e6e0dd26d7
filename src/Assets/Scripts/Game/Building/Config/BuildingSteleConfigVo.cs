/*
 * Sub-config that adds an integer crit_number; Init is empty.
 */
using UnityEngine;

public class BuildingSteleConfigVo : BuildingSubConfigVo
{
    public int crit_number;

    public override void Init()
    {

    }
}
