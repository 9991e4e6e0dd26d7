/*
 * A config record for one month card. The name and description properties pick one of four
 * language variants through GetStrByType. Init splits the semicolon-separated reward_id,
 * reward_num and Unlock strings into int lists. ComponentMonthCardItem shows rewards only when
 * rewardIdList and rewardNumList have equal counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 更改生成ConfigVO.cs规则在RewardDataConfigVo中(#if CSHARPCONFIGTEMPLATE_V2	#elif CSHARPCONFIGTEMPLATE_V1)

//——[MonthCardConfigVo]——
public class MonthCardConfigVo : BaseConfigVo
{
	// 生成ConfigVO.cs中不含此下划线的变量
	public string nameChinese; //"Chinese\/月卡名称1"
	public string nameEnglish; //"English\/月卡名称1-英语"
	public string nameKorean; //"Korean\/月卡名称1-韩语"
	public string nameTw; // "TW\/月卡名称1-繁体"

	public int Recharge; //"充值id\/(枚举ID 1207-1232)rechargenumber.xls"
	public int day; //"天数\/GoldNum那-1208-1233设计表-新充值系统2019.09.13[新手礼包-成长礼包分表]_v1.2.xlsx"
	public string reward_id; //"奖励物品id\/月卡-随便给的奖励和道具Item"
	public string reward_num; //"奖励数量\/月卡道具Item数量"
	public string textChinese; //"Chinese\/月卡说明"
	public string textEnglish; //"English\/月卡说明-英语"
	public string textKorean; //"Korean\/月卡说明-韩语"
	public string textTw; //"TW\/月卡说明-繁体"
	public string Unlock; //"越南-月卡特权解锁\/5;1;0;160;15056"

	public int card_type; //"月卡类型\/月卡1-终身卡  月卡2-周期卡"
	public string icon; //"月卡图标\/sp_bg_3_3_1"
	public string day_icon; //"天数图标\/gs01_3_2_15

	/// <summary>
	/// Filled only by Init. These lists are null before it runs.
	/// </summary>
	public List<int> rewardIdList;
	public List<int> rewardNumList;
	public List<int> unlockList;

	// 生成ConfigVO.cs中不含此下划线的属性
	public string name {
		get {
			return GetStrByType(nameChinese, nameEnglish, nameKorean, nameTw);
		}
	}
	public string text {
		get {
			return GetStrByType(textChinese, textEnglish, textKorean, textTw);
		}
	}
	public override void Init() {
		// 生成的ConfigVo.cs中会有此处填充,新规则-(支持‘准’数字)  int.Parse(子串)  float.Parse(子串)

		string[] rewardIdStr = reward_id.Split (';');
		rewardIdList = new List<int>();
		for(int i = 0; i < rewardIdStr.Length; i++) {
			rewardIdList.Add(GameUtil.IntParse(rewardIdStr[i]));
		}

		string[] rewardNumStr = reward_num.Split (';');
		rewardNumList = new List<int>();
		for(int i = 0; i < rewardNumStr.Length; i++) {
			rewardNumList.Add(GameUtil.IntParse(rewardNumStr[i]));
		}

		// The sample value in the field comment, "5;1;0;160;15056", gives five entries.
		string[] unlockStr = Unlock.Split (';');
		unlockList = new List<int>();
		for(int i = 0; i < unlockStr.Length; i++) {
			unlockList.Add(GameUtil.IntParse(unlockStr[i]));
		}
	}
}
