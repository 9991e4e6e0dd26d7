/*
 * End-to-end tests that sign in to the game against a StandInServer and then drive screens the way
 * a player does. They assert on shown labels and on the request VOs the client sends. Each test
 * builds an extra JSON script: "replies" maps a request protocol to the answers the server
 * returns, and "pushes" names messages the test sends when it chooses, through server.Push. The
 * static Play helpers click, type, find widgets and run frames with RunUntil until a condition
 * holds or its time limit passes. The constructor captures console output, and Dispose copies only
 * the error-like lines into xunit's output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using static Play;

// Vitality, sacrifice, instances, arena, ranks, expedition, rename, newbie guide, recharge, VIP.
[Collection("Game")]
public class InstancesArenaExpeditionAndRechargeTests : IDisposable
{
    readonly ITestOutputHelper output;
    readonly System.IO.StringWriter log = new System.IO.StringWriter();
    /// <summary>
    /// The original writers are kept so Dispose can put them back.
    /// </summary>
    readonly System.IO.TextWriter stdout = Console.Out, stderr = Console.Error;
    /// <summary>
    /// Console is process-wide. The redirect relies on the Game collection keeping these tests from
    /// running alongside others.
    /// </summary>
    public InstancesArenaExpeditionAndRechargeTests(ITestOutputHelper output) { this.output = output; Console.SetOut(log); Console.SetError(log); }

    // the game's errors, in the test's output
    public void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
        // Keeps lines with Error or Exception and stack-trace lines starting with "   at ". It
        // drops lines about "Unable to open archive" and stops at 100 lines.
        foreach (string line in log.ToString().Split('\n').Where(l => (l.Contains("Error") || l.Contains("Exception") || l.StartsWith("   at ")) && !l.Contains("Unable to open archive")).Take(100))
            output.WriteLine(line);
    }

    [Fact]
    public void VitalityShowsTheDaysPointsAndAReachedBoxIsClaimed()
    {
        // Day state: 30 points, task 1 at progress 2 and task 4 at 3, and box task 1 reached but
        // not received. The 312003 reply marks the box received and returns the role with 150
        // gold.
        string extra = "{ \"replies\": { " + Enter(Role(12)) + ", " + PlayerData(@"""vitalNum"": 30,
                ""vitaltasks"": [ { ""taskId"": 1, ""progress"": 2 }, { ""taskId"": 4, ""progress"": 3 } ],
                ""vitalNumtasks"": [ { ""taskId"": 1, ""progress"": 1, ""receiveProgress"": 0 } ]") + @",
            ""312003"": [ { ""protocol"": 312004, ""fields"": { ""task"": { ""taskId"": 1, ""progress"": 1, ""receiveProgress"": 1 },
                ""resource"": { ""role"": " + Role(12, 150) + " } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_004_vitality");
            Assert.True(RunUntil(() => Open<VitalityMediator>() != null), "the vitality screen did not open");
            Assert.Equal("30", Text("lbl_vitality_value"));
            Assert.Equal("强化装备", Text("lbl_task_name"));
            Assert.Equal("2/5", Text("lbl_task_progress_value"));
            Assert.Contains("武将出征", ShownTexts());    // done (3 of 3): listed after those to do
            Assert.Contains("3/3", ShownTexts());
            Assert.Equal("20", Text("lbl_box_num"));
            // Before the click no claimed icon is shown.
            Assert.Null(Find("sp_getReward_icon"));
            Click("btn_box_icon");
            // The claim request carries the box's task id, 1.
            Assert.Equal(1, ((ReceiveVitalityAwardSendVo)server.WaitFor(312003).Vo).taskID);
            Assert.True(RunUntil(() => Find("sp_getReward_icon") != null), "the box is not shown claimed");
            // The gold label takes its value from the role inside the reply's resource.
            Assert.Equal("150", Text("lbl_gold_num"));
        }
    }

    [Fact]
    public void SacrificeLeviesSilverForGoldAfterTheConfirmation()
    {
        // The list reply gives type 1 with one levy at a cost of 10. The 313003 reply raises the
        // cost to 20 and returns the role with 90 gold, plus crit and shown-amount fields.
        string extra = "{ \"replies\": { " + Enter(Role(12)) + @",
            ""313001"": [ { ""protocol"": 313002, ""fields"": { ""sacrifics"": [ { ""type"": 1, ""leftCount"": 1, ""consume"": 10 } ] } } ],
            ""313003"": [ { ""protocol"": 313004, ""fields"": { ""sacrific"": { ""type"": 1, ""leftCount"": 2, ""consume"": 20 },
                ""role"": " + Role(12, 90) + @", ""Crit"": 2, ""showNum"": 2000 } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_sacrifice");
            Assert.True(RunUntil(() => Open<SacrificeMediator>() != null && Text("lbl_cost_num") == "10"), "the levy is not shown");
            Assert.Equal("征收银两", Text("lbl_title_name"));
            Assert.Equal("4", Text("lbl_left_time"));
            Click("btn_Bg");
            Assert.True(RunUntil(() => Open<PopUpMediator>() != null), "no confirmation");
            Assert.Contains("花费10元宝征收？", Text("lbl_content"));
            // Clicking the levy only opens the confirmation: a short WaitFor of 200 returns null
            // because no 313003 has been sent yet.
            Assert.Null(server.WaitFor(313003, 200));
            Click("btn_sure");
            Assert.Equal(1, ((StartSacrificeSendVo)server.WaitFor(313003).Vo).type);
            // After the confirmed levy, the shown count drops from 4 to 3.
            Assert.True(RunUntil(() => Text("lbl_left_time") == "3"), "the levies left did not go down");
            Assert.Equal("20", Text("lbl_cost_num"));
            Assert.Equal("90", Text("lbl_gold_num"));
        }
    }

    [Fact]
    public void SacrificeWithTooLittleGoldLeviesNothingAndOffersTheRecharge()
    {
        // The role starts with 5 gold against a cost of 10.
        string extra = "{ \"replies\": { " + Enter(Role(12, 5)) + @",
            ""313001"": [ { ""protocol"": 313002, ""fields"": { ""sacrifics"": [ { ""type"": 1, ""leftCount"": 1, ""consume"": 10 } ] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_sacrifice");
            Assert.True(RunUntil(() => Open<SacrificeMediator>() != null && Text("lbl_cost_num") == "10"), "the levy is not shown");
            Click("btn_Bg");
            Assert.True(RunUntil(() => Open<PopUpMediator>() != null), "no tip for too little gold");
            Assert.Contains("需要10元宝，元宝不足", Text("lbl_content"));
            // Confirming the tip opens the recharge screen instead of sending a levy.
            Click("btn_sure");
            Assert.True(RunUntil(() => Open<RechargeMediator>() != null), "the recharge screen did not open");
            // Checked after the recharge screen opens, so a levy sent at any point up to then
            // would be caught.
            Assert.Null(server.WaitFor(313003, 200));
        }
    }

    [Fact]
    public void InstanceListShowsTheChallengesLeftAndALevelEntersItsScene()
    {
        // Instance type 3 has one challenge done today and type 7 has none. The 301005 reply sends
        // the player into scene 431002.
        string extra = "{ \"replies\": { " + Enter(Role(12)) + ", " + PlayerData(@"""dups"": [ { ""dupType"": 3, ""count"": 1 }, { ""dupType"": 7 } ]")
            + ", \"301005\": [ { \"protocol\": 301006, \"fields\": { \"sceneId\": 431002 } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_instance");
            Assert.True(RunUntil(() => Open<InstanceMediator>() != null), "the instance screen did not open");
            Assert.Contains("经验副本", ShownTexts());
            Assert.Equal("1", Text("lbl_left_num"));    // 2 a day, 1 done
            Click("btn_Bg");
            Assert.True(RunUntil(() => Open<InstanceDetailMediator>() != null), "the levels did not open");
            Assert.Equal("经验副本", Text("lbl_title_name"));
            Assert.Equal("220", Text("lbl_reward_num"));    // (level 12 + 10) * 100 / 10
            Click("btn_Bg");
            // Clicking a level sends the enter-scene request for that level's scene.
            PlayerEnterSceneReqSendVo enter = (PlayerEnterSceneReqSendVo)server.WaitFor(301005).Vo;
            Assert.Equal(431002, enter.sceneId);
            // the level's battlefield (Instance.ab) with its cells
            Assert.True(RunUntil(() => Open<BattleMediator>() != null && Open<ProgressMediator>() == null), "the level's battlefield did not open");
            // The opened battlefield must be the one the instance config names for scene 431002.
            // The loaded map JSON must match that battlefield's resource id.
            Assert.Equal(ConfigManager.Ins.Get<InstanceConfigVo>(431002).battleFieldId, MapManager.Ins.CurrentBattlefieldConfigVo.id);
            Assert.Equal(MapManager.Ins.CurrentBattlefieldConfigVo.resId, MapManager.Ins.currentMapJsonData.mapId);
        }
    }

    [Fact]
    public void ArenaShowsTheChapterFromTheInstancesAndClaimsAStageBox()
    {
        // Chapter 1 has main task 501001 reached once and not received. The claim reply marks it
        // received and sets gold to 110.
        string extra = "{ \"replies\": { " + Enter(Role(12)) + @",
            ""316011"": [ { ""protocol"": 316012, ""fields"": { ""chapter"": 1, ""tasks"": [ { ""taskId"": 501001, ""progress"": 1, ""receiveProgress"": 0 } ] } } ],
            ""316013"": [ { ""protocol"": 316014, ""fields"": { ""mainTaskId"": 501001, ""task"": { ""taskId"": 501001, ""progress"": 1, ""receiveProgress"": 1 },
                ""rewards"": [], ""resource"": { ""role"": " + Role(12, 110) + " } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_instance");
            Assert.True(RunUntil(() => Open<InstanceMediator>() != null), "the instance screen did not open");
            // The arena entry is clicked through the instance screen's own item for the arena
            // type. The assert checks that UICamera accepted the click.
            Assert.True(UICamera.Click(Open<InstanceMediator>().dicInsTypeItem[GameConst.InstanceType_Arean].btn_Bg.Go));
            Assert.True(RunUntil(() => Open<ArenaMediator>() != null), "the arena did not open");
            // Opening the arena asks for chapter 1's task info.
            Assert.Equal(1, ((GetDupMainTaskInfoReqSendVo)server.WaitFor(316011).Vo).chapter);
            Assert.Equal("第一章", Text("lbl_chapter_name"));
            Assert.Contains("黄巾之乱", ShownTexts());
            // one box of six reached: the bar at a sixth, the first box ready
            Assert.True(RunUntil(() => Math.Abs(((CProgressBar)Find("pb_arena_value")).GetValue() - 1f / 6) < 0.01f), "the chapter's boxes are not shown");
            Assert.NotNull(Find("go_box_arrivate"));
            Assert.Null(Find("sp_getReward_icon"));
            Click("btn_box_icon");
            Assert.Equal(501001, ((ReceiveDupMainTaskRewardReqSendVo)server.WaitFor(316013).Vo).mainTaskId);
            Assert.True(RunUntil(() => Find("sp_getReward_icon") != null), "the box is not shown claimed");
            Assert.Equal("110", Text("lbl_gold_num"));
        }
    }

    [Fact]
    public void RankListShowsThePlayersOfTheLevelRankAndMyPlace()
    {
        // The meta reply says there are two players and the player's rank index is 1. The list
        // reply holds the two entries at rank indexes 0 and 1.
        string extra = "{ \"replies\": { " + Enter(Role(12)) + @",
            ""318001"": [ { ""protocol"": 318002, ""fields"": { ""type"": 1, ""rankSize"": 2, ""myRank"": 1 } } ],
            ""318003"": [ { ""protocol"": 318004, ""fields"": { ""type"": 1, ""ranklist"": [
                { ""rank"": 0, ""name"": ""刘备"", ""level"": 30, ""camp"": 2, ""roleid"": 20002 },
                { ""rank"": 1, ""name"": ""曹操"", ""level"": 12, ""camp"": 1, ""roleid"": 20001 } ] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_building");    // the ranks are in the city, not on the world map
            Assert.True(RunUntil(() => Find("btn_rank") != null), "no rank button in the city");
            Click("btn_rank");
            Assert.True(RunUntil(() => Open<RankMediator>() != null && ShownTexts().Contains("刘备")), "the rank list is not shown");
            // The rank screen first asks for the meta of rank type 1, then for a page of the list.
            Assert.Equal(1, ((GetRankMetaReqSendVo)server.WaitFor(318001).Vo).type);
            GetRankReqSendVo page = (GetRankReqSendVo)server.WaitFor(318003).Vo;    // the whole list: 2 of a page of 7
            // With only two players the page runs from index 0 to index 1, both ends included.
            Assert.Equal(0, page.start);
            Assert.Equal(1, page.end);
            Assert.Contains("曹操", ShownTexts());
            // The player's rank index 1 is shown as place 2.
            Assert.Equal("2", Text("lbl_my_rank"));
            Assert.Equal("1/1", Text("lbl_page_index"));
        }
    }

    [Fact]
    public void ExpeditionListsTheTargetsAndChallengesOne()
    {
        // One expedition allowed, at state 0. The 315001 reply lists one target with power 3000.
        string extra = "{ \"replies\": { " + Enter(Role(22)) + ", " + PlayerData(@"""ei"": { ""canexpedcount"": 1, ""maxProgress"": 100, ""state"": 0,
                ""refreshTime"": ""now"", ""stateChangeTime"": ""now"" }") + @",
            ""315001"": [ { ""protocol"": 315002, ""fields"": { ""players"": [
                { ""name"": ""孙权"", ""level"": 20, ""fp"": 3000, ""winCount"": 0, ""roleid"": 30001, ""serverid"": 1, ""camp"": 3, ""imageId"": 1, ""challStartTime"": ""now"" } ] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_expedition");
            Assert.True(RunUntil(() => Open<ExpeditionMediator>() != null && ShownTexts().Any(t => t.Contains("孙权"))), "the targets are not shown");
            Assert.NotNull(server.WaitFor(315001));
            Assert.Equal("3000", Text("lbl_battle_num"));
            // no win yet (Expedition.ab row 0): the troop limit, and the rival's rewards (war books, silver)
            Assert.Equal(("30", "1", "500"), (Text("lbl_inBattleDownNum"), Text("lbl_reward1"), Text("lbl_reward2")));
            Click("btn_challenge");
            // The challenge request names the target by the roleid and serverid from the list.
            ChallengeReqSendVo challenge = (ChallengeReqSendVo)server.WaitFor(315003).Vo;
            Assert.Equal(30001, challenge.playerid);
            Assert.Equal(1, challenge.serverid);
        }
    }

    // a new batch of fewer targets: the target it leaves out is no longer shown
    [Fact]
    public void ExpeditionNewBatchHidesTheTargetsItLeavesOut()
    {
        // Both targets share this JSON. The second is made by swapping the name and the roleid.
        string sunquan = @"{ ""name"": ""孙权"", ""level"": 20, ""fp"": 3000, ""roleid"": 30001, ""serverid"": 1, ""camp"": 3, ""challStartTime"": ""now"" }";
        string liubei = sunquan.Replace("孙权", "刘备").Replace("30001", "30002");
        // The "batch" push carries only the first target, while the 315001 reply lists both.
        string extra = "{ \"pushes\": { \"batch\": [ { \"protocol\": 315002, \"fields\": { \"players\": [ " + sunquan + " ] } } ] }, \"replies\": { "
            + Enter(Role(22)) + ", " + PlayerData(@"""ei"": { ""canexpedcount"": 1, ""maxProgress"": 100, ""state"": 0, ""refreshTime"": ""now"", ""stateChangeTime"": ""now"" }")
            + ", \"315001\": [ { \"protocol\": 315002, \"fields\": { \"players\": [ " + sunquan + ", " + liubei + " ] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_expedition");
            Assert.True(RunUntil(() => Open<ExpeditionMediator>() != null && ShownTexts().Any(t => t.Contains("刘备"))), "the targets are not shown");
            // Pushing the smaller batch after both targets are shown must take the missing one off
            // the screen.
            server.Push("batch");
            Assert.True(RunUntil(() => !ShownTexts().Any(t => t.Contains("刘备"))), "the target left out is still shown");
            Assert.Contains(ShownTexts(), t => t.Contains("孙权"));
        }
    }

    // challenged on an expedition with 2 wins, the player refuses: asked first with the progress it costs (Expedition.ab
    // row 2), the retreat goes to the server and the challenge closes
    [Fact]
    public void RefusingAChallengeAsksThenRetreats()
    {
        // Shared expedition info with 2 victories. The challenge push sets state 2 and the retreat
        // reply sets state 0.
        string ei = @"""canexpedcount"": 1, ""maxProgress"": 100, ""victorycount"": 2, ""refreshTime"": ""now"", ""stateChangeTime"": ""now""";
        string extra = @"{ ""pushes"": { ""challenged"": [ { ""protocol"": 308022, ""fields"": { ""ei"": { ""state"": 2, " + ei + @" },
                ""defier"": { ""name"": ""刘备"", ""level"": 12, ""fp"": 3400, ""winCount"": 2, ""roleid"": 20002, ""serverid"": 1 } } } ] },
            ""replies"": { ""315007"": [ { ""protocol"": 315008, ""fields"": { ""ei"": { ""state"": 0, " + ei + " } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            // The challenge reaches the client unasked, as a push.
            server.Push("challenged");
            Assert.True(RunUntil(() => Open<ExpeditionAcceptMediator>() != null), "the challenge did not show");
            Click("btn_refuse");
            Assert.True(RunUntil(() => Open<PopUpMediator>() != null), "the refusal was not asked");
            Assert.Contains("拒绝挑战将减少20点远征进度", Text("lbl_content"));
            Click("btn_sure");
            // The retreat request goes out only after the confirmation.
            Assert.IsType<RetreatReqSendVo>(server.WaitFor(315007).Vo);
            // The retreat reply with state 0 closes the challenge screen.
            Assert.True(RunUntil(() => Open<ExpeditionAcceptMediator>() == null), "the challenge stayed open");
        }
    }

    [Fact]
    public void RenameCardFromTheBagChangesTheLordsName()
    {
        // The renamed role is the same role JSON with only the name replaced.
        string renamed = Role(12).Replace("曹操", "曹孟德");
        // Enter's second argument adds one rename card, item 1090101, to the bag. The 301038 reply
        // returns the renamed role and sets the card count to 0.
        string extra = "{ \"replies\": { " + Enter(Role(12), @", ""items"": [ { ""itemid"": 1090101, ""roleid"": 20001, ""itemNum"": 1 } ]") + @",
            ""301037"": [ { ""protocol"": 301038, ""fields"": { ""role"": " + renamed + @",
                ""resource"": { ""items"": [ { ""itemid"": 1090101, ""roleid"": 20001, ""itemNum"": 0 } ] } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_backpack");
            Assert.True(RunUntil(() => Open<BagMediator>() != null && Find("btn_use") != null), "the bag did not open");
            Click("btn_use");
            Assert.True(RunUntil(() => Open<ChangeNameCardMediator>() != null), "the rename screen did not open");
            Assert.Equal("改名卡*1", Text("lbl_consume_num"));
            Type("input_name", "曹孟德");
            Click("btn_sure");
            // The rename request carries the typed name.
            Assert.Equal("曹孟德", ((ReNameReqSendVo)server.WaitFor(301037).Vo).newName);
            Assert.True(RunUntil(() => Open<ChangeNameCardMediator>() == null), "the rename screen did not close");
            // The lord's name label follows the role from the reply.
            Assert.Equal("曹孟德", Text("lbl_player_name"));
        }
    }

    [Fact]
    public void RechargeGetsAnOrderAndTheUnpaidPaymentLeavesGoldAndVipAsTheyWere()
    {
        string extra = "{ \"replies\": { " + Enter(Role(12)) + @",
            ""321001"": [ { ""protocol"": 321002, ""fields"": { ""orderId"": ""order-1"", ""sign"": ""s"" } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_001_pay");
            Assert.True(RunUntil(() => Open<RechargeMediator>() != null), "the recharge screen did not open");
            Assert.Equal("VIP0", Text("lbl_vip_level"));
            Assert.Equal("60", Text("lbl_get_num"));
            Click("btn_item");
            // Clicking the item asks the server for an order for recharge id 101.
            Assert.Equal(101, ((GetOrderReqSendVo)server.WaitFor(321001).Vo).rgid);
            // the order goes to the channel SDK, which answers unpaid (OnPayFailed): no gold, no VIP, no pay notice
            Assert.True(RunUntil(() => ChannelMgr.Ins.orderid == "order-1"), "the order did not go to the SDK");
            // Runs frames for 0.5 with a condition that never holds, so any late payment handling
            // has time to show on screen.
            RunUntil(() => false, 0.5f);
            // Gold stays at the signed-in role's 100.
            Assert.Equal("100", Text("lbl_gold_num"));
            Assert.Equal("VIP0", Text("lbl_vip_level"));
            Assert.Equal(0, RoleData.Ins.GetCurRole().vipLevel);
            Assert.NotNull(Open<RechargeMediator>());
        }
    }

    [Fact]
    public void VipScreenShowsTheVip2GiftPackAndClaimsItOnce()
    {
        // VIP2, VIP1's pack claimed before
        string extra = "{ \"replies\": { " + Enter(Role(12, vipLevel: 2)) + @",
            ""325000"": [ { ""protocol"": 325001, ""fields"": { ""hadReceiveId"": [1] } } ],
            ""325002"": [ { ""protocol"": 325003, ""fields"": { ""vipId"": 2,
                ""resource"": { ""items"": [ { ""itemid"": 1060001, ""roleid"": 20001, ""itemNum"": 2 } ] } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_001_pay");
            Assert.True(RunUntil(() => Open<RechargeMediator>() != null), "the recharge screen did not open");
            Click("btn_privilege");
            // The screen asks for the received packs (325000) and shows the unclaimed label for
            // VIP2's pack.
            Assert.True(RunUntil(() => Open<VipMediator>() != null && Text("lbl_btn_getReward") == "领取"), "the VIP gift pack is not shown");
            Assert.NotNull(server.WaitFor(325000));
            Assert.Equal("VIP2", Text("lbl_vip_level"));
            // VIP2's pack shows two rewards with the counts 100 and 2.
            Assert.Equal(new[] { "100", "2" }, Find("spl_reward_item").Items.Select(i => i.panel.GetCom<CLabel>("(Label)lbl_item_num").Text));
            Assert.True(((CButton)Find("btn_getReward")).GetEnable(), "VIP2's pack can't be claimed");
            Click("btn_getReward");
            // The claim request carries the VIP level, 2.
            Assert.Equal(2, ((ReceiveVipGiftReqSendVo)server.WaitFor(325002).Vo).vipLevel);
            Assert.True(RunUntil(() => Text("lbl_btn_getReward") == "已领取"), "the pack is not shown claimed");
            // Once claimed, the button is disabled and the bag holds the 2 items from the reply's
            // resource.
            Assert.False(((CButton)Find("btn_getReward")).GetEnable());
            Assert.Equal(2, ItemData.Ins.GetItem(1060001).messageVo.itemNum);
            Click("btn_pro_vip");
            // Moving to the previous level shows VIP1 with the language text 187 appended. Its
            // pack shows as claimed, matching hadReceiveId [1].
            Assert.Equal("VIP1" + Language.GetTextByLanguageId(187), Text("lbl_right_vip_name"));
            Assert.Equal("已领取", Text("lbl_btn_getReward"));
        }
    }

    // a new role (step 0, signin-newrole.json) plays the guide's opening: the story lines, the first guide battle
    // entered once its step (1001020) is saved, with the guide's general in the team, 关羽's line, the reward (1001050,
    // answered with the role at that step) and the clouds that carry the player into the main city, where the guide goes on
    [Fact]
    public void NewbieGuideTakesANewRoleThroughItsFirstBattleIntoTheMainCity()
    {
        // The role in this script has guide step 0, so creating it starts the guide.
        using (StandInServer server = EnterGame("signin-newrole.json"))
        {
            Assert.True(RunUntil(() => Find("input_name") != null), "the create-role screen did not open");
            Type("input_name", "曹操");
            Click("btn_create");

            Assert.True(RunUntil(() => ShownTexts().Contains("主公起兵，匡扶汉室")), "the story lines did not show");
            Assert.True(RunUntil(() => Open<BattleMediator>() != null && Text("lbl_dialog_role_name") == "关羽", 30), "the first battle did not open");
            GuideOptSendVo enter = (GuideOptSendVo)server.WaitFor(320001).Vo;
            // The save before the first guide battle carries type 1, scene 480000 and step
            // 1001020.
            Assert.Equal(new[] { 1, 480000, 1001020 }, new[] { enter.type, enter.sceneId, enter.step });
            // The first general in the battle team grid is the guide's general, 21101.
            Assert.Equal(21101, Open<BattleMediator>().GetCom("(Grid)grid_team").Items.OfType<ComponentBattleGeneralView>().First().generalType);
            Click("btn_dialog_next");
            Assert.True(RunUntil(() => Open<InstanceBattleResultMediator>() != null), "the battle's reward did not show");
            Click("btn_sure");
            Assert.True(RunUntil(() => Open<BuildingMediator>() != null && Text("lbl_dialog_role_name") == "荀彧"), "the main city did not open");
            // The reward step, 1001050, is saved with type 6.
            Assert.Contains(server.Received, r => r.Vo is GuideOptSendVo opt && opt.type == 6 && opt.step == 1001050);
            Assert.NotNull(Open<MainMediator>());
            Assert.Null(Open<BattleMediator>());
            // The role comes back from the reward step at level 2.
            Assert.Equal(2, RoleData.Ins.GetCurRole().level);
        }
    }
    // the guide's end: a role that has opened the merit (1013340) claims it (1013360), and the guide's last save carries 9999999
    [Fact]
    public void NewbieGuideEndsWithTheMeritClaimSavingItsLastStep()
    {
        // The role's guide step 9999999 is replaced by 1013340. The merit reply has canClaimCredit
        // true, and the claim reply sets it to false.
        string extra = "{ \"replies\": { " + Enter(Role(12).Replace("9999999", "1013340")) + @",
            ""309015"": [ { ""protocol"": 309016, ""fields"": { ""merit"": { ""meritLevel"": 1, ""levelMerirt"": 100, ""canClaimCredit"": true } } } ],
            ""309021"": [ { ""protocol"": 309022, ""fields"": { ""merit"": { ""meritLevel"": 1, ""levelMerirt"": 100, ""canClaimCredit"": false } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_military");
            // The claim button is enabled only once the merit info that allows a claim has
            // arrived.
            Assert.True(RunUntil(() => Find("btn_claim_credit")?.Go.GetComponent<UIButton>().isEnabled == true), "the merit is not claimable");
            Click("btn_claim_credit");
            // The final guide save has type 0 and step 9999999.
            Assert.True(RunUntil(() => server.Received.Any(r => r.Vo is GuideOptSendVo opt && opt.type == 0 && opt.step == 9999999)), "the last save did not carry 9999999");
            Assert.True(GuideMgr.Ins.IsGuideComplete());
            // With the guide complete, no guide overlay stays open.
            Assert.Null(Open<GuideMediator>());
        }
    }
}
