/*
 * Holds one army flag config row. Each localized text property passes its Chinese, English, Korean
 * and Tw variants to GetStrByType. Init turns the ';'-separated Streng_param into integers. The
 * detail view reads the strengthening fields (Streng_*, Str_skill_level) and the next_level chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlagConfigVo : BaseConfigVo
{
	public string name
	{
		get
		{
			return this.GetStrByType(this.nameChinese, this.nameEnglish, this.nameKorean, this.nameTw);
		}
	}

	public string desc
	{
		get
		{
			return this.GetStrByType(this.descChinese, this.descEnglish, this.descKorean, this.descTw);
		}
	}

	public string desc2
	{
		get
		{
			return this.GetStrByType(this.desc2Chinese, this.desc2English, this.desc2Korean, this.desc2Tw);
		}
	}

	public string Str_skill_txt
	{
		get
		{
			return this.GetStrByType(this.skillTxtChinese, this.skillTxtEnglish, this.skillTxtKorean, this.skillTxtTw);
		}
	}

	public string Explain
	{
		get
		{
			return this.GetStrByType(this.ExplainChinese, this.ExplainEnglish, this.ExplainKorean, this.ExplainTw);
		}
	}

	public override void Init()
	{
		// A null or empty Streng_param leaves the list empty; "10;20;30" gives [10, 20, 30]. The
		// list is never cleared, so each Init call appends again.
		if (!string.IsNullOrEmpty(this.Streng_param))
		{
			string[] array = this.Streng_param.Split(new char[]
			{
				';'
			});
			for (int i = 0; i < array.Length; i++)
			{
				this.Streng_paramList.Add(GameUtil.IntParse(array[i]));
			}
		}
	}

	public string GetFlagResName(string suf)
	{
		// Concatenates the suffix, for example res "flag" with "_big" gives "flag_big".
		return this.res + suf;
	}

	public string descChinese;

	public string descEnglish;

	public string descKorean;

	public string descTw;

	public string desc2Chinese;

	public string desc2English;

	public string desc2Korean;

	public string desc2Tw;

	public string nameChinese;

	public string nameEnglish;

	public string nameKorean;

	public string nameTw;

	public string res;

	public string eff;

	public string icon;

	public string eff_coordinate;

	public string num_coordinate;

	public int quality;

	public int ui_type;

	public int Advanced;

	public int atk;

	public int def;

	public int hp;

	public string i_skill_id;

	public string ExplainChinese;

	public string ExplainEnglish;

	public string ExplainKorean;

	public string ExplainTw;

	public int Streng_level;

	public int Streng_type;

	public string Streng_param;

	/// <summary>
	/// The progress view requires exactly three entries and uses the third as the daily
	/// accumulation cap.
	/// </summary>
	public List<int> Streng_paramList = new List<int>();

	public int Streng_up;

	/// <summary>
	/// Holds either one rate or a ';' list indexed by upgrade count, in hundredths of a percent.
	/// </summary>
	public string Streng_probab;

	public string Streng_consume;

	public int Str_skill_level;

	public string skillTxtChinese;

	public string skillTxtEnglish;

	public string skillTxtKorean;

	public string skillTxtTw;

	public string Streng_icon;

	/// <summary>
	/// 0 marks the top level; otherwise it is the config id of the next level.
	/// </summary>
	public int next_level;
}
