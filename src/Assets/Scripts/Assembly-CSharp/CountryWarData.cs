/*
 * Holds country war settings parsed from config, plus rank lists built up from server replies.
 * Init turns ';'-separated config strings into arrays and copies fields from one world war config
 * entry. SendReqCheer sends the cheer request for the current battle scene. The Update methods
 * take rank responses and pass them to whichever war view is open. Point and report ranks are
 * merged by rank number into curPointRankList and curReportRankList, which the report rows read,
 * so those lists grow across responses.
 */
using System;
using System.Collections.Generic;

// Token: 0x02000796 RID: 1942
public class CountryWarData : BaseData
{
	// Token: 0x06003B82 RID: 15234 RVA: 0x001B155A File Offset: 0x001AF95A
	public static CountryWarData Ins
	{
		get
		{
			// Each access asks DataManager for the instance, and nothing is cached in this class.
			return DataManager.Ins.GetBaseData<CountryWarData>();
		}
	}

	// Token: 0x06003B83 RID: 15235 RVA: 0x001B1564 File Offset: 0x001AF964
	public override void Reset()
	{
		// Reset clears only this flag; the rank lists and parsed config arrays keep their
		// contents.
		this.enterNewCountryWar = false;
	}

	// Token: 0x06003B84 RID: 15236 RVA: 0x001B1570 File Offset: 0x001AF970
	public override void Init()
	{
		// Entries are separated by ';' and each entry is "hour|minutes". For example,
		// "12|60;20|30" gives start hours [12,20] and durations [60,30]. An entry without '|'
		// throws at array2[1], and a non-numeric part makes int.Parse throw.
		string[] array = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8001).Trim().Split(new char[]{';'});
		int num = array.Length;
		this.countryWarStartHours = new int[num];
		this.countryWarDurationMin = new int[num];
		for (int i = 0; i < array.Length; i++)
		{
			string[] array2 = array[i].Trim().Split(new char[]{'|'});
			this.countryWarStartHours[i] = int.Parse(array2[0]);
			this.countryWarDurationMin[i] = int.Parse(array2[1]);
		}
		// The ID and count strings are parallel per rank index. Each element is itself a
		// '|'-separated list that ComponentWarRankItem.ShowRewards splits and pairs by position.
		this.warRankRewardsID = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8004).Trim().Split(new char[]{';'});
		this.warRankRewardsNum = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8005).Trim().Split(new char[]{';'});
		// This uses GetCurConfigValue rather than the string getter, and the cast to int drops any
		// fraction.
		this.todayRankNeedPoint = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue(8007);
		// Each of these keys is a ';'-separated list of integers. An empty value splits into one
		// empty element, which int.Parse rejects.
		string[] array3 = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8010).Trim().Split(new char[]{';'});
		this.pointRankGearsToday = new int[array3.Length];
		for (int j = 0; j < array3.Length; j++)
		{
			this.pointRankGearsToday[j] = int.Parse(array3[j]);
		}
		array3 = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8011).Trim().Split(new char[]{';'});
		this.pointRankNumToday = new int[array3.Length];
		for (int k = 0; k < array3.Length; k++)
		{
			this.pointRankNumToday[k] = int.Parse(array3[k]);
		}
		array3 = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8013).Trim().Split(new char[]{';'});
		this.pointRankGearsTotal = new int[array3.Length];
		for (int l = 0; l < array3.Length; l++)
		{
			this.pointRankGearsTotal[l] = int.Parse(array3[l]);
		}
		array3 = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8014).Trim().Split(new char[]{';'});
		this.pointRankNumTotal = new int[array3.Length];
		for (int m = 0; m < array3.Length; m++)
		{
			this.pointRankNumTotal[m] = int.Parse(array3[m]);
		}
		array3 = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(8020).Trim().Split(new char[]{';'});
		this.countryWarCanUseItems = new int[array3.Length];
		for (int n = 0; n < array3.Length; n++)
		{
			this.countryWarCanUseItems[n] = int.Parse(array3[n]);
		}
		WorldWarConfigVo worldWarConfigVo = ConfigManager.Ins.Get<WorldWarConfigVo>(800001);
		// If entry 800001 is missing, every field below keeps its default of 0 or null.
		if (worldWarConfigVo != null)
		{
			this.countryWarBattleFieldId = worldWarConfigVo.battleFieldId;
			this.cheerAtkLimit = (int)worldWarConfigVo.fighting_atk_limit;
			this.cheerHamfLimit = (int)worldWarConfigVo.fighting_dgerdt_limit;
			this.coutryWarGuards = worldWarConfigVo.guards;
			// last_time is scaled by 60, so 5 becomes 300.
			this.decisiveTime = worldWarConfigVo.last_time * 60;
			this.decisiveHp = worldWarConfigVo.last_hp;
			this.countryWarOpenWorldLevel = worldWarConfigVo.openlevel;
			this.countryWarOpenPlayerLevel = worldWarConfigVo.requirelevel;
			this.countryWarSelfMaxNum = worldWarConfigVo.armylimit;
			this.countryWarTotalMaxNum = worldWarConfigVo.totalarmylimit;
		}
	}

	// Token: 0x06003B85 RID: 15237 RVA: 0x001B18B9 File Offset: 0x001AFCB9
	public void SendReqCheer()
	{
		CheerReqSendVo cheerReqSendVo = new CheerReqSendVo();
		// The reply is handled by CheerReceive, which passes it to the battle view's
		// OnCheerSuccess.
		cheerReqSendVo.sceneid = BattleMgr.Ins.curSceneId;
		NetManager.Ins.SendSocket(cheerReqSendVo);
	}

	// Token: 0x06003B86 RID: 15238 RVA: 0x001B18DC File Offset: 0x001AFCDC
	public void UpdateGameCountryRank(GetRankRespMessageVo msg)
	{
		if (msg == null)
		{
			return;
		}
		// The battle view gets the raw page and is not merged into any list.
		if (MediatorManager.Ins.GetBaseMediator<BattleMediator>().IsOpen)
		{
			MediatorManager.Ins.GetBaseMediator<BattleMediator>().countryWarBattleView.RefreshGameRank(msg.ranklist);
		}
		// Merging happens only while the war window is open, so pages that arrive while it is
		// closed are dropped. An entry with a matching rank is replaced in place; otherwise the
		// entry is appended. For example, a list with ranks 1-5 and a reply with ranks 4-8
		// replaces 4 and 5, appends 6-8, and reports a count of 8.
		if (MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().IsOpen)
		{
			for (int i = 0; i < msg.ranklist.Count; i++)
			{
				RankMessageVo rankMessageVo = msg.ranklist[i];
				RankMessageVo rankMessageVo2 = null;
				for (int j = 0; j < this.curPointRankList.Count; j++)
				{
					if (rankMessageVo.rank == this.curPointRankList[j].rank)
					{
						rankMessageVo2 = this.curPointRankList[j];
						this.curPointRankList[j] = rankMessageVo;
						break;
					}
				}
				if (rankMessageVo2 == null)
				{
					this.curPointRankList.Add(rankMessageVo);
				}
			}
			MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().OnGetPointRankBack(this.curPointRankList.Count);
		}
	}

	// Token: 0x06003B87 RID: 15239 RVA: 0x001B19B0 File Offset: 0x001AFDB0
	public void UpdateWarRank(GetRankRespMessageVo msg)
	{
		if (msg == null)
		{
			return;
		}
		// War ranks are not stored here; the page goes straight to the open war window.
		if (MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().IsOpen)
		{
			MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().UpdateWarRankViews(msg.ranklist);
		}
	}

	// Token: 0x06003B88 RID: 15240 RVA: 0x001B19E0 File Offset: 0x001AFDE0
	public void UpdateReportRank(GetRankRespMessageVo msg)
	{
		if (msg == null)
		{
			return;
		}
		// Same rank-keyed merge as for point ranks, into the list that
		// ComponentWarReportItem.UpdateItem searches.
		if (MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().IsOpen)
		{
			for (int i = 0; i < msg.ranklist.Count; i++)
			{
				RankMessageVo rankMessageVo = msg.ranklist[i];
				RankMessageVo rankMessageVo2 = null;
				for (int j = 0; j < this.curReportRankList.Count; j++)
				{
					if (rankMessageVo.rank == this.curReportRankList[j].rank)
					{
						rankMessageVo2 = this.curReportRankList[j];
						this.curReportRankList[j] = rankMessageVo;
						break;
					}
				}
				if (rankMessageVo2 == null)
				{
					this.curReportRankList.Add(rankMessageVo);
				}
			}
			MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().OnGetReportRankBack(this.curReportRankList.Count);
		}
	}

	// Token: 0x06003B89 RID: 15241 RVA: 0x001B1ADC File Offset: 0x001AFEDC
	public void UpdateMyRankInGame(GetRankMetaRespMessageVo data)
	{
		// Unlike the other Update methods there is no null check; data is passed to the battle
		// view only while that view is open.
		if (MediatorManager.Ins.GetBaseMediator<BattleMediator>().IsOpen)
		{
			MediatorManager.Ins.GetBaseMediator<BattleMediator>().countryWarBattleView.UpdateMyRank(data);
		}
	}

	// Token: 0x0400331B RID: 13083
	public int countryWarOpenWorldLevel;

	// Token: 0x0400331C RID: 13084
	public int countryWarOpenPlayerLevel;

	// Token: 0x0400331D RID: 13085
	public int countryWarSelfMaxNum;

	// Token: 0x0400331E RID: 13086
	public int countryWarTotalMaxNum;

	// Token: 0x0400331F RID: 13087
	public int[] countryWarStartHours;

	// Token: 0x04003320 RID: 13088
	public int[] countryWarDurationMin;

	// Token: 0x04003321 RID: 13089
	public int pointRankShowCount = 5;

	// Token: 0x04003322 RID: 13090
	public List<RankMessageVo> curPointRankList = new List<RankMessageVo>();

	// Token: 0x04003323 RID: 13091
	public int[] pointRankGearsToday;

	// Token: 0x04003324 RID: 13092
	public int[] pointRankNumToday;

	// Token: 0x04003325 RID: 13093
	public int[] pointRankGearsTotal;

	// Token: 0x04003326 RID: 13094
	public int[] pointRankNumTotal;

	// Token: 0x04003327 RID: 13095
	public int[] countryWarCanUseItems;

	// Token: 0x04003328 RID: 13096
	public int todayRankNeedPoint;

	// Token: 0x04003329 RID: 13097
	public string[] warRankRewardsID;

	// Token: 0x0400332A RID: 13098
	public string[] warRankRewardsNum;

	// Token: 0x0400332B RID: 13099
	public int reportShowCount = 5;

	// Token: 0x0400332C RID: 13100
	public List<RankMessageVo> curReportRankList = new List<RankMessageVo>();

	// Token: 0x0400332D RID: 13101
	public int countryWarBattleFieldId;

	// Token: 0x0400332E RID: 13102
	public int cheerAtkLimit;

	// Token: 0x0400332F RID: 13103
	public int cheerHamfLimit;

	// Token: 0x04003330 RID: 13104
	public int[] coutryWarGuards;

	// Token: 0x04003331 RID: 13105
	public int decisiveTime;

	// Token: 0x04003332 RID: 13106
	public int decisiveHp;

	// Token: 0x04003333 RID: 13107
	public bool enterNewCountryWar;
}
