/*
 * Drives the client through scripted server exchanges to check the world map's attack votes and
 * tasks, taken-town rewards, town events and the gather, the fief farm, caravan trade and two
 * activities. Each test builds a JSON script whose "replies" map a request protocol to the
 * messages sent back, and whose "pushes" hold named messages that the test releases with
 * server.Push. The test signs in with that script, clicks widgets by name, reads the request the
 * client sent through server.WaitFor, and then polls with RunUntil until the screen shows the
 * reply. The Town helper and the shared JSON fragments are reused across tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Play;

// Attack-city voting and tasks, attack-city rewards, interior affairs, fief, trade, activities.
[Collection("Game")]
public class AttackAffairsFiefAndTradeTests
{
    /// <summary>
    /// Two towns, 101010 with camp 1 and 201010 with camp 2, both with status 1. Tests append more
    /// player fields after this fragment with a leading comma.
    /// </summary>
    const string TOWNS = "\"citys\": [ { \"cityid\": 101010, \"status\": 1, \"camp\": 1, \"towntap\": 1 }, { \"cityid\": 201010, \"status\": 1, \"camp\": 2, \"towntap\": 1 } ]";

    // the town on the world map, as the world map shows it (each town's widgets have the same names)
    static TownComponent Town(int cityId)
    {
        // Declared before the expression because TryGetValue assigns it only through the out
        // argument.
        TownComponent town;
        WorldMapMediator map = Open<WorldMapMediator>();
        // Returns null while the world map is not open and for an id it has no view for, so every
        // RunUntil condition checks Town(id) != null before touching its widgets.
        return map != null && map.dicTownId_View.TryGetValue(cityId, out town) ? town : null;
    }

    [Fact]
    public void AttackVoteOnEnemyTownIsSentAndTheCountShows()
    {
        // The player data holds a vote entry for 201010 at 0 votes. Sending 307011 gets two
        // messages back: an empty 307012, then 307008 with the count and voteCount raised to 1,
        // which is what makes the label read "1".
        string script = "{ \"replies\": { " + PlayerData(TOWNS + ", \"acvis\": [ { \"city\": 201010, \"count\": 0, \"voteCount\": 0 } ]") + @",
            ""307011"": [ { ""protocol"": 307012, ""fields"": {} },
                         { ""protocol"": 307008, ""fields"": { ""acvis"": [ { ""city"": 201010, ""count"": 1, ""voteCount"": 1 } ] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            // the world map: the enemy town with its vote count and the vote button
            Assert.True(RunUntil(() => Town(201010) != null && Town(201010).go_vote_icon.Go.activeSelf), "no vote button on the enemy town");
            Assert.Equal("成都", Town(201010).lbl_city_name.Text);
            Assert.Equal("0", Town(201010).lbl_vote_num.Text);
            // UICamera.Click returns whether the click was taken, so asserting it catches a button
            // that is shown but can't be pressed.
            Assert.True(UICamera.Click(Town(201010).btn_vote_icon.Go));
            // WaitFor returns the sent request, and its Vo is cast to the send type that protocol
            // uses, so a wrong town id in the vote fails here.
            Assert.Equal(201010, ((AtkCityTaskVoteSendVo)server.WaitFor(307011).Vo).cityId);
            // the votes come back: the count shows, and having voted, the button goes
            Assert.True(RunUntil(() => Town(201010).lbl_vote_num.Text == "1"), "the vote count did not show");
            // Checked after the count shows "1", because the count and the button's state come
            // from the same 307008 message.
            Assert.False(Town(201010).go_vote_icon.Go.activeSelf);
        }
    }

    [Fact]
    public void TaskListShowsTownsUnderAttackThenTheDefenceList()
    {
        // Two towns of other camps are under attack by camp 1, with 12 and 7 attackers, and camp
        // 1's own 101011 is attacked by camp 2 with 8 defenders. The attack tab should list the
        // first two, and the defence tab should list only the third.
        string script = "{ \"replies\": { " + PlayerData(@"""citys"": [
            { ""cityid"": 201011, ""status"": 3, ""camp"": 2, ""atkCamp"": 1, ""towntap"": 3, ""atkPlayers"": 12 },
            { ""cityid"": 301011, ""status"": 3, ""camp"": 3, ""atkCamp"": 1, ""towntap"": 3, ""atkPlayers"": 7 },
            { ""cityid"": 101011, ""status"": 3, ""camp"": 1, ""atkCamp"": 2, ""towntap"": 3, ""defPlayers"": 8 } ]") + " } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_task");
            Assert.True(RunUntil(() => Open<AtkTaskMediator>() != null), "the task list did not open");
            Assert.Equal("攻城任务", Text("lbl_atk_title"));
            // our camp attacks 柴桑 and 汉中, the fewer attackers first
            Assert.Equal(new[] { "柴桑", "汉中" }, Find("spl_item").Items.Select(item => ((ComponentTaskText)item).lbl_name.Text));
            // The count shown is 7, the smaller of the two attacker counts, which matches the
            // fewer-first order asserted just above.
            Assert.Equal("进攻人数：7", Text("lbl_number"));
            // the defence tab: 宛城 is attacked
            Click("btn_def");
            Assert.Equal("宛城", Text("lbl_name"));
            // Read from the same lbl_number name as the attack count, after the tab switch has
            // replaced the rows.
            Assert.Equal("防守人数：8", Text("lbl_number"));
            // a task takes the player to its town on the map
            Click("btn_item");
            // The list closes when a task is clicked, and the world map is then expected to be
            // open.
            Assert.True(RunUntil(() => Open<AtkTaskMediator>() == null), "the task list did not close");
            Assert.NotNull(Open<WorldMapMediator>());
        }
    }

    [Fact]
    public void TakenTownRewardShowsRankAndIsClaimed()
    {
        // The award 5001 for the camp's own town 201011 comes with the player data. The 307017
        // reply gives that award's content (rank 3, one csv id), and the 307019 reply grants 500
        // of item 1000001, which is the "500" the screen shows.
        string script = "{ \"replies\": { " + PlayerData(@"""citys"": [ { ""cityid"": 201011, ""status"": 1, ""camp"": 1, ""towntap"": 3 } ],
            ""awardInfos"": [ { ""id"": 5001, ""cityId"": 201011, ""createTime"": ""now"" } ]") + @",
            ""307017"": [ { ""protocol"": 307018, ""fields"": { ""id"": 5001, ""cityId"": 201011, ""rank"": 3, ""csvIds"": [ 101 ] } } ],
            ""307019"": [ { ""protocol"": 307020, ""fields"": { ""cityId"": 201011, ""rewardId"": 5001, ""items"": [ { ""itemId"": 1000001, ""itemNum"": 500 } ] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            // the town just taken shows its reward chest
            Assert.True(RunUntil(() => Town(201011) != null && Town(201011).btn_reward.Go.activeSelf), "no reward on the town");
            Assert.True(UICamera.Click(Town(201011).btn_reward.Go));
            Assert.True(RunUntil(() => Open<WorldAtkTownRewardMediator>() != null), "the reward screen did not open");
            // The content request carries the award id (5001) and not the town id, so the server
            // looks the award up by its id.
            Assert.Equal(5001, ((GetAtkCityAwardContentReqSendVo)server.WaitFor(307017).Vo).awardId);
            Assert.True(RunUntil(() => Text("lbl_my_rank") == "我的排名：3"), "no rank shown");
            Assert.Contains("击破城门", ShownTexts());
            Assert.Contains("500", ShownTexts());
            // claim: the screen closes, the chest goes from the town
            Click("btn_get_reward");
            // Claiming sends the same award id. The chest disappears and the screen closes only
            // after the 307020 reply.
            Assert.Equal(5001, ((ReceiveAtkCityAwardReqSendVo)server.WaitFor(307019).Vo).awardId);
            Assert.True(RunUntil(() => !Town(201011).btn_reward.Go.activeSelf), "the reward stayed on the town");
            Assert.Null(Open<WorldAtkTownRewardMediator>());
        }
    }

    [Fact]
    public void AffairEventOnOwnTownIsExecuted()
    {
        // The 307042 reply carries the started event (gaId 2001, reward number 300) for the
        // player's own town 101011. The countdown on the town is driven by that reply.
        string script = "{ \"replies\": { " + PlayerData(@"""citys"": [ { ""cityid"": 101011, ""status"": 1, ""camp"": 1, ""towntap"": 3 } ]") + @",
            ""307041"": [ { ""protocol"": 307042, ""fields"": { ""proInfo"": { ""id"": 1, ""gaId"": 2001, ""startTime"": ""now"", ""cityId"": 101011, ""rewardNumber"": 300 } } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            // an event comes up on the player's own town
            Assert.True(RunUntil(() => Town(101011) != null && Town(101011).btn_affair_event.Go.activeSelf), "no event on the town");
            Assert.Equal("商队路过", Town(101011).lbl_affair_name.Text);
            Assert.True(UICamera.Click(Town(101011).btn_affair_event.Go));
            Assert.True(RunUntil(() => Open<AffairEventInfoMediator>() != null), "the event screen did not open");
            Assert.Equal("商队路过", Text("lbl_title_name"));
            Assert.Equal("护送", Text("lbl_btn_name"));
            Click("btn_sure");
            // The request carries the event's config id, its town and its reward number, and each
            // is checked against what the map showed.
            ExecGASendVo exec = (ExecGASendVo)server.WaitFor(307041).Vo;
            Assert.Equal(2001, exec.gaId);
            Assert.Equal(101011, exec.cityId);
            Assert.Equal(300, exec.rewardNumber);
            // under way: the town counts it down
            Assert.True(RunUntil(() => Town(101011).pb_affairCountDown_time.Go.activeSelf), "the event did not start on the town");
            // Checked after the countdown appears, so the event screen is closed by the time the
            // reply has been handled.
            Assert.Null(Open<AffairEventInfoMediator>());
        }
    }

    // the hourly gather (大丰收) calls up workers: the world map's button counts down the calling and opens the gather
    // screen, which asks for the applicants and shows the player's place
    [Fact]
    public void AffairGatherOpensFromTheWorldMapWithTheApplicants()
    {
        // No player data is scripted here: the world map's gather button comes from the 307044
        // reply (state 1, type 10). The 307046 reply lists two applicants. 曹操 carries roleId
        // 20001, the role id the other tests give the player's own items and generals, so "2" is
        // expected as the player's place from that entry's order.
        string script = @"{ ""replies"": {
            ""307043"": [ { ""protocol"": 307044, ""fields"": { ""state"": 1, ""gatherType"": 10, ""stateChangedTime"": ""now"" } } ],
            ""307045"": [ { ""protocol"": 307046, ""fields"": { ""resourceCount"": 5, ""infos"": [
                { ""roleId"": 20001, ""order"": 2, ""office"": 6, ""name"": ""曹操"" }, { ""roleId"": 20002, ""order"": 1, ""office"": 1, ""name"": ""刘备"" } ] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Assert.True(RunUntil(() => Find("btn_integer_refresh") != null && Text("lbl_refresh_name") == "大丰收"), "no gather on the world map");
            Click("btn_integer_refresh");
            // The place is asserted inside the wait, because it appears only once the 307046 reply
            // has arrived.
            Assert.True(RunUntil(() => Open<InteralRefreshMediator>() != null && Text("my_apply_num") == "2"), "the gather screen did not show the place");
            Assert.NotNull(server.WaitFor(307045));
            Assert.Equal("大丰收", Text("lbl_title_name"));
            Assert.Equal("剩余丰收次数：5", Text("lbl_left_number"));
            // One row name is read, 刘备 with order 1, so the first row shown is the applicant with
            // the lowest order.
            Assert.Equal("刘备", Text("lbl_role_name"));
        }
    }

    // at the gather's working time the leader (天子) approves the applicants: one who joins ahead of an approved one
    // (a lower order) takes that one's row, and its approve button works
    [Fact]
    public void AffairGatherLeaderApprovesAnApplicantWhoJoinsAhead()
    {
        // The role has officialPosition 1, and the gather is in state 2. One applicant, 张辽 (order
        // 2, state 1), is listed at first. The "join" push adds 许褚 with order 1 and state 0.
        string script = "{ \"replies\": { " + Enter(Role(more: ", \"officialPosition\": 1")) + @",
            ""307043"": [ { ""protocol"": 307044, ""fields"": { ""state"": 2, ""gatherType"": 10, ""stateChangedTime"": ""now"" } } ],
            ""307045"": [ { ""protocol"": 307046, ""fields"": { ""resourceCount"": 5, ""infos"": [
                { ""roleId"": 30001, ""order"": 2, ""office"": 6, ""name"": ""张辽"", ""state"": 1 } ] } } ] },
            ""pushes"": { ""join"": [ { ""protocol"": 308004, ""fields"": { ""resourceCount"": 5, ""gaGatherInfo"":
                { ""roleId"": 30002, ""order"": 1, ""office"": 6, ""name"": ""许褚"", ""state"": 0 } } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Assert.True(RunUntil(() => Find("btn_integer_refresh") != null && Text("lbl_refresh_name") == "大丰收"), "no gather on the world map");
            Click("btn_integer_refresh");
            Assert.True(RunUntil(() => Open<InteralRefreshMediator>() != null && ItemTexts("spl_build_items", "lbl_item_text").Count == 1), "no applicants");
            // Pushed only after the first list is shown, so the joiner is merged into a list that
            // already exists.
            server.Push("join");
            // 许褚, with the lower order, now comes first even though he joined last, and 张辽 moves
            // to the second row.
            Assert.True(RunUntil(() => ItemTexts("spl_build_items", "lbl_item_text").SequenceEqual(new[] { "许褚", "张辽" })), "the applicant did not join");
            // Row 0 is now 许褚's, so the approve request must carry his role id 30002 and not 张辽's.
            Assert.True(UICamera.Click(Item("spl_build_items", 0, "btn_approve").Go), "the approve button can't be clicked");
            Assert.Equal(30002, ((ApprovalGAGatherApplySendVo)server.WaitFor(307047).Vo).roleId);
        }
    }

    // entering the game (301001) as a level-16 civilian (the fief opens at 16) whose manor is 宛城, with that much iron ore
    static string EnterWithManor(int ironOre, string builds = "[]", string items = "[]")
    {
        // builds and items are inserted raw as JSON arrays, so callers pass array text such as
        // "[]" or "[ {...} ]".
        return Enter(Role(16, more: ", \"manorCityId\": 101011, \"officialPosition\": 6", ironOre: ironOre), ", \"builds\": " + builds + ", \"items\": " + items);
    }

    /// <summary>
    /// The manor town 101011 and one production item (productionId 1, state 0) that the farm button
    /// starts.
    /// </summary>
    const string MANOR = "\"citys\": [ { \"cityid\": 101011, \"status\": 1, \"camp\": 1, \"towntap\": 3 } ], \"items\": [ { \"productionId\": 1, \"state\": 0 } ]";

    [Fact]
    public void FiefFarmIsStartedFromTheMenu()
    {
        // Iron ore 100, enough for the farm. The 307028 reply sets item 1 to state 1, which turns
        // the button into its cancel form.
        string script = "{ \"replies\": { " + EnterWithManor(100) + ", " + PlayerData(MANOR) + @",
            ""307027"": [ { ""protocol"": 307028, ""fields"": { ""item"": { ""productionId"": 1, ""startproductime"": 0, ""state"": 1 } } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_fief");
            Assert.True(RunUntil(() => Open<FiefBuildingMediator>() != null), "the fief did not open");
            // No reply is scripted for 307065. The test only checks that opening the fief sends
            // it.
            Assert.NotNull(server.WaitFor(307065));    // the guards are refreshed
            Assert.Equal("720/小时", Text("lbl_out_perhour"));    // a civilian's office income counts
            Assert.Equal("100/1000", Text("lbl_time"));    // the iron ore against its cap
            Assert.Contains("屯田", ShownTexts());
            Assert.Equal("开垦", Text("lbl_production"));
            Click("btn_production");
            // The sent itemId is the productionId 1 from MANOR.
            Assert.Equal(1, ((NDConstractSendVo)server.WaitFor(307027).Vo).itemId);
            // farming: the button now stops it
            Assert.True(RunUntil(() => Text("lbl_production") == "取消开垦"), "the farm did not start");
        }
    }

    [Fact]
    public void FiefFarmWithoutIronOreCannotBeStarted()
    {
        // The same manor and farm as the previous test, with iron ore 10 and no 307027 reply
        // scripted.
        using (StandInServer server = SignIn("{ \"replies\": { " + EnterWithManor(10) + ", " + PlayerData(MANOR) + " } }"))
        {
            Click("btn_fief");
            Assert.True(RunUntil(() => Open<FiefBuildingMediator>() != null), "the fief did not open");
            // 10 iron ore of the 50 the farm needs: the button is greyed out and a click does nothing
            Assert.Equal("开垦", Text("lbl_production"));
            // GetEnable reports the button's enabled state, separately from the label, which still
            // reads "开垦".
            Assert.False(((CButton)Find("btn_production")).GetEnable());
            // Click returning false means the disabled button did not take the click.
            Assert.False(UICamera.Click(Find("btn_production").Go));
            // The second argument gives a short wait, and null means no farm request was sent in
            // it.
            Assert.Null(server.WaitFor(307027, 300));
        }
    }

    // the player's guild (building 12), the manor 宛城, and 许昌 that asks for trade
    static string Trade(int queueSize)
    {
        // A guild building 12 at level 1, one trade town 101010, and a trade queue whose size is
        // given by the caller. The 309006 reply names the town whose trade was taken.
        return "{ \"replies\": { " + EnterWithManor(100, "[ { \"buildingid\": 12, \"level\": 1 } ]") + ", "
            + PlayerData(TOWNS + ", \"tradecitys\": [ 101010 ], \"tradeQueue\": { \"size\": " + queueSize + " }") + @",
            ""309005"": [ { ""protocol"": 309006, ""fields"": { ""city"": 101010 } } ] } }";
    }

    [Fact]
    public void TradeOfferedByTownIsTaken()
    {
        // A queue size of 0, so the trade can be taken.
        using (StandInServer server = SignIn(Trade(0)))
        {
            Assert.True(RunUntil(() => Town(101010) != null && Town(101010).btn_bussiness.Go.activeSelf), "no trade on the town");
            Assert.Equal("可通商", Town(101010).lbl_bussiness_state.Text);
            Assert.True(UICamera.Click(Town(101010).btn_bussiness.Go));
            Assert.Equal(101010, ((ReceiveTradeReqSendVo)server.WaitFor(309005).Vo).cityid);
            Assert.True(RunUntil(() => Town(101010).lbl_bussiness_state.Text == "通商中"), "the caravan did not set out");
        }
    }

    [Fact]
    public void TradeWithAllCaravansOutIsRefused()
    {
        // A queue size of 1, everything else as in the previous test, and this trade is refused.
        using (StandInServer server = SignIn(Trade(1)))
        {
            Assert.True(RunUntil(() => Town(101010) != null && Town(101010).btn_bussiness.Go.activeSelf), "no trade on the town");
            Assert.True(UICamera.Click(Town(101010).btn_bussiness.Go));
            // The refusal is a tip only: no request is sent and the town keeps "可通商".
            Assert.True(RunUntil(() => ShownTexts().Contains("商队已满")), "no tip");
            Assert.Null(server.WaitFor(309005, 300));
            Assert.Equal("可通商", Town(101010).lbl_bussiness_state.Text);
        }
    }

    // a caravan out to 许昌 greys out 成都's trade; 成都 offering trade again (308037) leaves it greyed out
    [Fact]
    public void TradeOfferedAgainDuringATradeStaysGreyedOut()
    {
        // The guild is at level 2 and both towns trade. Only 309005 has a reply, and the "offer"
        // push re-sends 201010 as tradeable while the caravan to 101010 is out.
        string script = "{ \"replies\": { " + EnterWithManor(100, "[ { \"buildingid\": 12, \"level\": 2 } ]") + ", "
            + PlayerData(TOWNS + ", \"tradecitys\": [ 101010, 201010 ], \"tradeQueue\": { \"size\": 0 }") + @",
            ""309005"": [ { ""protocol"": 309006, ""fields"": { ""city"": 101010 } } ] },
            ""pushes"": { ""offer"": [ { ""protocol"": 308037, ""fields"": { ""city"": 201010, ""canTrade"": true } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Assert.True(RunUntil(() => Town(201010) != null && Town(201010).btn_bussiness.Go.activeSelf), "no trade on the town");
            Assert.True(UICamera.Click(Town(101010).btn_bussiness.Go));
            Assert.Equal(101010, ((ReceiveTradeReqSendVo)server.WaitFor(309005).Vo).cityid);
            // Read right after the request is sent, with no wait, so the greying comes from the
            // click itself.
            Assert.False(Town(201010).btn_bussiness.GetEnable());
            server.Push("offer");
            // RunUntil with a limit of 1f returns false when the condition stays false for the
            // whole wait, so the button must stay disabled after the push.
            Assert.False(RunUntil(() => Town(201010).btn_bussiness.GetEnable(), 1f), "a second trade is offered");
            Assert.False(UICamera.Click(Town(201010).btn_bussiness.Go));
            // Exactly one trade request over the whole test: the one to 101010.
            Assert.Equal(1, server.Received.Count(r => r.Protocol == 309005));
        }
    }

    [Fact]
    public void ActivityTaskRewardIsClaimed()
    {
        // The first PlayerData argument defines the activity with one reward tier (requirement
        // "100", 500 of item 1000001). The second gives its task progress 1 with nothing received
        // yet, so the button reads "领取". The 311006 reply sets receiveProgress to 1.
        string script = "{ \"replies\": { " + PlayerData(@"""activityInfos"": [ { ""id"": 9001, ""actType"": 2, ""uiType"": 1, ""priority"": 1,
                ""startTime"": ""now"", ""stopTime"": ""now+86400"", ""desID"": ""3001"", ""param1"": """", ""param2"": """", ""nameChinese"": ""累计充值"",
                ""rewardConfigs"": [ { ""taskId"": 1, ""requirement"": ""100"", ""ids"": [ 1000001 ], ""nums"": [ 500 ] } ] } ]",
                @"[ { ""activityId"": 9001, ""tasks"": [ { ""taskId"": 1, ""progress"": 1 } ] } ]") + @",
            ""311005"": [ { ""protocol"": 311006, ""fields"": { ""activityId"": 9001, ""task"": { ""taskId"": 1, ""progress"": 1, ""receiveProgress"": 1 }, ""items"": [] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_005_activity");
            Assert.True(RunUntil(() => Open<ActivityMediator>() != null), "the activities did not open");
            Assert.Equal("累计充值", Text("lbl_accumulate_Title"));
            Assert.Equal("活动期间累计充值可领奖励", Text("lbl_accumulate_tip"));
            Assert.Equal("累计充值100元宝", Text("lbl_tip"));
            Assert.Equal("领取", Text("lbl_btn_name"));
            Click("btn_task_state");
            // The claim carries the activity id and the task id taken from the rewardConfigs
            // entry.
            ReceiveAwardSendVo claim = (ReceiveAwardSendVo)server.WaitFor(311005).Vo;
            Assert.Equal(9001, claim.activityId);
            Assert.Equal(1, claim.taskId);
            // The label changes only after the reply's receiveProgress reaches the task's
            // progress.
            Assert.True(RunUntil(() => Text("lbl_btn_name") == "已领取"), "the task was not marked claimed");
        }
    }

    // (a level-16 role: the activity's tier 2, levels 11-20 by CurConfig 9002)
    [Fact]
    public void ThreeVisitsSpendsAnInvitationOnAVisit()
    {
        // One act row for tier "2": cost1 "10|20" and limit "1|3". The other fields are left
        // empty.
        string act = @"{ ""id"": 1, ""type"": 1, ""level"": ""2"", ""details1"": """", ""details2"": """", ""probability"": """", ""reward"": """", ""number"": """",
            ""extra_probability"": """", ""extra_id"": """", ""extra_number"": """", ""cost1"": ""10|20"", ""cost2"": """", ""cost3"": """", ""costtips"": """",
            ""limit"": ""1|3"", ""limit_det"": """", ""nameChinese"": ""三顾茅庐"", ""textChinese"": """" }";
        // Two of item 1070101 are in the bag, which the screen shows as the invitation count. The
        // visit reply returns tasks 0 to 3. The claim reply grants 500 of item 1, two of 1070101
        // and one of 1030101, which fill the three reward slots checked below.
        string script = "{ \"replies\": { " + EnterWithManor(100, "[]", "[ { \"itemid\": 1070101, \"itemNum\": 2 } ]") + ", "
            + PlayerData(@"""insActivityInfos"": [ { ""id"": 9101, ""actType"": 6, ""startTime"": ""now"", ""stopTime"": ""now+86400"", ""nameChinese"": ""三顾茅庐"", ""acts"": [ " + act + " ] } ]",
                @"[ { ""activityId"": 9101, ""otherData"": """", ""tasks"": [ { ""taskId"": 0, ""receiveProgress"": 1 } ] } ]") + @",
            ""322000"": [ { ""protocol"": 322001, ""fields"": { ""activityid"": 9101, ""tasks"": [ { ""taskId"": 0, ""receiveProgress"": 1 },
                { ""taskId"": 1 }, { ""taskId"": 2 }, { ""taskId"": 3 } ] } } ],
            ""311005"": [ { ""protocol"": 311006, ""fields"": { ""activityId"": 9101, ""task"": { ""taskId"": 0, ""receiveProgress"": 1 },
                ""items"": [ { ""itemId"": 1, ""itemNum"": 500 }, { ""itemId"": 1070101, ""itemNum"": 2 }, { ""itemId"": 1030101, ""itemNum"": 1 } ] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_008_GrassHouse");
            Assert.True(RunUntil(() => Open<ThreeVisitGrassHouseMediator>() != null), "the activity did not open");
            Assert.Equal("三顾茅庐", Text("lbl_title"));
            Assert.Equal("2", Text("lbl_card_num"));
            // The 3 is the second part of limit "1|3".
            Assert.Equal("2/3", Text("lbl_free_item_num"));
            Assert.Equal("拜访", Text("lbl_state"));
            // a visit with an invitation in the bag: the sages come, their gifts wait
            Click("btn_state");
            // The visit request carries the activity id 9101 and nothing from the act row.
            Assert.Equal(9101, ((SgmlXFReqSendVo)server.WaitFor(322000).Vo).activityid);
            Assert.True(RunUntil(() => Text("lbl_state") == "领取福利"), "the visit did not come back");
            // the gifts taken: silver shows its own sign, each item its icon and number
            Click("btn_state");
            Assert.True(RunUntil(() => Text("lbl_state") == "拜访"), "the gifts were not taken");
            // Slot 2 shows item 1070101 from the claim reply with count 2, and slot 3 shows
            // 1030101 with count 1. Each count is prefixed "X".
            Assert.Equal("icon_invite", ((CSprite)Find("sp_reward_item2")).GetUISprite().spriteName);
            Assert.Equal("X2", Text("lbl_item2_num"));
            Assert.True(Find("lbl_item2_num").Go.activeSelf);
            Assert.Equal("icon_bingshu", ((CSprite)Find("sp_reward_item3")).GetUISprite().spriteName);
            Assert.Equal("X1", Text("lbl_item3_num"));
        }
    }

    // the same tier listed with the next (level "2;3") and its price list ending with ';' as documented: without an
    // invitation a visit asks for the price of the first visit
    [Fact]
    public void ThreeVisitsWithoutAnInvitationAsksItsPrice()
    {
        // Level "2;3" lists the tier together with the next one, and cost1 ends with ';'. The test
        // expects this row to still give the price, so a trailing empty entry must not break
        // parsing.
        string act = @"{ ""id"": 1, ""type"": 1, ""level"": ""2;3"", ""details1"": """", ""details2"": """", ""probability"": """", ""reward"": """", ""number"": """",
            ""extra_probability"": """", ""extra_id"": """", ""extra_number"": """", ""cost1"": ""10|20;"", ""cost2"": """", ""cost3"": """", ""costtips"": """",
            ""limit"": ""1|3"", ""limit_det"": """", ""nameChinese"": ""三顾茅庐"", ""textChinese"": """" }";
        string script = "{ \"replies\": { " + EnterWithManor(100) + ", "
            + PlayerData(@"""insActivityInfos"": [ { ""id"": 9101, ""actType"": 6, ""startTime"": ""now"", ""stopTime"": ""now+86400"", ""nameChinese"": ""三顾茅庐"", ""acts"": [ " + act + " ] } ]",
                @"[ { ""activityId"": 9101, ""otherData"": """", ""tasks"": [ { ""taskId"": 0, ""receiveProgress"": 1 } ] } ]") + " } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_008_GrassHouse");
            Assert.True(RunUntil(() => Open<ThreeVisitGrassHouseMediator>() != null), "the activity did not open");
            // No items are passed to EnterWithManor here, so there are no invitations.
            Assert.Equal("0", Text("lbl_card_num"));
            Click("btn_state");
            // The visit asks for 20 gold from cost1 instead of sending a request. Contains is used
            // because the tip wraps the question in more text.
            Assert.True(RunUntil(() => ShownTexts().Any(t => t.Contains("是否花费20元宝寻访？"))), "no price asked");
        }
    }
}
