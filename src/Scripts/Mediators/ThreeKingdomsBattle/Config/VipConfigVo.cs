using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// vip功能数据
/// </summary>
public class VipConfigVo : BaseConfigVo
{
    /// <summary>
    /// 充值额度
    /// </summary>
    public int gold;
    /// <summary>
    /// 加速时长
    /// </summary>
    public int acc_time;
    /// <summary>
    /// 每日药品使用上限
    /// </summary>
    public int Alc_max;
    /// <summary>
    /// 锦囊上限
    /// </summary>
    public int lig_max;
    /// <summary>
    /// 资源
    /// </summary>
    public float mining;
    public float fb_exp;
    /// <summary>
    /// 加速百分比
    /// </summary>
    public float build_time;
    /// <summary>
    /// 翻次数列表 以;分割
    /// </summary>
    public string fb3_num;
    /// <summary>
    /// 翻次数列表 以;分割
    /// </summary>
    public string fb4_num;
    /// <summary>
    /// 翻次数列表 以;分割
    /// </summary>
    public string fb5_num;
    /// <summary>
    /// 翻次数列表 以;分割
    /// </summary>
    public string fb6_num;
    public string pub_Produce;
    /// <summary>
    /// 英雄牢狱守将经验
    /// </summary>
    public float guard_exp;
    public float hero_upgrade;
    public float Fief_exp;
    public float city_mili;
    public float reward;
    /// <summary>
    /// 城墙追加杀敌数量
    /// </summary>
    public int city_kill;
    /// <summary>
    /// 城墙每日攻破上限
    /// </summary>
    public int atk_wall_num;
    /// <summary>
    /// 描述文本
    /// </summary>
    public string txt;
    /// <summary>
    /// 描述文本参数
    /// </summary>
    public string num;
    /// <summary>
    /// 体验礼包id以;分割
    /// </summary>
    public string Package_id;
    /// <summary>
    /// 体验礼包数量以;分割
    /// </summary>
    public string Package_num;
    /// <summary>
    /// 每日购买次数
    /// </summary>
    public int buy_limit;

    /// <summary>
    /// 礼包id列表
    /// </summary>
    public List<int> rewardIdList = new List<int>();
    /// <summary>
    /// 礼包数量列表
    /// </summary>
    public List<int> packagenumList = new List<int>();
    /// <summary>
    /// 描述文本列表
    /// </summary>
    public List<int> txtList = new List<int>();
    /// <summary>
    /// 文字参数列表
    /// </summary>
    public List<String> numList = new List<String>();

    /// <summary>
    /// Turns the ';'-separated config strings into lists and skips empty segments, so "101;102;"
    /// gives [101, 102]. The lists are appended to without clearing, so this must run once per
    /// instance.
    /// </summary>
    public override void Init()
    {
        string[] parmsRarr = Package_id.Split(';');
        foreach (string pram in parmsRarr)
        {
            if (pram != String.Empty)
            {
                rewardIdList.Add(GameUtil.IntParse(pram));
            }
        }

        // Parsed independently of Package_id, so the two lists can differ in length.
        string[] parmsCarr = Package_num.Split(';');
        foreach (string pram in parmsCarr)
        {
            if (pram != String.Empty)
            {
                packagenumList.Add(GameUtil.IntParse(pram));
            }
        }

        // txt holds ';'-separated ids and is parsed to ints.
        parmsRarr = txt.Split(';');
        foreach (string pram in parmsRarr)
        {
            if (pram != String.Empty)
            {
                txtList.Add(GameUtil.IntParse(pram));
            }
        }
        // num segments stay strings because they are used as text parameters.
        parmsCarr = num.Split(';');
        foreach (string pram in parmsCarr)
        {
            if (pram != String.Empty)
            {
                numList.Add(pram);
            }
        }
    }

}
