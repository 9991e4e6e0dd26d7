using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;
using static Play;

// The role, the player's info, the main screen, buildings, building events, technology, gems,
// strategics; each through the screens a player uses, against the stand-in server.
[Collection("Game")]
public class RoleCityAndStrategicsTests
{
    // a widget on one building of the city (go_building_N is the N-th row of the building table)
    static CGameObject OnBuilding(int buildingId, string name)
    {
        int index = ConfigManager.Ins.GetList<BuildingConfigVo>().FindIndex(vo => vo.id == buildingId);
        CGameObject slot = Find("go_building_" + (index + 1));
        Assert.True(slot != null, "no building " + buildingId + " in the city");
        foreach (BaseComponentView view in slot.Items)
        {
            CGameObject com = view.panel.Coms.FirstOrDefault(c => c.Go.name == name && c.Go.activeInHierarchy);
            if (com != null)
            {
                return com;
            }
        }
        return null;
    }

    // the server pushes the role up one level at a time from 1 to 6: each time the main screen shows the level and
    // the next level's exp, and the level-up window the old and new bonuses and the level's reward (gold, and silver at 5)
    [Fact]
    public void RoleLevelUpPushesShowTheNewLevelAndTheLevelUpWindowEachTime()
    {
        string pushes = string.Join(", ", Enumerable.Range(2, 5).Select(level =>
            "\"level" + level + "\": [ { \"protocol\": 308001, \"fields\": { \"role\": " + Role(level, exp: 10) + " } } ]"));
        using (StandInServer server = SignIn("{ \"pushes\": { " + pushes + " } }"))
        {
            Assert.Equal("1", Text("lbl_player_level"));
            for (int level = 2; level <= 6; level++)
            {
                server.Push("level" + level);
                Assert.True(RunUntil(() => Open<RoleUpgradeMediator>() != null), "the level-up window did not open at " + level);
                Assert.Equal((level - 1).ToString(), Text("lbl_pro_level"));
                Assert.Equal(level.ToString(), Text("lbl_cur_level"));
                Assert.Equal((10 * (level - 1)).ToString(), Text("lbl_pro_attack"));
                Assert.Equal((10 * level).ToString(), Text("lbl_cur_attack"));
                Assert.Equal(level == 5 ? new[] { "400", "5000" } : new[] { (100 * (level - 1)).ToString() }, ItemTexts("spl_items", "lbl_item_num"));
                Assert.Equal(level.ToString(), Text("lbl_player_level"));
                Assert.Equal("10/" + 50 * level * (level + 1), Text("lbl_player_exp"));
                Assert.True(UICamera.Click(Open<RoleUpgradeMediator>().maskView.btn_mask.Go));
                Assert.True(RunUntil(() => Open<RoleUpgradeMediator>() == null), "the level-up window stayed");
            }
        }
    }

    // the portrait opens the player's info: level, exp, the level's bonuses, resources
    [Fact]
    public void PortraitOpensPlayerInfoWithLevelAndResources()
    {
        using (StandInServer server = SignIn())
        {
            Click("btn_player_portrait");
            Assert.True(RunUntil(() => Open<PlayerInfoMediator>() != null), "the player's info did not open");
            Assert.Equal("1", Text("lbl_role_level"));
            Assert.Equal("0/100", Text("lbl_exp_value"));
            Assert.Equal("10", Text("lbl_add_num"));
            Assert.Equal("5", Text("lbl_define"));
            Assert.Equal("5000/10000", Text("lbl_coin_num"));
            Assert.Equal("黄巾之乱", Text("lbl_arena_levelName"));
        }
    }

    // the power tab lists each way to raise it, at a level-30 role's step: its level against the next ten, the team's
    // count (关羽 and 张飞 of quality 4 and 5, 关羽 loyal to 60), the tier-2 tactics' levels counted once for the role
    [Fact]
    public void PowerTabListsEachKindAtTheRolesStep()
    {
        string team = ", \"generals\": [ " + GeneralsAndEquipmentTests.GuanYu(more: ", \"loyal\": 60") + ", " + GeneralsAndEquipmentTests.GuanYu(2110200, type: 21102)
            + " ], \"team\": { \"generalTypes\": [21101, 21102, 0, 0, 0, 0, 0, 0, 0] },"
            + " \"stras\": [ { \"type\": 121, \"strategicsId\": 12101, \"progress\": 0 } ]";
        using (StandInServer server = SignIn("{ \"replies\": { " + Enter(Role(30), team) + " } }"))
        {
            Click("btn_player_portrait");
            Assert.True(RunUntil(() => Open<PlayerInfoMediator>() != null), "the player's info did not open");
            Click("btn_battleAdd");
            Assert.Equal(new[] { "主公升级", "武将招募", "武将上阵", "宝石镶嵌", "装备打造", "装备强化", "武将忠诚", "战法提升" },
                ItemTexts("spl_battleInfo_items", "lbl_player_name"));
            Assert.Equal(new[] { "30/40", "2/3", "0/3", "0/3", "0/3", "0/3", "1/3", "1/4" }, ItemTexts("spl_battleInfo_items", "lbl_pb_num"));
        }
    }

    // on the main screen a role push shows on the resource bar and the HUD; reaching a system's level shows its
    // opening notice, which a click on the mask dismisses
    [Fact]
    public void RolePushUpdatesResourceBarAndReachedSystemShowsOpenNotice()
    {
        string extra = "{ \"pushes\": { \"level3\": [ { \"protocol\": 308001, \"fields\": { \"role\": " + Role(3, exp: 50, coin: 8000) + " } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Assert.True(RunUntil(() => Text("lbl_coin_num") == "5000"), "no resource bar");
            server.Push("level3");
            Assert.True(RunUntil(() => Open<SystemOpenMediator>() != null), "no system-open notice");
            Assert.Contains("宝石", ShownTexts());
            Assert.Contains("镶嵌宝石提升武将属性", ShownTexts());
            Assert.Equal("8000", Text("lbl_coin_num"));
            Assert.Equal("3", Text("lbl_player_level"));
            Assert.Equal("50/600", Text("lbl_player_exp"));

            Assert.True(UICamera.Click(Open<SystemOpenMediator>().maskView.btn_mask.Go), "the mask can't be clicked");
            Assert.True(RunUntil(() => Open<SystemOpenMediator>() == null), "the notice stayed");
        }
    }

    // the menu opens the city; a free lot is built (the server takes the silver), then finished at once for gold
    [Fact]
    public void BuildMarketThenSpeedItUpWithGold()
    {
        string extra = @"{ ""replies"": {
            ""303003"": [ { ""protocol"": 303004, ""fields"": { ""resource"": { ""role"": " + Role(1, coin: 4500) + @" },
                ""building"": { ""buildingid"": 1, ""level"": 0, ""constructState"": 1, ""finishConstructRemainTime"": 60 } } } ],
            ""303007"": [ { ""protocol"": 303008, ""fields"": { ""resource"": { ""role"": " + Role(1, 96, coin: 4500) + @" },
                ""building"": { ""buildingid"": 1, ""level"": 1, ""constructState"": 0, ""startProduceTime"": ""now"" } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_building");
            Assert.True(RunUntil(() => Open<BuildingMediator>() != null), "the city did not open");
            Assert.Equal("市场", Text("lbl_name"));
            Assert.Equal("", Text("lbl_lvl"));    // not built: no level, no timer
            Assert.True(RunUntil(() => Find("pb_time") == null), "a timer on a free lot");

            Click("btn_building");
            Assert.Equal(1, ((BuildingConstructionSendVo)server.WaitFor(303003).Vo).buildingId);
            Assert.True(RunUntil(() => Find("btn_accelerate") != null && Find("pb_time") != null), "not building");
            Assert.StartsWith("00:01:0", Text("lbl_time"));
            Assert.Equal("4500", Text("lbl_coin_num"));

            // no hammer: 60 s left cost 4 gold, asked first
            Click("btn_accelerate");
            Assert.True(RunUntil(() => Open<PopUpMediator>() != null), "no confirmation");
            Assert.Contains(ShownTexts(), t => t.Contains("是否花费") && t.Contains("4元宝"));
            Click("btn_sure");
            BuildingConstructSpeedUpSendVo speedUp = (BuildingConstructSpeedUpSendVo)server.WaitFor(303007).Vo;
            Assert.Equal(1, speedUp.buildingId);
            Assert.Equal(1, speedUp.speedUpType);
            Assert.True(RunUntil(() => Text("lbl_lvl") == "01"), "not built");
            Assert.Null(Find("btn_accelerate"));
            Assert.Equal("96", Text("lbl_gold_num"));
        }
    }

    // without the market's 500 silver the lot is not built: the player is asked to levy silver instead
    [Fact]
    public void MarketIsNotBuiltWithoutItsSilver()
    {
        string extra = @"{ ""replies"": { " + Enter(Role(1, coin: 300)) + " } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_building");
            Assert.True(RunUntil(() => Open<BuildingMediator>() != null), "the city did not open");
            Click("btn_building");
            Assert.True(RunUntil(() => Open<PopUpMediator>() != null), "no lack of silver");
            Assert.Contains(ShownTexts(), t => t.Contains("需要500银两，银两不足"));
            Assert.Null(server.WaitFor(303003, 300));
        }
    }

    // a market at level 2 unlocks its first slot (the extend button sends 303016); with the silver over the store's
    // capacity its harvest is refused with a tip, while the farm's goes to the server
    [Fact]
    public void BuildingSlotIsUnlockedAndAHarvestOverCapacityIsRefused()
    {
        string market = @"""buildingid"": 1, ""level"": 2, ""constructState"": 0, ""startProduceTime"": ""now-3600"", ""productSpeed"": 10, ""productUpperLimit"": 2000";
        string farm = @"""buildingid"": 5, ""level"": 1, ""constructState"": 0, ""startProduceTime"": ""now-3600"", ""productSpeed"": 10, ""productUpperLimit"": 1000";
        string extra = @"{ ""replies"": { " + Enter(Role(5, coin: 12000), @", ""builds"": [ { " + market + " }, { " + farm + @" } ]") + @",
            ""303016"": [ { ""protocol"": 303017, ""fields"": { ""build"": { " + market + @", ""extLevel"": 1 } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_building");
            Assert.True(RunUntil(() => Open<BuildingMediator>() != null && OnBuilding(1, "btn_product") != null), "no harvest on the market");
            Assert.True(UICamera.Click(OnBuilding(1, "btn_product").Go));
            Assert.True(RunUntil(() => ShownTexts().Contains("银两仓库已满，请提升银两仓库容量")), "no tip");
            Assert.True(UICamera.Click(OnBuilding(5, "btn_product").Go));
            Assert.Equal(5, ((HarvestProductsSendVo)server.WaitFor(303011).Vo).buildId);
            Assert.Equal(1, server.Received.Count(r => r.Protocol == 303011));

            Assert.Equal("icon_zc_0008_01", OnBuilding(1, "btn_fast_function").Go.GetComponent<UISprite>().spriteName);    // extend
            Assert.True(UICamera.Click(OnBuilding(1, "btn_fast_function").Go));
            Assert.Equal(1, ((ExtBuildSendVo)server.WaitFor(303016).Vo).buildingId);
            Assert.True(RunUntil(() => BuildingData.Ins.GetBuilding(1).extLevel == 1), "the slot was not unlocked");
            Assert.Equal("icon_zc_0007_01", OnBuilding(1, "btn_fast_function").Go.GetComponent<UISprite>().spriteName);    // level up
        }
    }

    // a built market with a caravan event: the event button on it finishes the event, the reward comes in
    [Fact]
    public void BuildingEventIsFinishedFromTheCityForItsReward()
    {
        string market = @"""buildingid"": 1, ""level"": 1, ""constructState"": 0, ""startProduceTime"": ""now"", ""eventId"": 101";
        string extra = @"{ ""pushes"": { ""event"": [ { ""protocol"": 308032, ""fields"": { ""builds"": [
                { " + market + @", ""triggerEventTime"": ""now"" } ] } } ] },
            ""replies"": { ""303013"": [ { ""protocol"": 303014, ""fields"": {
                ""building"": { " + market + @", ""triggerEventTime"": ""now"", ""isEventDispose"": true, ""eventDisposeTime"": ""now"" },
                ""buildEventInfo"": { ""disposeEventCount"": 1, ""refreshEventCount"": 0, ""startRefreshEventTime"": ""now"",
                                      ""nextRefreshEventTime"": ""now+1800"", ""manualRefreshEventCount"": 0 },
                ""awards"": [ { ""itemId"": 1000002, ""itemNum"": 300 } ],
                ""resource"": { ""role"": " + Role(1, coin: 5300) + @" } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            server.Push("event");
            Click("btn_building");
            Assert.True(RunUntil(() => Open<BuildingMediator>() != null && Find("btn_process_event") != null), "no event on the market");

            Click("btn_process_event");
            Assert.Equal(1, ((CancelBuildEventSendVo)server.WaitFor(303013).Vo).buildId);
            Assert.True(RunUntil(() => ShownTexts().Contains("商队留下了银两")), "no event tip");
            Assert.True(RunUntil(() => Find("btn_process_event") == null), "the event stayed");
            Assert.Equal("5300", Text("lbl_coin_num"));
        }
    }

    // from level 15 the menu holds the city events: the screen shows its title and the market's event; refreshing
    // (the farm has no event yet) asks to spend the gold the refresh costs, then asks the server
    [Fact]
    public void CityEventScreenShowsItsTitleAndRefreshesForGold()
    {
        string extra = @"{ ""replies"": { " + Enter(Role(15), @", ""builds"": [ { ""buildingid"": 1, ""level"": 1, ""constructState"": 0,
            ""startProduceTime"": ""now"", ""eventId"": 102, ""triggerEventTime"": ""now"" }, { ""buildingid"": 5, ""level"": 1 } ]") + " } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_city_event");
            Assert.True(RunUntil(() => Open<MainCityBuildEventMediator>() != null), "the city events did not open");
            Assert.Equal("建筑事件", Text("lbl_title_name"));
            Assert.Equal("市场走水需尽快扑救", Text("lbl_event_desc"));
            Click("btn_refresh_now");
            Assert.True(RunUntil(() => ShownTexts().Any(t => t.Contains("是否花费10元宝立即刷新建筑事件"))), "no confirmation");
            Click("btn_sure");
            Assert.IsType<RefreshBuildEventReq>(server.WaitFor(303018).Vo);
        }
    }

    // the war office's info leads to its technologies; one is researched with the role's technology points, and a reset asks first
    [Fact]
    public void WarOfficeTechnologyIsResearched()
    {
        string extra = @"{ ""pushes"": { ""office"": [ { ""protocol"": 308032, ""fields"": { ""builds"": [
                { ""buildingid"": 19, ""level"": 1, ""constructState"": 0, ""startProduceTime"": ""now"" } ] } },
                { ""protocol"": 308001, ""fields"": { ""role"": " + Role(1, more: @", ""technologyPoint"": 5") + @" } } ] },
            ""replies"": { ""319003"": [ { ""protocol"": 319004, ""fields"": { ""techIds"": [ 2001 ],
                ""resource"": { ""role"": " + Role(1, more: @", ""technologyPoint"": 4") + @" } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            server.Push("office");
            Click("btn_building");
            Assert.True(RunUntil(() => Open<BuildingMediator>() != null && OnBuilding(19, "lbl_lvl") != null), "no city");
            Assert.True(RunUntil(() => ((CLabel)OnBuilding(19, "lbl_lvl")).Text == "01" && RoleData.Ins.GetCurRole().technologyPoint == 5), "the war office is not built");
            Assert.True(UICamera.Click(OnBuilding(19, "btn_building").Go));
            Assert.True(RunUntil(() => Open<BuildingInfoMediator>() != null), "no building info");
            Click("btn_extend");
            Assert.True(RunUntil(() => Open<BuildingTechnologyMediator>() != null), "no technologies");
            Assert.Equal("5", Text("lbl_technology_point"));
            Assert.Equal("演武精进", Text("lbl_technology_name"));
            Assert.Equal(9, Find("spl_technology").Items.Count);

            Click("btn_technology");
            Assert.True(RunUntil(() => Open<BuildingTechnologyInfoMediator>() != null), "no technology info");
            Assert.Equal("0/3", Text("lbl_technology_level"));
            Assert.Equal("竞技场武将经验+5%", Text("lbl_technology_effect_next"));
            Click("btn_technology_lvlup");
            Assert.Equal(20, ((UpgradeTechnologySendVo)server.WaitFor(319003).Vo).techType);
            Assert.True(RunUntil(() => Text("lbl_technology_level") == "1/3"), "not researched");
            Assert.Equal("竞技场武将经验+10%", Text("lbl_technology_effect_next"));
            Assert.Equal("4", Text("lbl_technology_point"));

            // resetting asks first
            Click("btn_close");
            Click("btn_technology_reset");
            Assert.True(RunUntil(() => ShownTexts().Any(t => t.Contains("重置科技将返还全部科技点"))), "no confirmation");
            Click("btn_sure");
            Assert.IsType<ResetTechnologySendVo>(server.WaitFor(319005).Vo);
        }
    }

    // at the gem level the general menu holds the gems; three rubies are upgraded into a level 2 one
    [Fact]
    public void GemsAreUpgradedFromTheGeneralMenu()
    {
        string extra = @"{ ""replies"": { " + Enter(Role(15), @", ""gems"": [ { ""gemid"": 101, ""gemcount"": 7, ""probability"": 100 } ]") + @",
            ""304003"": [ { ""protocol"": 304004, ""fields"": { ""gem"": { ""gemid"": 101, ""gemcount"": 4, ""probability"": 100 },
                ""nextlevelGem"": { ""gemid"": 102, ""gemcount"": 1, ""probability"": 100 }, ""failcount"": 0, ""operation"": 0 } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_m_general");
            Click("btn_gem");
            Assert.True(RunUntil(() => Open<GemMediator>() != null), "the gems did not open");
            Assert.Equal(new[] { "7", "0" }, ItemTexts("spl_gems", "lbl_gem_num"));
            Assert.Equal(new[] { "红宝石", "红宝石" }, ItemTexts("go_before", "lbl_gem_name").Concat(ItemTexts("go_after", "lbl_gem_name")));

            Click("btn_lvlup");
            UpgradeGemSendVo upgrade = (UpgradeGemSendVo)server.WaitFor(304003).Vo;
            Assert.Equal(101, upgrade.gemId);
            Assert.Equal(0, upgrade.operation);
            Assert.True(RunUntil(() => ItemTexts("spl_gems", "lbl_gem_num").SequenceEqual(new[] { "4", "1" })), "the counts did not change");
        }
    }

    // at the strategics level the general menu holds the tactics; a war book raises the common attack tactic; the
    // common 运筹帷幄, 要地设伏 and 全军助威 each show a bonus of their own, not another tactic's (StrategicsData's names
    // for the kinds), and the cavalry's first shows its next level
    [Fact]
    public void TacticIsRaisedWithAWarBook()
    {
        string extra = @"{ ""replies"": { " + Enter(Role(20), @", ""items"": [ { ""itemid"": 1030101, ""itemNum"": 3 } ]") + @",
            ""305003"": [ { ""protocol"": 305004, ""fields"": { ""strategics"": { ""type"": 511, ""strategicsId"": 51101, ""progress"": 0 },
                ""resource"": { ""items"": [ { ""itemid"": 1030101, ""itemNum"": 2 } ] }, ""eventId"": 0, ""strategicsProps"": [] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_m_general");
            Click("btn_strategics");
            Assert.True(RunUntil(() => Open<StrategicsMediator>() != null), "the tactics did not open");
            Assert.Equal("攻击强化", Text("lbl_strategic_info_name"));
            Assert.Equal("0/10", Text("lbl_strategics_exp"));
            Assert.Contains("3/1", Text("lbl_lvlup_cost"));

            Click("btn_lvlup");
            Assert.Equal(511, ((StrategicsUpgradeSendVo)server.WaitFor(305003).Vo).strategicsType);
            Assert.True(RunUntil(() => Text("lbl_strategics_exp") == "0/20"), "the tactic did not rise");
            Assert.Equal("等级1", Text("lbl_strategic_info_desc"));
            Assert.Contains("+20", Text("lbl_current_attribute"));
            Assert.Contains("2/1", Text("lbl_lvlup_cost"));

            foreach ((string tactic, string name, string bonus) in new[] { ("531", "运筹帷幄", "城防+5"), ("541", "要地设伏", "防守+20"), ("542", "全军助威", "攻击+20") })
            {
                Assert.True(UICamera.Click(Item("go_strategics_" + tactic, 0, "cb_strategics").Go));
                Assert.True(RunUntil(() => Text("lbl_strategic_info_name") == name), name + " is not shown");
                Assert.Equal("[bebeb7]" + bonus.Replace("+", "[2af00f]+"), Text("lbl_next_attribute"));
            }

            Click("cb_cavalry");    // a second tactic shows its next level's bonus
            Assert.True(RunUntil(() => Text("lbl_strategic_info_name") == "骑兵下马威"), "the cavalry tactic is not shown");
            Assert.Contains("骑兵下马威：", Text("lbl_next_attribute"));
            Assert.Contains("+5%", Text("lbl_next_attribute"));
        }
    }
}
