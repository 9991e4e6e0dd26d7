/*
 * Describes a cross-server activity as received from the server, together with the per-tier detail
 * records it carries. InsActivityInfoMessageVo keeps its acts list and an id-keyed dicActs index
 * built by InitDicActs. It picks the current Act_insideMessageVo in one of two ways: directly for
 * SevenDayHappy, ArmyFlag and actType 41, or by mapping the player's level to a tier through a
 * config divisor. Act_insideMessageVo parses its ';'-separated string fields into lists, splits
 * details2 into requirement, param1 and param2, and looks up tiered prices. TaskMessageVo and
 * RewardConfigMessageVo are plain records for task progress and task rewards.
 */
using System.Collections.Generic;
using System;

/// <summary>
///  跨服运营活动返回信息 0102
/// </summary>
public class InsActivityInfoMessageVo : BaseMessageVo
{
	/// <summary>
	/// 活动Id
	/// </summary>
	[MessageMember(1)]
	public int id;
	/// <summary>
	///  活动类型1拉水军2赢海上生意
	///  10:首充奖励  11军书活动  12 商店上上签
	/// </summary>
	[MessageMember(2)]
	public int actType;
	/// <summary>
	/// 活动开始时间
	/// </summary>
	[MessageMember(3)]
	public DateTime startTime;
	/// <summary>
	/// 活动结束时间
	/// </summary>
	[MessageMember(4)]
	public DateTime stopTime;
	/// <summary>
	/// 活动详情
	/// </summary>
	[MessageMember(7)]
	public List<Act_insideMessageVo> acts = new List<Act_insideMessageVo>();
	/// <summary>
	/// 每个活动开启要求
	/// </summary>
	public int openLevel = 10000;
	/// <summary>
	/// 根据id查询赛季
	/// </summary>
	public Dictionary<int, Act_insideMessageVo> dicActs = new Dictionary<int, Act_insideMessageVo>();
	/// 根据七日活动特殊处理需求
	public string requirement = string.Empty;

	/// <summary>
	/// Second '|' part of each ';' entry of details2, rejoined with ';'. Set by
	/// UpdateInfoBySevenDay.
	/// </summary>
	public string param1 = string.Empty;

	/// <summary>
	/// Third '|' part of each ';' entry of details2, rejoined with ';'. Set by
	/// UpdateInfoBySevenDay.
	/// </summary>
	public string param2 = string.Empty;
	/// <summary>
	/// 根据参数1排序使用
	/// </summary>
	public string sortParam1 = string.Empty;

	/// <summary>
	/// 活动中文标题
	/// </summary>
	[MessageMember(8)]
	public string nameChinese;
	/// <summary>
	/// 活动英文标题
	/// </summary>
	[MessageMember(9)]
	public string nameEnglish;
	/// <summary>
	/// 活动韩文标题
	/// </summary>
	[MessageMember(10)]
	public string nameKorean;
	/// <summary>
	/// 活动台湾标题
	/// </summary>
	[MessageMember(11)]
	public string nameTW;


	/// <summary>
	/// Tier index last handled by GetCurActInsideMessageVo. It starts at 0. While the newly
	/// computed index equals this value, that method skips the search and returns null.
	/// </summary>
	private int curActInsideLevel;

	/// <summary>
	/// Starts as an empty Act_insideMessageVo. It is replaced by UpdateInfoBySevenDay or by
	/// GetCurActInsideMessageVo.
	/// </summary>
	public Act_insideMessageVo curActInsideMessageVo = new Act_insideMessageVo();


	public string name
	{
		get
		{
			// Returns whichever of the four localized titles the inherited GetStrByType selects.
			return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTW);
		}
	}

	/// <summary>
	/// Re-parses each act's details2 and indexes the acts by id. If an id is already in dicActs,
	/// the stored record is updated with UpdateData rather than replaced, so the dictionary keeps
	/// the same objects across calls. The config is pushed to SevenDayActivityData only for
	/// SevenDayHappy when message is non-null.
	/// </summary>
	public void InitDicActs(InsActivityInfoMessageVo message)
	{
		for (int i = 0; i < acts.Count; i++)
		{
			acts[i].UpdateInfoBySevenDay();
			if (!dicActs.ContainsKey(acts[i].id))
			{
				dicActs.Add(acts[i].id, acts[i]);
			}
			else
			{
				dicActs[acts[i].id].UpdateData(acts[i]);
			}
		}
		if (actType == (int)ActivityType.SevenDayHappy && message != null)
		{
			SevenDayActivityData.Ins.UpdateConfig(message);
		}
	}

	/// <summary>
	/// Makes messageVo the current record and splits its details2 into this object's requirement,
	/// param1 and param2. A null argument leaves everything unchanged. The parsing matches
	/// Act_insideMessageVo.UpdateInfoBySevenDay, which has a worked example.
	/// </summary>
	public void UpdateInfoBySevenDay(Act_insideMessageVo messageVo)
	{
		if (messageVo != null)
		{
			requirement = string.Empty;
			param1 = string.Empty;
			param2 = string.Empty;
			curActInsideMessageVo = messageVo;
			string[] onceList = messageVo.details2.Split(';');
			for (int i = 0; i < onceList.Length; i++)
			{
				string[] twoList = onceList[i].Split('|');
				for (int j = 0; j < twoList.Length; j++)
				{
					if (i == onceList.Length - 1)
					{
						//最后一个类型
						if (j == 0)
						{
							requirement += twoList[j];
						}
						else if (j == 1)
						{
							param1 += twoList[j];
						}
						else if (j == 2)
						{
							param2 += twoList[j];
						}
					}
					else
					{
						if (j == 0)
						{
							requirement = requirement + twoList[j] + ";";
						}
						else if (j == 1)
						{
							param1 = param1 + twoList[j] + ";";
						}
						else if (j == 2)
						{
							param2 = param2 + twoList[j] + ";";
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns param1 into ints and drops empty pieces. For example, "3;;5" gives [3, 5].
	/// </summary>
	public List<int> GetParam1List()
	{
		List<int> one = new List<int>();
		string[] descIdlist = param1.Split(';');
		foreach (string str in descIdlist)
		{
			if (str != string.Empty)
			{
				one.Add(GameUtil.IntParse(str));
			}
		}
		return one;
	}

	/// <summary>
	/// Returns the detail record for the player's current stage. For SevenDayHappy, ArmyFlag and
	/// actType 41, it rebuilds dicActs and returns curActInsideMessageVo as it is. For other types,
	/// it divides the role level by the TrialLevelRange config parameter, rounds up to a tier
	/// index, and searches acts for a record whose level list contains that index. It returns null
	/// when there is no role, no config, or when the index has not changed since the last call.
	/// </summary>
	public Act_insideMessageVo GetCurActInsideMessageVo(InsActivityInfoMessageVo message)
	{
		//转身活动
		if (actType == (int)ActivityType.SevenDayHappy || actType == (int)ActivityType.ArmyFlag || actType == 41)
		{
			InitDicActs(message);
			return curActInsideMessageVo;
		}
		else //试炼活动
		{
			RoleMessageVo role = RoleData.Ins.GetCurRole();

			if (role != null)
			{
				CurConfigConfigVo currConfigConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>((int)ActId.TrialLevelRange);
				if (currConfigConfigVo != null)
				{
					// Example: level 55 with parameter "10" gives 5.5, which rounds up to index 6.
					// Level 50 gives exactly 5. float.Parse throws if the parameter is not a
					// number.
					float doubleIndex = role.level / float.Parse(currConfigConfigVo.parameter);
					int index = (int)Math.Ceiling(doubleIndex);
					if (index != curActInsideLevel)
					{
						for (int i = 0; i < acts.Count; i++)
						{
							// Only the first act sets openLevel, using the first entry of its
							// level string. A first tier n gives (n - 1) * 10 + 1, so n = 1 gives
							// 1 and n = 5 gives 41. A value of 0 or less leaves openLevel at
							// 10000.
							if (i == 0 && GameUtil.IntParse(acts[i].level.Split(';')[0]) > 0)
							{
								openLevel = (GameUtil.IntParse(acts[i].level.Split(';')[0]) - 1) * 10 + 1;
							}
							List<int> lvlist = acts[i].GetLevelList();
							for (int j = 0; j < lvlist.Count; j++)
							{
								// The first act whose level list contains the index becomes
								// current. The matching per-type data is then refreshed for
								// ShopActivity, WarBookActivity, ThreeVisitGrassHouse and
								// PeachSworn.
								if (lvlist[j] == index)
								{
									curActInsideMessageVo = acts[i];
									curActInsideLevel = index;
									if (actType == (int)ActivityType.ShopActivity)
									{
										ShopActivityData.Ins.UpdateShopActivity((ActivityType)actType);
									}
									else if (actType == (int)ActivityType.WarBookActivity)
									{
										WarBookActivityData.Ins.UpdateShopActivity((ActivityType)actType);
									}
									else if (actType == (int)ActivityType.ThreeVisitGrassHouse)
									{
										ThreeVisitGrassHouseActivityData.Ins.UpdateThreeVisitActivity();
									}
									else if (actType == (int)ActivityType.PeachSworn)
									{
										PeachSwornActivityData.Ins.UpdatePeachSwornActivity();
									}
									else if (actType == (int)ActivityType.SevenCaptureMH)
									{
									
									}
									return curActInsideMessageVo;
								}
							}
						}
						//开启等级最大的情况
						curActInsideLevel = index;
						return curActInsideMessageVo;
					}
				}
			}
		}

		return null;
	}
}

/// <summary>
/// One tier's detail record within a cross-server activity. Most fields are server strings of
/// ';'-separated entries, some with '|' sub-fields, and the Get methods parse them when called.
/// </summary>
public class Act_insideMessageVo : BaseMessageVo
{
	/// <summary>
	/// 活动具体信息id	 
	/// </summary>
	[MessageMember(1)]
	public int id;
	/// <summary>
	/// 开启等级段类型来控制具体信息
	///1：试炼1期（10~49级）开启，2：试炼2期 (50~65级) 开启，3：试炼3期（66~80级） 开启，4：试炼4期（81~95级） 开启，5：试炼5期（96级以上） 开启，6：试炼6期 开启，7：试炼7期 开启，8：试炼8期 开启，9：试炼9期 开启
	/// </summary>

	/// <summary>
	/// 转身的扫荡id
	/// </summary>
	[MessageMember(4)]
	public int help;

	[MessageMember(5)]
	public int type;
	/// <summary>
	/// ';'-separated tier indexes this record covers. Read by GetLevelList and by
	/// GetCurActInsideMessageVo.
	/// </summary>
	[MessageMember(6)]
	public string level;
	/// <summary>
	/// 产出描述(1-3:描述文本id，4:描述文本id、以后等样式的id ',' 分开)
	/// </summary>
	[MessageMember(7)]
	public string details1;
	/// <summary>
	/// 任务描述(1-3:战斗id，4:武将id，5:武将名称、国家、名字需要跳转)
	/// </summary>
	[MessageMember(8)]
	public string details2;
	/// <summary>
	/// 概率(0~1000,||多元素组)
	/// </summary>
	[MessageMember(9)]
	public string probability;
	/// <summary>
	/// 单品抽取奖励内容(内容id)
	/// </summary>
	[MessageMember(10)]
	public string reward;
	/// <summary>
	/// 奖励数量(内容数量)
	/// </summary>
	[MessageMember(11)]
	public string number;
	/// <summary>
	/// 额外抽取概率 (||多元素组)
	/// </summary>
	[MessageMember(12)]
	public string extra_probability;
	/// <summary>
	/// 额外抽取id
	/// </summary>
	[MessageMember(13)]
	public string extra_id;
	/// <summary>
	/// 额外抽取数量
	/// </summary>
	[MessageMember(14)]
	public string extra_number;
	/// <summary>
	/// 活动价格(购买次数1，总价1;购买次数2，叠加价格1;购买次数3，叠加价格2;购买次数4，叠加价格3;)
	/// </summary>
	[MessageMember(15)]
	public string cost1;
	/// <summary>
	/// Same 'threshold|price' entry format as cost1. Read by GetCost2ByBuyNum.
	/// </summary>
	[MessageMember(16)]
	public string cost2;
	[MessageMember(17)]
	public string cost3;
	/// <summary>
	/// 报价提示(道具id|道具数量),
	/// </summary>
	[MessageMember(18)]
	public string costtips;
	/// <summary>
	/// 限购次数（货币購买次数|額外購買次數）
	/// </summary>
	[MessageMember(19)]
	public string limit;
	/// <summary>
	/// 限购描述
	/// </summary>
	[MessageMember(20)]
	public string limit_det;

	/// <summary>
	/// 活动中文标题
	/// </summary>
	[MessageMember(21)]
	public string nameChinese;
	/// <summary>
	/// 活动英文标题
	/// </summary>
	[MessageMember(22)]
	public string nameEnglish;
	/// <summary>
	/// 活动韩文标题
	/// </summary>
	[MessageMember(23)]
	public string nameKorean;
	/// <summary>
	/// 活动台湾标题
	/// </summary>
	[MessageMember(24)]
	public string nameTW;

	/// <summary>
	/// 活动中文描述
	/// </summary>
	[MessageMember(25)]
	public string textChinese;
	/// <summary>
	/// 活动英文描述
	/// </summary>
	[MessageMember(26)]
	public string textEnglish;
	/// <summary>
	/// 活动韩文描述
	/// </summary>
	[MessageMember(27)]
	public string textKorean;
	/// <summary>
	/// 活动台湾描述
	/// </summary>
	[MessageMember(28)]
	public string textTW;

	/// 根据七日活动特殊处理需求
	public string requirement = string.Empty;

	/// <summary>
	/// Second '|' part of each details2 entry, rejoined with ';' by UpdateInfoBySevenDay.
	/// </summary>
	public string param1 = string.Empty;

	public string param2 = string.Empty;

	/// <summary>
	/// 根据参数1排序使用
	/// </summary>
	public string sortParam1 = string.Empty;

	public string text
	{
		get
		{
			// Localized description chosen by GetStrByType. GetDesIDList also parses this text as
			// ';'-separated ids.
			return GetStrByType(textChinese, textEnglish, textKorean, textTW);
		}
	}

	public string name
	{
		get
		{
			return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTW);
		}
	}

	/// <summary>
	/// Splits level on ';' into ints and drops empty pieces. For example, "2;3;" gives [2, 3].
	/// </summary>
	public List<int> GetLevelList()
	{
		List<int> one = new List<int>();
		string[] descIdlist = level.Split(';');
		foreach (string str in descIdlist)
		{
			if (str != string.Empty)
			{
				one.Add(GameUtil.IntParse(str));
			}
		}
		return one;
	}

	/// <summary>
	/// Same parsing as GetLevelList, applied to reward.
	/// </summary>
	public List<int> GetRewardList()
	{
		List<int> one = new List<int>();
		string[] descIdlist = reward.Split(';');
		foreach (string str in descIdlist)
		{
			if (str != string.Empty)
			{
				one.Add(GameUtil.IntParse(str));
			}
		}
		return one;
	}

	/// <summary>
	/// Keeps the details2 entries as strings and drops empty ones. The '|' sub-fields stay inside
	/// each entry.
	/// </summary>
	public List<string> GetDetail2List()
	{
		List<string> one = new List<string>();
		string[] list = details2.Split(';');
		foreach (string str in list)
		{
			if (str != string.Empty)
			{
				one.Add(str);
			}
		}
		return one;
	}

	/// <summary>
	/// Same as GetDetail2List, applied to details1.
	/// </summary>
	public List<string> GetDetail1List()
	{
		List<string> one = new List<string>();
		string[] list = details1.Split(';');
		foreach (string str in list)
		{
			if (str != string.Empty)
			{
				one.Add(str);
			}
		}
		return one;
	}

	/// <summary>
	/// Same parsing as GetLevelList, applied to number.
	/// </summary>
	public List<int> GetNumberList()
	{
		List<int> one = new List<int>();
		string[] desIdlist = number.Split(';');
		foreach (string str in desIdlist)
		{
			if (str != string.Empty)
			{
				one.Add(GameUtil.IntParse(str));
			}
		}
		return one;
	}

	/// <summary>
	/// Looks up the price for a purchase count from cost1 entries of the form 'threshold|price',
	/// read in order. It picks the entry before the first threshold above count, or the last entry
	/// once count reaches the last threshold. Example with "1|10;3|20;5|40": count 2 stops at
	/// threshold 3 and gives 10, count 4 gives 20, count 7 gives 40, and count 0 stops at the first
	/// entry and gives 10. An empty cost1 leaves the lists empty, and the final lookup throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public int GetCost1ByBuyNum(int count)
	{
		List<string> all = new List<string>();
		List<int> cost1List = new List<int>();
		List<int> cost2List = new List<int>();
		string[] cost1all = cost1.Split(';');
		foreach (string str in cost1all)
		{
			if (str == string.Empty) continue;
			string[] childPara = str.Split('|');
			for (int i = 0; i < childPara.Length; i++)
			{
				if (i == 0)
				{
					cost1List.Add(GameUtil.IntParse(childPara[0]));
				}
				else
				{
					cost2List.Add(GameUtil.IntParse(childPara[1]));
				}
			}
			if (str != string.Empty)
			{
				all.Add(str);
			}
		}
		int index = 0;
		for (int i = 0; i < cost1List.Count; i++)
		{
			if (count < cost1List[i])
			{
				if (i == 0)
				{
					index = 0;
				}
				else
				{
					index = i - 1;
				}
				break;
			}
		}
		// This check runs after the loop, so a count at or beyond the last threshold maps to the
		// last price and overrides the default index 0.
		if (count >= cost1List[cost1List.Count - 1])
		{
			index = cost1List.Count - 1;
		}
		return cost2List[index];
	}

	/// <summary>
	/// Same lookup as GetCost1ByBuyNum, applied to cost2.
	/// </summary>
	public int GetCost2ByBuyNum(int count)
	{
		List<string> all = new List<string>();
		List<int> cost1List = new List<int>();
		List<int> cost2List = new List<int>();
		string[] cost2all = cost2.Split(';');
		foreach (string str in cost2all)
		{
			if (str == string.Empty) continue;
			string[] childPara = str.Split('|');
			for (int i = 0; i < childPara.Length; i++)
			{
				if (i == 0)
				{
					cost1List.Add(GameUtil.IntParse(childPara[0]));
				}
				else
				{
					cost2List.Add(GameUtil.IntParse(childPara[1]));
				}
			}
			if (str != string.Empty)
			{
				all.Add(str);
			}
		}
		int index = 0;
		for (int i = 0; i < cost1List.Count; i++)
		{
			if (count < cost1List[i])
			{
				if (i == 0)
				{
					index = 0;
				}
				else
				{
					index = i - 1;
				}
				break;
			}
		}
		if (count >= cost1List[cost1List.Count - 1])
		{
			index = cost1List.Count - 1;
		}
		return cost2List[index];
	}

	/// <summary>
	/// Reads the localized text as ';'-separated ids. A null or empty text gives an empty list.
	/// </summary>
	public List<int> GetDesIDList()
	{
		List<int> one = new List<int>();
		if (!string.IsNullOrEmpty(text))
		{
			string[] descIdlist = text.Split(';');
			foreach (string str in descIdlist)
			{
				if (str != string.Empty)
				{
					one.Add(GameUtil.IntParse(str));
				}
			}
		}
		return one;
	}

	public List<int> GetExtraProList()
	{
		List<int> one = new List<int>();
		string[] descIdlist = extra_probability.Split(';');
		foreach (string str in descIdlist)
		{
			if (str != string.Empty)
			{
				one.Add(GameUtil.IntParse(str));
			}
		}
		return one;
	}

	/// <summary>
	/// Splits details2 into ';' entries and each entry into '|' parts. It then collects part 0 into
	/// requirement, part 1 into param1 and part 2 into param2, each joined with ';', and ignores
	/// any further parts. For example, "a|1|x;b|2|y" gives requirement "a;b", param1 "1;2" and
	/// param2 "x;y". A trailing ';' produces an empty last entry, so each field then ends with ';'.
	/// </summary>
	public void UpdateInfoBySevenDay()
	{
		// The fields are cleared first so that repeated calls do not append to the previous
		// result.
		requirement = string.Empty;
		param1 = string.Empty;
		param2 = string.Empty;
		string[] onceList = details2.Split(';');
		for (int i = 0; i < onceList.Length; i++)
		{
			string[] twoList = onceList[i].Split('|');
			for (int j = 0; j < twoList.Length; j++)
			{
				if (i == onceList.Length - 1)
				{
					//最后一个类型
					if (j == 0)
					{
						requirement += twoList[j];
					}
					else if (j == 1)
					{
						param1 += twoList[j];
					}
					else if (j == 2)
					{
						param2 += twoList[j];
					}
				}
				else
				{
					if (j == 0)
					{
						requirement = requirement + twoList[j] + ";";
					}
					else if (j == 1)
					{
						param1 = param1 + twoList[j] + ";";
					}
					else if (j == 2)
					{
						param2 = param2 + twoList[j] + ";";
					}
				}
			}
		}
	}
	/// <summary>
	/// Parses param1 into ints and drops empty pieces. It gives meaningful values only after
	/// UpdateInfoBySevenDay has run.
	/// </summary>
	public List<int> GetParam1List()
	{
		List<int> one = new List<int>();
		string[] descIdlist = param1.Split(';');
		foreach (string str in descIdlist)
		{
			if (str != string.Empty)
			{
				one.Add(GameUtil.IntParse(str));
			}
		}
		return one;
	}

}

/// <summary>
/// Progress record for one task of an activity, as carried in task fetches, pushes and award
/// replies.
/// </summary>
public class TaskMessageVo : BaseMessageVo
{
	/// <summary>
	/// 任务ID
	/// </summary>
	[MessageMember(1)]
	public int taskId;
	/// <summary>
	/// 任务进度
	/// </summary>
	[MessageMember(2)]
	public float progress;
	/// <summary>
	/// 任务领取进度
	/// </summary>
	[MessageMember(3)]
	public float receiveProgress;
	/// <summary>
	/// 任务执行时间
	/// </summary>
	[MessageMember(4)]
	public DateTime execTime;
	/// <summary>
	/// 任务领取时间(第一次领取的时间)
	/// </summary>
	[MessageMember(5)]
	public DateTime receiveTime;
	/// <summary>
	/// 已完成成就
	/// </summary>
	[MessageMember(6)]
	public int achieve;
	/// <summary>
	/// 任务额外数据
	/// </summary>
	[MessageMember(7)]
	public string otherData;

	/// <summary>
	/// Resets the record to the given task id with both progress values at 0.
	/// </summary>
	public void Init(int taskId)
	{
		this.taskId = taskId;
		this.progress = 0;
		this.receiveProgress = 0;
	}

	/// <summary>
	/// Sets both progress values to -1 for the given task id, unlike the 0 that Init uses.
	/// </summary>
	public void DestroyData(int taskId)
	{
		this.taskId = taskId;
		this.progress = -1;
		this.receiveProgress = -1;
	}
}

public class RewardConfigMessageVo : BaseMessageVo
{
	/// <summary>
	/// 任务ID
	/// </summary>
	[MessageMember(1)]
	public int taskId;

	[MessageMember(2)]
	public string requirement;

	[MessageMember(3)]
	public int[] ids;

	[MessageMember(4)]
	public int[] nums;

	[MessageMember(5)]
	public int discounts;
}
