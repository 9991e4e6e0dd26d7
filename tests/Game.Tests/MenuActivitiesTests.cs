/*
 * Drives the main city's top-menu activities end to end against a scripted server. Each test signs
 * in with a JSON script of canned replies, clicks a menu button and polls with RunUntil until the
 * expected mediator or label appears. It then checks both the request the client sent
 * (server.WaitFor hands it back) and how the screen changes once the reply arrives. InsData,
 * DboData, ShopAct, ArmyFlag and Claimed build the reusable JSON pieces, and the UI helpers come
 * statically from Play. The Game collection keeps xUnit from running these tests in parallel with
 * others of that collection.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Xunit;
using static Play;

// The activities a player opens from the main city's top menu (MenuUpMediatorView),
// the sign-ins, the gift code, Facebook and the questionnaire.
[Collection("Game")]
public class MenuActivitiesTests
{
    // the player's data (301004) with these inside (server) activities and their tasks
    static string InsData(string insActivityInfos, string activityTasks)
    {
        // Both lists are spliced in as raw text, so each argument must already be a
        // comma-separated run of JSON objects; an empty string gives an empty array, which the
        // "before any spin or buy" tests use to send no task at all.
        return PlayerData("\"insActivityInfos\": [" + insActivityInfos + "]", "[" + activityTasks + "]");
    }

    /// <summary>
    /// The wine count starts at x0; btn_add_wine first raises a gold confirmation, and only
    /// btn_sure sends the buy request 324000.
    /// </summary>
    [Fact]
    public void PeachSwornBuysWineForGoldAfterConfirming()
    {
        string act = "{ \"id\": 7001, \"actType\": 7, \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"nameChinese\": \"桃园结义\","
            + " \"acts\": [ { \"id\": 1, \"level\": \"1\", \"cost1\": \"0|10\", \"limit\": \"1|5|1\", \"limit_det\": \"\", \"details1\": \"\", \"details2\": \"\" } ] }";
        // Tasks 0 to 3 are listed with no progress; the buy reply then sets task 1's progress to 1
        // and grants one of item 1070102, after which the label must read x1.
        string tasks = "{ \"activityId\": 7001, \"tasks\": [ { \"taskId\": 0 }, { \"taskId\": 1 }, { \"taskId\": 2 }, { \"taskId\": 3 } ] }";
        // Replies are keyed by the protocol of the request they answer; each entry names the reply
        // protocol and the fields it carries.
        string buy = "\"324000\": [ { \"protocol\": 324001, \"fields\": { \"activityid\": 7001, \"task\": { \"taskId\": 1, \"progress\": 1 },"
            + " \"resource\": { \"items\": [ { \"itemid\": 1070102, \"roleid\": 20001, \"itemNum\": 1 } ] } } } ]";
        // The returned server is disposed at the end of the using block.
        using (StandInServer server = SignIn("{ \"replies\": { " + InsData(act, tasks) + ", " + buy + " } }"))
        {
            Click("btn_009_PeachSworn");
            Assert.True(RunUntil(() => Open<PeachSwornActivityMediator>() != null), "the peach-garden screen did not open");
            Assert.Equal("桃园结义", Text("lbl_title"));
            Assert.Equal("x0", Text("lbl_wine_num"));

            Click("btn_add_wine");
            Assert.True(RunUntil(() => Find("btn_sure") != null), "no gold confirmation");
            Click("btn_sure");
            // WaitFor blocks until the client sends that protocol and returns the request; the
            // cast fails the test if another Vo type went out.
            TYJYBuyReqSendVo req = (TYJYBuyReqSendVo)server.WaitFor(324000).Vo;
            Assert.Equal(7001, req.activityid);
            Assert.Equal(1, req.type);
            Assert.True(RunUntil(() => Text("lbl_wine_num") == "x1"), "the wine bought is not shown");
        }
    }

    // the reply to a claim (ReceiveAwardSendVo) of this activity's task, now received
    static string Claimed(int activityId, int taskId)
    {
        // receiveProgress 1 marks the task as claimed; resource and items are empty, so the reply
        // grants nothing and only the task's shown state changes.
        return "\"311005\": [ { \"protocol\": 311006, \"fields\": { \"activityId\": " + activityId + ", \"task\": { \"taskId\": " + taskId
            + ", \"progress\": 1, \"receiveProgress\": 1 }, \"resource\": { }, \"items\": [] } } ]";
    }

    /// <summary>
    /// Task progress 1 with receiveProgress 0 makes the button read the claim label; the Claimed
    /// reply sets receiveProgress 1 and the label must switch to the claimed one.
    /// </summary>
    [Fact]
    public void SevenDayShowsTodaysTaskAndClaimsItsReward()
    {
        // task 341101: activity type 34, day 1, tab 11, first entry; done, not yet claimed; the server's day is 1
        string act = "{ \"id\": 3401, \"actType\": 34, \"startTime\": \"now\", \"stopTime\": \"now+604800\", \"nameChinese\": \"七天乐\","
            + " \"acts\": [ { \"id\": 3411, \"level\": \"1\", \"details1\": \"1\", \"details2\": \"5|1|0\", \"reward\": \"1000001\", \"number\": \"10\", \"limit\": \"\", \"limit_det\": \"\" } ] }";
        string tasks = "{ \"activityId\": 3401, \"otherData\": \"1\", \"tasks\": [ { \"taskId\": 341101, \"progress\": 1, \"receiveProgress\": 0 } ] }";
        // The claim request names the task by its full id 341101, not by the act id 3411.
        using (StandInServer server = SignIn("{ \"replies\": { " + InsData(act, tasks) + ", " + Claimed(3401, 341101) + " } }"))
        {
            Click("btn_010_SevenDay");
            Assert.True(RunUntil(() => Open<SevenDayActivityMediator>() != null), "the seven-day screen did not open");
            Assert.Equal("七天乐", Text("lbl_title"));
            Assert.Equal("领取", Text("lbl_btn_name"));

            Click("btn_task_state");
            ReceiveAwardSendVo req = (ReceiveAwardSendVo)server.WaitFor(311005).Vo;
            Assert.Equal(3401, req.activityId);
            Assert.Equal(341101, req.taskId);
            Assert.True(RunUntil(() => Text("lbl_btn_name") == "已领取"), "the task is not shown claimed");
        }
    }

    /// <summary>
    /// The wheel animates while SilverTurntableData.Ins.isStartTurnTable is true, so the prize
    /// lights are checked only after it turns false; achieve 2 lights sp_rewardLight3, so the
    /// sprite names count from 1 where achieve counts from 0.
    /// </summary>
    [Fact]
    public void SilverTurntableFreeSpinStopsOnTheServersPrize()
    {
        // a free spin (cost 0); the server's draw lands on the third slot (achieve 2)
        string act = "{ \"id\": 9001, \"actType\": 9, \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"nameChinese\": \"银库转盘\","
            + " \"acts\": [ { \"id\": 1, \"level\": \"1\", \"cost1\": \"0|0\", \"limit\": \"1|5|10\", \"limit_det\": \"\", \"reward\": \"\", \"number\": \"\","
            + " \"extra_id\": \"\", \"extra_number\": \"\", \"details1\": \"\", \"details2\": \"\" } ] }";
        // Only task 0 is listed, while the spin reply answers for task 1, the task the click
        // claims.
        string tasks = "{ \"activityId\": 9001, \"tasks\": [ { \"taskId\": 0 } ] }";
        string spin = "\"311005\": [ { \"protocol\": 311006, \"fields\": { \"activityId\": 9001,"
            + " \"task\": { \"taskId\": 1, \"progress\": 1, \"receiveProgress\": 0, \"achieve\": 2 }, \"resource\": { }, \"items\": [] } } ]";
        using (StandInServer server = SignIn("{ \"replies\": { " + InsData(act, tasks) + ", " + spin + " } }"))
        {
            Click("btn_011_SilverTurntable");
            Assert.True(RunUntil(() => Open<SilverTurntableMediator>() != null), "the turntable did not open");
            // With cost1 "0|0" the spin's gold label shows 0.
            Assert.Equal("0", Text("lbl_gold_num"));

            Click("btn_state");
            ReceiveAwardSendVo req = (ReceiveAwardSendVo)server.WaitFor(311005).Vo;
            Assert.Equal(9001, req.activityId);
            Assert.Equal(1, req.taskId);
            // The spin request is asserted before the wheel stops; the stop itself follows the
            // reply.
            Assert.True(RunUntil(() => !SilverTurntableData.Ins.isStartTurnTable), "the wheel did not stop");
            Assert.NotNull(Find("sp_rewardLight3"));
            Assert.Null(Find("sp_rewardLight1"));
        }
    }

    // no spin yet (the server sends no task before the first): the tip shows the spins left
    [Fact]
    public void SilverTurntableBeforeAnySpinShowsTheSpinsLeft()
    {
        // Only this variant sets limit_det ("1|3010"); the tip's remaining count comes from limit
        // "1|5|10", whose middle field 5 is the number of spins left today.
        string act = "{ \"id\": 9001, \"actType\": 9, \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"nameChinese\": \"银库转盘\","
            + " \"acts\": [ { \"id\": 1, \"level\": \"1\", \"cost1\": \"0|0\", \"limit\": \"1|5|10\", \"limit_det\": \"1|3010\", \"reward\": \"\", \"number\": \"\","
            + " \"extra_id\": \"\", \"extra_number\": \"\", \"details1\": \"\", \"details2\": \"\" } ] }";
        // No task list is sent, so the client has no spin recorded and shows the full count.
        using (StandInServer server = SignIn("{ \"replies\": { " + InsData(act, "") + " } }"))
        {
            Click("btn_011_SilverTurntable");
            Assert.True(RunUntil(() => Open<SilverTurntableMediator>() != null), "the turntable did not open");
            Assert.Contains("今日剩余5次", Text("lbl_tip"));
        }
    }

    // the player's data (301004) with these global (DBO) activities and their tasks
    static string DboData(string activityInfos, string activityTasks)
    {
        // Same splicing as InsData, but into activityInfos, where the global activities (first
        // recharge, sign-in, gift code, Facebook, questionnaire) are defined with rewardConfigs
        // instead of acts.
        return PlayerData("\"activityInfos\": [" + activityInfos + "]", "[" + activityTasks + "]");
    }

    /// <summary>
    /// Unpaid (progress 0) turns the button into a recharge link rather than a claim. Clicking
    /// opens RechargeMediator, and the 200 timeout on WaitFor, returning null, proves no claim
    /// 311005 was sent.
    /// </summary>
    [Fact]
    public void FirstRechargeShowsTheGiftAndNotYetPaidLeadsToTheRechargeScreen()
    {
        // first-charge activity (type 24), not yet recharged (task 1 progress 0), not yet claimed ("1;1;0")
        string act = "{ \"id\": 2401, \"actType\": 24, \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"desID\": \"\","
            + " \"rewardConfigs\": [ { \"taskId\": 1, \"ids\": [1000001], \"nums\": [100] } ] }";
        string tasks = "{ \"activityId\": 2401, \"otherData\": \"1;1;0\", \"tasks\": [ { \"taskId\": 1, \"progress\": 0 } ] }";
        using (StandInServer server = SignIn("{ \"replies\": { " + DboData(act, tasks) + " } }"))
        {
            Click("btn_002_first_pay");
            Assert.True(RunUntil(() => Open<FirstRechargeActivityMediator>() != null), "the first-recharge screen did not open");
            Assert.Equal("充值", Text("lbl_state"));

            Click("btn_state");
            Assert.True(RunUntil(() => Open<RechargeMediator>() != null), "the recharge screen did not open");
            Assert.Null(server.WaitFor(311005, 200));
        }
    }

    // a shop-like inside activity (12 shop, 11 war book): one offer, item 1010101 x2, 3 buys, 20 gold each
    static string ShopAct(int id, int type, string name)
    {
        // The offer's fields map onto the labels the shop tests check: number "2" shows as x2,
        // cost1 "0|20" as price 20, details1 "3" as 3 buys left, and limit "1|10|1" as a 1-day
        // limit with 10 left. Only limit_det is empty, so callers needing the tip replace that
        // exact substring.
        return "{ \"id\": " + id + ", \"actType\": " + type + ", \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"nameChinese\": \"" + name + "\","
            + " \"acts\": [ { \"id\": 1, \"level\": \"1\", \"cost1\": \"0|20\", \"cost2\": \"1\", \"details1\": \"3\", \"details2\": \"bg\","
            + " \"reward\": \"1010101\", \"number\": \"2\", \"limit\": \"1|10|1\", \"limit_det\": \"\" } ] }";
    }

    /// <summary>
    /// A gold buy goes through a confirmation that names the price. Only btn_sure sends claim
    /// 311005, and the reply's receiveProgress 1 drops the buys left from 3 to 2, matching details1
    /// minus receiveProgress (3 - 1 = 2).
    /// </summary>
    [Fact]
    public void ShopActivityBuysAnOfferForGoldAfterConfirming()
    {
        // progress 0 means the offer is not free, which is what routes the click through the
        // confirmation.
        string tasks = "{ \"activityId\": 1201, \"tasks\": [ { \"taskId\": 1, \"progress\": 0, \"receiveProgress\": 0 } ] }";
        string bought = "\"311005\": [ { \"protocol\": 311006, \"fields\": { \"activityId\": 1201,"
            + " \"task\": { \"taskId\": 1, \"progress\": 0, \"receiveProgress\": 1 }, \"resource\": { }, \"items\": [] } } ]";
        using (StandInServer server = SignIn("{ \"replies\": { " + InsData(ShopAct(1201, 12, "百宝商行"), tasks) + ", " + bought + " } }"))
        {
            Click("btn_006_GemTroops");
            Assert.True(RunUntil(() => Open<ShopActivityMediator>() != null), "the shop activity did not open");
            Assert.Equal("百宝商行", Text("lbl_title"));
            Assert.Equal("x2", Text("lbl_cost_num"));
            Assert.Equal("20", Text("lbl_price_num"));
            Assert.Equal("3", Text("lbl_left_time"));

            Click("btn_buy");
            Assert.True(RunUntil(() => Find("btn_sure") != null), "no gold confirmation");
            // The confirmation text carries the 20 from cost1.
            Assert.Contains("是否花费20元宝购买宝石？", Text("lbl_content"));
            Click("btn_sure");
            ReceiveAwardSendVo req = (ReceiveAwardSendVo)server.WaitFor(311005).Vo;
            Assert.Equal(1201, req.activityId);
            Assert.Equal(1, req.taskId);
            Assert.True(RunUntil(() => Text("lbl_left_time") == "2"), "the buys left did not go down");
        }
    }

    // the shop activity before the first buy (no task yet): all the day's buys are left
    [Fact]
    public void ShopActivityBeforeAnyBuyShowsTheBuysLeft()
    {
        // Replace matches the exact text ShopAct emits; if its spacing changes, nothing is
        // replaced and the tip assertion fails.
        string act = ShopAct(1201, 12, "百宝商行").Replace("\"limit_det\": \"\"", "\"limit_det\": \"1|3010\"");
        using (StandInServer server = SignIn("{ \"replies\": { " + InsData(act, "") + " } }"))
        {
            Click("btn_006_GemTroops");
            Assert.True(RunUntil(() => Open<ShopActivityMediator>() != null), "the shop activity did not open");
            // The tip's period 1 and count 10 both come from limit "1|10|1".
            Assert.Equal("每1日限购，今日剩余10次", Text("lbl_tip2"));
        }
    }

    /// <summary>
    /// The free offer shows lbl_free_Cost, and btn_buy claims at once; Find("btn_sure") being null
    /// right after the request confirms no dialog was raised.
    /// </summary>
    [Fact]
    public void WarBookFreeOfferIsClaimedWithoutConfirmation()
    {
        // the offer is free now (progress 1): the click claims it at once
        string tasks = "{ \"activityId\": 1101, \"tasks\": [ { \"taskId\": 1, \"progress\": 1, \"receiveProgress\": 0 } ] }";
        // The reply moves receiveProgress to 1, so buys left go from 3 to 2 as in the gold buy.
        string claimed = "\"311005\": [ { \"protocol\": 311006, \"fields\": { \"activityId\": 1101,"
            + " \"task\": { \"taskId\": 1, \"progress\": 0, \"receiveProgress\": 1 }, \"resource\": { }, \"items\": [] } } ]";
        using (StandInServer server = SignIn("{ \"replies\": { " + InsData(ShopAct(1101, 11, "勤修战备"), tasks) + ", " + claimed + " } }"))
        {
            Click("btn_007_HardWorkWarBook");
            Assert.True(RunUntil(() => Open<WarBookActivityMediator>() != null), "the war-book activity did not open");
            Assert.Equal("勤修战备", Text("lbl_title"));
            Assert.NotNull(Find("lbl_free_Cost"));

            Click("btn_buy");
            ReceiveAwardSendVo req = (ReceiveAwardSendVo)server.WaitFor(311005).Vo;
            Assert.Equal(1101, req.activityId);
            Assert.Equal(1, req.taskId);
            Assert.Null(Find("btn_sure"));
            Assert.True(RunUntil(() => Text("lbl_left_time") == "2"), "the offer is not shown bought");
        }
    }

    // the server's push of the offer's task (308015) puts it in place of the task the activity has
    [Fact]
    public void WarBookTaskPushReplacesTheOffersTask()
    {
        string tasks = "{ \"activityId\": 1101, \"tasks\": [ { \"taskId\": 1, \"progress\": 1, \"receiveProgress\": 0 } ] }";
        // Pushes are named messages the test fires with server.Push, not answers to a request;
        // this one carries the task list for protocol 308015 on the game socket.
        string push = "\"pushes\": { \"bought\": [ { \"protocol\": 308015, \"socket\": \"game\", \"fields\": { \"activityId\": 1101,"
            + " \"task\": [ { \"taskId\": 1, \"progress\": 0, \"receiveProgress\": 1 } ] } } ] }";
        // The pushes object sits beside replies at the top level of the script, not inside it.
        using (StandInServer server = SignIn("{ \"replies\": { " + InsData(ShopAct(1101, 11, "勤修战备"), tasks) + " }, " + push + " }"))
        {
            Click("btn_007_HardWorkWarBook");
            Assert.True(RunUntil(() => Open<WarBookActivityMediator>() != null), "the war-book activity did not open");
            Assert.Equal("3", Text("lbl_left_time"));
            // No click precedes the push: its receiveProgress 1 alone must drop the count from 3
            // to 2, as a claim reply does.
            server.Push("bought");
            Assert.True(RunUntil(() => Text("lbl_left_time") == "2"), "the offer is not shown bought");
        }
    }

    // no task of the activity yet (the server sends none before the first claim): the tip shows the buys left
    [Fact]
    public void WarBookWithNoTaskYetShowsTheBuysLeft()
    {
        // Without any task for the activity, the tip still shows the full count from limit.
        string act = ShopAct(1101, 11, "勤修战备").Replace("\"limit_det\": \"\"", "\"limit_det\": \"1|3010\"");
        using (StandInServer server = SignIn("{ \"replies\": { " + InsData(act, "") + " } }"))
        {
            Click("btn_007_HardWorkWarBook");
            Assert.True(RunUntil(() => Open<WarBookActivityMediator>() != null), "the war-book activity did not open");
            Assert.Equal("每1日限购，今日剩余10次", Text("lbl_tip2"));
        }
    }

    // the army-flag activity whose tab 1 (act 3501) is of that kind (help: 2 unlocked with gold, 3 by a recharge), with
    // that task 350101
    static string ArmyFlag(int help, string task)
    {
        // help picks the tab's unlock kind, and details2 "3" appears as VIP3. The whole SignIn
        // script is returned, with a Claimed reply for task 350101 whether or not the test claims.
        string act = "{ \"id\": 3502, \"actType\": 35, \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"nameChinese\": \"军团战旗\","
            + " \"acts\": [ { \"id\": 3501, \"help\": " + help + ", \"level\": \"1\", \"details1\": \"1\", \"details2\": \"3\", \"reward\": \"\","
            + " \"number\": \"\", \"limit\": \"\", \"limit_det\": \"\" } ] }";
        // otherData "1" on the activity's task list is passed as given; each test supplies its own
        // task 350101.
        string tasks = "{ \"activityId\": 3502, \"otherData\": \"1\", \"tasks\": [ " + task + " ] }";
        return "{ \"replies\": { " + InsData(act, tasks) + ", " + Claimed(3502, 350101) + " } }";
    }

    /// <summary>
    /// The button's text comes from Language ids: 28 while the flag is claimable and 26 once
    /// claimed; comparing through Language keeps the check tied to whichever language is loaded.
    /// </summary>
    [Fact]
    public void ArmyFlagActivityClaimsTheFlagOfAReachedRechargeTab()
    {
        // a recharge tab whose task is reached, not yet claimed
        using (StandInServer server = SignIn(ArmyFlag(3, "{ \"taskId\": 350101, \"progress\": 1, \"receiveProgress\": 0 }")))
        {
            Click("btn_012_ArmyFlag");
            Assert.True(RunUntil(() => Open<ArmyFlagActivityMediator>() != null), "the army-flag activity did not open");
            Assert.Equal("军团战旗", Text("lbl_title"));
            Assert.Equal("VIP3", Text("lbl_content3_num"));
            Assert.Equal(Language.GetTextByLanguageId(28), Text("lbl_get"));

            Click("btn_get");
            ReceiveAwardSendVo req = (ReceiveAwardSendVo)server.WaitFor(311005).Vo;
            Assert.Equal(3502, req.activityId);
            Assert.Equal(350101, req.taskId);
            Assert.True(RunUntil(() => Text("lbl_get") == Language.GetTextByLanguageId(26)), "the flag is not shown claimed");
        }
    }

    /// <summary>
    /// With help 2, the click weighs the role's gold against the unlock cost in the task's
    /// otherData. When short, a PopUpMediator shows the needed amount, btn_sure opens
    /// RechargeMediator, and the 200 wait proves no claim was sent.
    /// </summary>
    [Fact]
    public void ArmyFlagUnlockCostingMoreGoldThanThePlayerHasOffersTheRecharge()
    {
        // unlocking the tab costs 500 gold (the task's otherData), the role has 100
        string task = "{ \"taskId\": 350101, \"progress\": 0, \"receiveProgress\": 0, \"otherData\": \"1;500\" }";
        using (StandInServer server = SignIn(ArmyFlag(2, task)))
        {
            Click("btn_012_ArmyFlag");
            Assert.True(RunUntil(() => Open<ArmyFlagActivityMediator>() != null), "the army-flag activity did not open");
            Click("btn_get");
            Assert.True(RunUntil(() => Open<PopUpMediator>() != null), "no tip for too little gold");
            Assert.Contains("需要500元宝，元宝不足", Text("lbl_content"));
            Click("btn_sure");
            Assert.True(RunUntil(() => Open<RechargeMediator>() != null), "the recharge screen did not open");
            Assert.Null(server.WaitFor(311005, 200));
        }
    }

    /// <summary>
    /// The banner opens by itself after sign-in, with no menu click. The first sign-in leaves
    /// cb_tip unticked and the banner still appears on the second, where the box is ticked. A third
    /// sign-in must then show nothing.
    /// </summary>
    [Fact]
    public void AdBannerOpensAfterEachSignInUntilItsBoxIsTicked()
    {
        // an advertisement activity (type 41) with one banner, shown from 1970 to 2033
        string ad = "{ \"id\": 4101, \"actType\": 41, \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"nameChinese\": \"精彩活动\","
            + " \"acts\": [ { \"id\": 1, \"level\": \"1\", \"nameChinese\": \"桃园结义\", \"textChinese\": \"bg_ad_1;0\", \"details1\": \"0\","
            + " \"details2\": \"2000000000\", \"limit\": \"\", \"limit_det\": \"\" } ] }";
        // The ad activity has an empty task list, so only the act's own fields decide whether the
        // banner shows.
        string script = "{ \"replies\": { " + InsData(ad, "{ \"activityId\": 4101, \"tasks\": [] }") + " } }";
        try
        {
            foreach (bool tick in new[] { false, true })
            {
                using (SignIn(script))
                {
                    Assert.True(RunUntil(() => Open<AdvertisementMediator>() != null), "the banner did not open");
                    // ShownTexts collects the visible labels; the banner's act nameChinese must be
                    // among them.
                    Assert.Contains("桃园结义", ShownTexts());
                    if (tick)
                    {
                        Click("cb_tip");
                    }
                }
            }
            using (SignIn(script))
            {
                // The condition never holds, so RunUntil just runs the client for the full
                // 1-second limit, giving the banner time to appear if it would.
                RunUntil(() => false, 1f);
                Assert.Null(Open<AdvertisementMediator>());
            }
        }
        finally
        {
            // The ticked box's state is kept in LocalDataMgr, so the finally block mutes the
            // banner again even when an assertion fails midway, leaving it off for later sign-ins.
            LocalDataMgr.Ins.SetAdvertisementMute(true);
        }
    }

    /// <summary>
    /// After the day's normal claim, the button switches to the VIP-claim label rather than a plain
    /// claimed one, since the VIP part is still unclaimed.
    /// </summary>
    [Fact]
    public void DailySignInClaimsTodayAndLeavesTheVipDouble()
    {
        // seven-day sign-in (type 5): day 1 signed, not claimed; its VIP double needs VIP 1 (the role is VIP 0)
        string act = "{ \"id\": 501, \"actType\": 5, \"startTime\": \"now\", \"stopTime\": \"now+604800\", \"nameChinese\": \"七日签到\", \"desID\": \"\", \"param1\": \"1000001\", \"param2\": \"100\","
            + " \"rewardConfigs\": [ { \"taskId\": 1, \"requirement\": \"1\", \"ids\": [1000001], \"nums\": [50] } ] }";
        // Empty otherData is sent as given.
        string tasks = "{ \"activityId\": 501, \"otherData\": \"\", \"tasks\": [ { \"taskId\": 1, \"progress\": 1, \"receiveProgress\": 0 } ] }";
        using (StandInServer server = SignIn("{ \"replies\": { " + DboData(act, tasks) + ", " + Claimed(501, 1) + " } }"))
        {
            Click("btn_003_sign");
            Assert.True(RunUntil(() => Open<SignMediator>() != null), "the sign-in screen did not open");
            Assert.Equal("七日签到", Text("lbl_title"));
            Assert.Equal("领取", Text("lbl_btn_name"));

            Click("btn_task_state");
            ReceiveAwardSendVo req = (ReceiveAwardSendVo)server.WaitFor(311005).Vo;
            Assert.Equal(501, req.activityId);
            Assert.Equal(1, req.taskId);
            Assert.True(RunUntil(() => Text("lbl_btn_name") == "VIP领取"), "the day is not shown claimed with the VIP double left");
        }
    }

    [Fact]
    public void MonthlyLoginSignsTodayAndMarksItSigned()
    {
        // nothing signed this month yet; the month's days (Signmonthly) give gold, 10 a day of the month
        string month = "\"monthLoginmesssVo\": { \"hadSignDayList\": [], \"dayReSignTimes\": 0, \"acSignRewardIndex\": -1 }";
        // Days are encoded as month * 100 + day, e.g. March 7 gives 307; the request and the reply
        // use the same number.
        int today = DateTime.Now.Month * 100 + DateTime.Now.Day;
        string signed = "\"311009\": [ { \"protocol\": 311010, \"fields\": { \"dayOfMonth\": " + today + ", \"resource\": { }, \"items\": [], \"resign\": 0 } } ]";
        using (StandInServer server = SignIn("{ \"replies\": { " + PlayerData(month) + ", " + signed + " } }"))
        {
            Click("btn_015_MonthLogin");
            Assert.True(RunUntil(() => Open<MonthLoginMediator>() != null), "the monthly sign-in did not open");
            // spl_item holds one row per day of the current month, counted from DaysInMonth.
            IList<BaseComponentView> days = Find("spl_item").Items;
            Assert.Equal(DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month), days.Count);
            // Rows are indexed from 0, so today's row sits at Day - 1.
            BaseComponentView day = days[DateTime.Now.Day - 1];
            // Each row's gold reads 10 times its day, e.g. day 7 shows 70.
            Assert.Equal((10 * DateTime.Now.Day).ToString(), day.panel.GetCom<CLabel>("(Label)lbl_item_num").Text);
            Assert.False(day.panel.GetCom("(Sprite)sp_had_sign").Go.activeSelf);

            // The row's button is clicked through UICamera on its own GameObject, and
            // UICamera.Click must return true for the click to count.
            Assert.True(UICamera.Click(day.panel.GetCom("(Button)btn_item_border").Go));
            Assert.Equal(today, ((MonthLoginReqSendVo)server.WaitFor(311009).Vo).dayOfMonth);
            Assert.True(RunUntil(() => day.panel.GetCom("(Sprite)sp_had_sign").Go.activeSelf), "today is not shown signed");
        }
    }

    [Fact]
    public void ThreeDaysSignedClaimTheFirstAccumulatedRewardAndShowTheNext()
    {
        // days 1-3 of this month signed: the first accumulated reward (SignAccumulate 0, 3 days) is ready, the next needs 7;
        // the next one's gold, tapped, tells what the role holds (80)
        int month = DateTime.Now.Month * 100;
        // hadSignDayList uses the same month * 100 + day encoding, e.g. 301, 302, 303 in March.
        string signed = "\"monthLoginmesssVo\": { \"hadSignDayList\": [" + (month + 1) + ", " + (month + 2) + ", " + (month + 3) + "],"
            + " \"dayReSignTimes\": 0, \"acSignRewardIndex\": 0 }";
        // The reply's awardId is 1, while the request must carry 0, the index of the reward being
        // claimed.
        string claimed = "\"311011\": [ { \"protocol\": 311012, \"fields\": { \"awardId\": 1, \"resource\": { }, \"items\": [] } } ]";
        // Enter(Role(gold: 80)) sets the role's gold, which the item tip later shows.
        using (StandInServer server = SignIn("{ \"replies\": { " + Enter(Role(gold: 80)) + ", " + PlayerData(signed) + ", " + claimed + " } }"))
        {
            Click("btn_015_MonthLogin");
            Assert.True(RunUntil(() => Open<MonthLoginMediator>() != null), "the monthly sign-in did not open");
            // A reached target gives the count and the "/3" separate colour tags.
            Assert.Equal("[2AF00F]3[-][FDC500]/3[-]", Text("lbl_progress"));
            Assert.Equal("50", Find("spl_accumulate_reward").Items[0].panel.GetCom<CLabel>("(Label)lbl_item_num").Text);
            Click("btn_get_reward");
            Assert.Equal(0, ((ReceiveAccSignAwardReqSendVo)server.WaitFor(311011).Vo).awardId);
            // After the claim the progress reads 3/7 under a single tag, and the first row now
            // shows the next reward's 100.
            Assert.True(RunUntil(() => Text("lbl_progress") == "[FDC500]3/7[-]"), "the next reward is not shown");
            Assert.Equal("100", Find("spl_accumulate_reward").Items[0].panel.GetCom<CLabel>("(Label)lbl_item_num").Text);
            // The claim button disappears because 3 signed days do not reach the next target of 7.
            Assert.Null(Find("btn_get_reward"));
            Assert.True(UICamera.Click(Find("spl_accumulate_reward").Items[0].panel.GetCom("(Button)btn_item_border").Go));
            Assert.True(RunUntil(() => Open<ItemInfoMediator>() != null), "the gold's tip did not open");
            // The gold's tip shows the role's current holding (80), not the reward's amount.
            Assert.Equal(("元宝", "80"), (Text("lbl_item_name"), Text("lbl_item_num")));
        }
    }

    [Fact]
    public void GiftCodeIsSentFromTheActivitiesAndItsSilverIsAdded()
    {
        // a gift-code activity (type 23, ui type 5) among the activities; the code gives 100 silver
        string act = "{ \"id\": 2301, \"actType\": 23, \"uiType\": 5, \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"nameChinese\": \"礼包码\", \"desID\": \"\" }";
        // The reply carries the whole role, so lbl_coin_num must show its coin value 5100 after
        // redemption.
        string redeemed = "\"323000\": [ { \"protocol\": 323001, \"fields\": { \"resource\": { \"role\": " + Role(1, coin: 5100) + " }, \"items\": [] } } ]";
        using (StandInServer server = SignIn("{ \"replies\": { " + DboData(act, "") + ", " + redeemed + " } }"))
        {
            Click("btn_005_activity");
            Assert.True(RunUntil(() => Open<ActivityMediator>() != null), "the activities did not open");
            // The code is typed into input_code_num on the activities screen; both it and the
            // activity id travel in cdkReqSendVo.
            Type("input_code_num", "VIP888");
            Click("btn_giftBagCode");
            cdkReqSendVo req = (cdkReqSendVo)server.WaitFor(323000).Vo;
            Assert.Equal(2301, req.activityId);
            Assert.Equal("VIP888", req.cdk);
            Assert.True(RunUntil(() => Text("lbl_coin_num") == "5100"), "the silver is not added");
        }
    }

    [Fact]
    public void FacebookShareShowsTheRewardAndClaimsIt()
    {
        // the Facebook activity (type 40) rewards 50 gold (item 1000001) for a share
        string act = "{ \"id\": 4001, \"actType\": 40, \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"desID\": \"\","
            + " \"rewardConfigs\": [ { \"taskId\": 1, \"ids\": [1000001], \"nums\": [50] } ] }";
        // The single task carries no progress fields; the share button claims it directly.
        string tasks = "{ \"activityId\": 4001, \"otherData\": \"\", \"tasks\": [ { \"taskId\": 1 } ] }";
        using (StandInServer server = SignIn("{ \"replies\": { " + DboData(act, tasks) + ", " + Claimed(4001, 1) + " } }"))
        {
            Click("btn_014_FaceBook");
            Assert.True(RunUntil(() => Open<FaceBookMediator>() != null), "the Facebook screen did not open");
            // The 50 in the title comes from the reward config's nums for item 1000001.
            Assert.Equal("分享到Facebook即可获得50元宝", Text("lbl_title"));

            Click("btn_share");
            ReceiveAwardSendVo req = (ReceiveAwardSendVo)server.WaitFor(311005).Vo;
            Assert.Equal(4001, req.activityId);
            Assert.Equal(1, req.taskId);
            // The screen is already closed by the time the claim request arrives, so this is
            // checked without waiting for the reply.
            Assert.Null(Open<FaceBookMediator>());
        }
    }

    /// <summary>
    /// btn_state starts the survey; each question is answered by btn_select then btn_right. After
    /// question 3 all answers go out as one string in 328003, the contact form replaces
    /// go_Start_End, its inputs go in 328005, and only then does btn_state send the claim 311005.
    /// </summary>
    [Fact]
    public void QuestionnaireIsAnsweredThenTheContactIsSentAndTheRewardOffered()
    {
        // the questionnaire (type 25) from question 1 (param1), not started (receiveProgress 0); its texts are ActivityDescribe 3007
        string act = "{ \"id\": 2501, \"actType\": 25, \"startTime\": \"now\", \"stopTime\": \"now+86400\", \"desID\": \"3007\", \"param1\": \"1\","
            + " \"rewardConfigs\": [ { \"taskId\": 1, \"ids\": [1000001], \"nums\": [20] } ] }";
        string tasks = "{ \"activityId\": 2501, \"otherData\": \"\", \"tasks\": [ { \"taskId\": 1, \"progress\": 0, \"receiveProgress\": 0 } ] }";
        string replies = "\"328003\": [ { \"protocol\": 328004, \"fields\": { \"activityid\": 2501 } } ],"
            + " \"328005\": [ { \"protocol\": 328006, \"fields\": { \"activityid\": 2501 } } ]";
        using (StandInServer server = SignIn("{ \"replies\": { " + DboData(act, tasks) + ", " + replies + " } }"))
        {
            Click("btn_questionnaire");
            Assert.True(RunUntil(() => Open<QuestionnaireMediator>() != null), "the questionnaire did not open");
            // The start tip's text comes from ActivityDescribe 3007, named by desID.
            Assert.Equal("完成问卷调查即可领取奖励", Text("lbl_startEnd_tip"));
            Click("btn_state");
            // each question's first answer, then on: 1 -> 2 -> 3, whose answers end it
            foreach (string question in new[] { "1.您玩三国题材的游戏多久了？", "2.您最喜欢哪些玩法？（最多选三项）", "3.您会向朋友推荐本游戏吗？" })
            {
                // The question texts also come from desID 3007, starting at question 1 as param1
                // says.
                Assert.Equal(question, Text("lbl_do_exercise_title"));
                Click("btn_select");
                Click("btn_right");
            }
            string answers = ((SubmitQuestionReqSendVo)server.WaitFor(328003).Vo).question;
            // The match is on exact JSON text, so field order and spacing in the serialized answer
            // matter; question 3's record has next 0, which ends the survey.
            Assert.Contains("{\"quid\":3,\"answer\":[1],\"other\":null,\"pro\":2,\"next\":0}", answers);
            // The form must both appear and replace the start panel before the contact fields are
            // typed.
            Assert.True(RunUntil(() => Find("go_contact_way") != null && Find("go_Start_End") == null), "no contact form");

            Type("input_contact_content", "iPhone");
            Type("input_phone", "13800000000");
            Type("input_QQ", "10001");
            Type("input_mail", "a@b.c");
            Click("btn_right");
            SubmitContactReqSendVo contact = (SubmitContactReqSendVo)server.WaitFor(328005).Vo;
            // The five sent fields are compared as one tuple, so a mismatch reports all of them
            // together.
            Assert.Equal((2501, "iPhone", "13800000000", "10001", "a@b.c"), (contact.activityid, contact.equipment, contact.phone, contact.qq, contact.suggest));

            // Once the contact reply arrives, the start panel returns with the reward offer.
            Assert.True(RunUntil(() => Find("go_contact_way") == null && Find("go_Start_End") != null), "the reward is not offered");
            Click("btn_state");
            ReceiveAwardSendVo claim = (ReceiveAwardSendVo)server.WaitFor(311005).Vo;
            Assert.Equal(2501, claim.activityId);
            Assert.Equal(1, claim.taskId);
        }
    }
}
