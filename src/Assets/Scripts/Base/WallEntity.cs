/*
 * Shows a battlefield wall and its damage stages. CreateWall hides the plane when the config names
 * no wall texture; otherwise it builds or reuses the plane, places it from config or from fixed
 * values for the country-war attack wall, and reapplies the current stage. RefreshWallView turns
 * an HP rate into a 1-based stage, and ChangeWallTexture loads the matching texture. Each applied
 * texture runs ShowDamagedEffect, which clears the old effects, spawns fire and rockfall for the
 * stage, and plays explosions on the first move into stage 3.
 */
using UnityEngine;

public class WallEntity
{
    Shader wallShader;
    Material wallMaterial;

    GameObject wall;

    bool isCountryWarAtkWall;

    Vector3 localPosition;
    Vector3 localScale;

    /// <summary>
    /// The last character of resName is replaced by the stage number. lastResIndex holds the
    /// previous stage, and replayEff forces effects to replay when the texture is already loaded.
    /// </summary>
    string resName = string.Empty;
    int curWallResIndex = 1;
    int lastResIndex = 3;

    bool replayEff = false;

    public void CreateWall(bool isCountryWarAtkWall = false)
    {
        // With no wall texture in the config, any existing plane is hidden and nothing else
        // changes.
        if (string.IsNullOrEmpty(Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.resId_wall))
        {
            if (wall != null)
            {
                wall.SetActive(false);
            }
            return;
        }

        this.isCountryWarAtkWall = isCountryWarAtkWall;
        // Setting lastResIndex to 3 means rebuilding a wall that is already at stage 3 does not
        // replay the explosions.
        lastResIndex = 3;

        if (wall == null)
        {
            wall = GameObject.CreatePrimitive(PrimitiveType.Plane);
            wallShader = Singleton<ShaderManager>.Ins.transparentShader;
            wallMaterial = new Material(wallShader);
            wall.GetComponent<Renderer>().material = wallMaterial;
        }
        wall.SetActive(true);
        wall.transform.name = "wall";
        wall.layer = 15;
        wall.transform.localEulerAngles = new Vector3(0, 180, 0);   // 墙壁图片调整

        localPosition = Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.pointWall;
        localScale = Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.pointScale;
        resName = Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.resId_wall;
        if (!string.IsNullOrEmpty(Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.color_wall))
        {
            wallMaterial.color = Const.GetColor(Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.color_wall);
        }
        else {
            wallMaterial.color = Const.GetColor("FFFFFF");
        }
        // The country-war attack wall ignores the config's position, scale and resource and uses
        // fixed values. The config colour still applies.
        if (isCountryWarAtkWall)
        {
            localPosition = new Vector3(19.15f, 0, -41.37f);
            localScale = new Vector3(3.84f, 1, 2.75f);
            resName = "cq_left_01";
        }

        wall.transform.localPosition = localPosition;
        wall.transform.localScale = localScale;

        replayEff = true;
        // Reapplies the stored stage, so a rebuilt wall keeps its damage look.
        ChangeWallTexture(curWallResIndex);
    }

    /// <summary>
    /// The stage is stored even when no material exists yet. "cq_left_01" with stage 2 becomes
    /// "cq_left_02". If the texture is already loaded, only the effects may replay and nothing is
    /// loaded.
    /// </summary>
    public void ChangeWallTexture(int index)
    {
        curWallResIndex = index;
        if (wallMaterial == null)
        {
            return;
        }
        string res = resName.Substring(0, resName.Length - 1);

        if (wallMaterial.mainTexture != null && wallMaterial.mainTexture.name == res + index)
        {
            if (replayEff)
            {
                ShowDamagedEffect();
            }
            replayEff = false;
            return;
        }
        BundleManager.Ins.LoadTexture(PathUtil.GetWallRelativePath(res + index), WallLoadDelegateTexture);
    }

    private void WallLoadDelegateTexture(string interim, Object asset)
    {
        wallMaterial.mainTexture = asset as Texture;
        ShowDamagedEffect();
    }

    /// <summary>
    /// The thresholds are percentages checked in order, and the first one below hpRate picks stage
    /// i + 1. With thresholds [70,30], an HP rate of 0.8 gives stage 1, 0.5 gives stage 2 and 0.2
    /// gives stage 3, one more than the array length.
    /// </summary>
    public void RefreshWallView(float hpRate)
    {
        for (int i = 0; i < Singleton<CurConfigManager>.Ins.WallDamagedHpArr.Length; i++)
        {
            float damagedHp = Singleton<CurConfigManager>.Ins.WallDamagedHpArr[i] / 100f;
            if (hpRate > damagedHp)
            {
                ChangeWallTexture(i + 1); // index从1开始
                return;
            }
        }
        ChangeWallTexture(Singleton<CurConfigManager>.Ins.WallDamagedHpArr.Length + 1);
    }

    /// <summary>
    /// Stage 1 looks up effect id 0. Explosions play only when the wall moves into stage 3 from
    /// another stage.
    /// </summary>
    void ShowDamagedEffect()
    {
        Singleton<MapManager>.Ins.DestoryWallEffect(isCountryWarAtkWall);

        int damagedEffect = 0;
        if (curWallResIndex == 2)
        {
            if (isCountryWarAtkWall)
            {
                damagedEffect = 5;
            }
            else {
                damagedEffect = Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.effect_little;
            }
        }
        else if (curWallResIndex == 3)
        {
            if (isCountryWarAtkWall)
            {
                damagedEffect = 6;
            }
            else {
                damagedEffect = Singleton<MapManager>.Ins.CurrentBattlefieldConfigVo.effect_serious;
            }
        }
        DamageEffectConfigVo vo = ConfigManager.Ins.Get<DamageEffectConfigVo>(damagedEffect);
        if (vo != null)
        {
            PlayEffect(vo.fire01_arr, "chengqiang_fire01");
            PlayEffect(vo.fire02_arr, "chengqiang_fire02");
            PlayEffect(vo.fire03_arr, "chengqiang_fire03");
            PlayEffect(vo.rockfall_arr, "chengqiang_luoshi");
            if (lastResIndex != 3 && curWallResIndex == 3) // 爆炸特效
            {
                PlayEffectBoom(vo.boom_arr);
            }
        }
        lastResIndex = curWallResIndex;
    }

    /// <summary>
    /// Spawns one effect per position. Each one is parented under the wall's container before its
    /// world position is set.
    /// </summary>
    void PlayEffect(Vector3[] effect, string effect_name)
    {
        if (effect == null)
        {
            return;
        }
        for (int i = 0; i < effect.Length; i++)
        {
            GameObject go = Singleton<EffectManager>.Ins.LoadResourcesEffect(effect_name);
            Singleton<MapManager>.Ins.AddWallEffect(go, isCountryWarAtkWall);
            go.SetActive(true);
            go.transform.position = effect[i];
        }
    }

    void PlayEffectBoom(PositionAndDelay[] boom_arr)
    {
        if (boom_arr == null)
        {
            return;
        }
        for (int i = 0; i < boom_arr.Length; i++)
        {
            DelayBoom(boom_arr[i].position, boom_arr[i].delay);
        }
    }

    /// <summary>
    /// After the timer delay, spawns one explosion at the captured position under the wall's
    /// container.
    /// </summary>
    void DelayBoom(Vector3 position, float delay)
    {
        TimerMgr.Ins.AddTimer(arg =>
        {
            GameObject go = Singleton<EffectManager>.Ins.LoadResourcesEffect("chengqiang_baozha");
            Singleton<MapManager>.Ins.AddWallEffect(go, isCountryWarAtkWall);
            go.SetActive(true);
            go.transform.position = position;
        }, delay);
    }
}
