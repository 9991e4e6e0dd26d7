/*
 * Sub-config with no fields beyond its base; Init is empty.
 */
using UnityEngine;

public class BuildingPubConfigVo : BuildingSubConfigVo
{

    public override void Init()
    {

    }
}
