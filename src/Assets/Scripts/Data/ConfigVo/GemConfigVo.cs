using UnityEngine;
using System;
using System.Collections.Generic;
using Config;

/// <summary>
/// Config row for one gem. Init derives the rarity and parses the two ';'-separated lists once
/// after loading.
/// </summary>
public class GemConfigVo : BaseConfigVo
{
    /// <summary>
    /// 中文名称
    /// </summary>
    public string nameChinese;

    /// <summary>
    /// 英文名称
    /// </summary>
    public string nameEnglish;

    /// <summary>
    /// 韩文名称
    /// </summary>
    public string nameKorean;

    /// <summary>
    /// 繁体中文名称
    /// </summary>
    public string nameTw;

    /// <summary>
    /// 开放等级
    /// </summary>
    public int gemopenlevel;
    /// <summary>
    /// 宝石等级
    /// </summary>
    public int gemlevel;
    /// <summary>
    /// 框架等级
    /// </summary>
    public int framelevel;
    /// <summary>
    /// 最大拥有数量
    /// </summary>
    public int maxquantity;
    /// <summary>
    /// 拆卸消耗铜钱
    /// </summary>
    public int cost;
    /// <summary>
    /// 攻击
    /// </summary>
    public int atk;
    /// <summary>
    /// 防御
    /// </summary>
    public int def;
    /// <summary>
    /// 生命
    /// </summary>
    public int hp;
    /// <summary>
    /// 勇武
    /// </summary>
    public int brave;
    /// <summary>
    /// 竞技增益比例
    /// </summary>
    public string contestup;
    /// <summary>
    /// 添加旗帜等级
    /// </summary>
    public int flaglevel;
    /// <summary>
    /// 升级方式
    /// </summary>
    public int lvlupway;
    /// <summary>
    /// 升级消耗
    /// </summary>
    public int expend;
    /// <summary>
    /// 概率
    /// </summary>
    public string probability;
    /// <summary>
    /// 宝石头像
    /// </summary>
    public string gemicon;
    /// <summary>
    /// 下一级宝石
    /// </summary>
    public int nextid;

    /// <summary>
    /// Cast directly from framelevel; the gem border sprite name is built from its int value.
    /// </summary>
    public ERare eGemRare;

    /// <summary>
    /// Filled in Init. Readonly fixes only the list reference, so its contents can still change.
    /// </summary>
    public readonly List<float> contestUpList = new List<float>();
    public readonly List<float> probabilityList = new List<float>();

    public string gemname
    {
        get { return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw); }
    }
    public override void Init()
    {
        eGemRare = (ERare)framelevel;
        // Empty pieces are skipped, so a trailing ';' is allowed: "0.1;0.2;" gives [0.1, 0.2]. Any
        // other piece must parse as a float, or float.Parse throws.
        string[] strs = contestup.Split(';');
        foreach (var str in strs)
        {
            if (str!=string.Empty)
            {   
                contestUpList.Add(float.Parse(str));
            }
        }
        // Parsed the same way as contestup.
        string[] temp = probability.Split(';');
        foreach (var t in temp)
        {
            if (t!=string.Empty)
            {   
                probabilityList.Add(float.Parse(t));
            }
        }
    }
}
