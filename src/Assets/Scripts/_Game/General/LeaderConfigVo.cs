/*
 * Holds one general's row of configuration and derives its rarity and fetter list in Init. The
 * desc and skill_desc properties pass the four language variants, in the order Chinese, English,
 * Korean, Tw, to GetStrByType, which returns the text shown.
 */
using System;

/// <summary>
/// 将领配置（无阵法）
/// </summary>
public class LeaderConfigVo : CreatureConfigVo
{
    public string headsculpture;
    public string pre_type_id;
    public int illustrations;
    public string source;
    public string descChinese;
    public string descEnglish;
    public string descKorean;
    public string descTw;
    public string skill_descChinese;
    public string skill_descEnglish;
    public string skill_descKorean;
    public string skill_descTw;
    public string passive_skills;
    public int camp;
    public int tactic_exp;
    public float military;
    public int quality;
    public int strongCost;
    public float strongRate;
    public string failAddRate;
    public float strongMaxRate;
    public int nextId;
    public int needLevel;
    public int advancedLevel;
    public int equipNum;
    public int commander;
    public string armyIcon;
    public float skill_add;   //技能伤害加成（ 影响战斗中技能伤害，例：1代表伤害 X (1 + 1)）

    public string desc
    {
        get { return GetStrByType(descChinese, descEnglish, descKorean, descTw); }
    }

    public string skill_desc
    {
        get { return GetStrByType(skill_descChinese, skill_descEnglish, skill_descKorean, skill_descTw); }
    }

    public ERare eGeneralRare;
    public int[] fetters;

    public override void Init()
    {
        // Base initialization runs first, before the derived fields are computed.
        base.Init();

        // quality is cast straight to ERare, so its numbers must match the enum's values.
        eGeneralRare = (ERare)quality;

        // pre_type_id is a ';'-separated list of ids, e.g. "101;205" gives fetters {101, 205}.
        // Each piece goes through int.Parse, which throws FormatException on an empty or
        // non-numeric piece. When pre_type_id is empty, fetters stays null.
        if (!string.IsNullOrEmpty(pre_type_id))
        {
            string[] fettersArr = pre_type_id.Split(';');
            fetters = new int[fettersArr.Length];
            for (int i = 0; i < fetters.Length; i++)
            {
                fetters[i] = int.Parse(fettersArr[i]);
            }
        }
    }
}
