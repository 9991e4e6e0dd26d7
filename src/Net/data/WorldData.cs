/*
 * TownVo joins a city's server message with its TownConfigVo, looked up by the same id at
 * construction, and with an affair record that starts null and is set through UpdateAffairInfo.
 */
using UnityEngine;

//城池数据
public class TownVo
{
    public int townId;
    public TownMessageVo messageVo;
    public TownConfigVo configVo;
    public GoveAffProgressInfoMessageVo affairVo;
    public TownVo(int id, TownMessageVo townMessageVo)
    {
        townId = id;
        messageVo = townMessageVo;
        configVo = ConfigManager.Ins.Get<TownConfigVo>(id);
        affairVo = null;
    }

    public void UpdateInfo()
    {
    }

    public void UpdateAffairInfo(GoveAffProgressInfoMessageVo vo)
    {
        affairVo = vo;
    }
}
