/*
 * Drives the client through the bag, the black market, the garrison, the mail, a rival's details,
 * the world map and the alliance, each test signing in with a JSON script. A script's "replies"
 * map a request protocol to the reply protocol and fields sent back, and its "pushes" hold named
 * messages that are sent only when the test calls server.Push with that name. Each test clicks
 * named widgets, reads back the request the client sent with server.WaitFor, and uses RunUntil to
 * poll for the screen or text the reply should bring. Times are strings such as "now" or
 * "now-9000", counted in seconds.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;
using static Play;

// The bag, the black market, the garrison, the mail, other players' details, the world map, the alliance,
// each along a player's path from the main city.
[Collection("Game")]
public class BagGarrisonMailAndWorldMapTests
{
    // a level 30 role in a world of level 20 (the garrison opens at 25 and 20)
    static readonly string ROLE = Role(30, worldLevel: 20);

    // 关羽 (type 21101, Leader.ab 2110100), owned, in no team
    const string GUANYU = "{ \"type\": 21101, \"leaderId\": 2110100, \"roleid\": 20001, \"loyal\": 0, \"grantState\": 0, \"strongRate\": 0.5,"
        + " \"hp\": 1000, \"attack\": 200, \"defense\": 100, \"commander\": 50, \"courage\": 10, \"maxLoyal\": 100,"
        + " \"equipArr\": [0, 0, 0, 0], \"state\": 0, \"isExist\": true }";

    // the server pushes those chests ("push chest"); opening one leaves one less and gives that award
    static string Chests(int itemId, int count, int awardId, int awardNum)
    {
        // Worked: Chests(1060001, 2, 1000001, 500) pushes 2 of item 1060001, and the reply to the
        // 317001 open request sets the count to 1 and awards 500 of 1000001; a count of 0 would
        // make the reply's count -1.
        return "{ \"pushes\": { \"chest\": [ { \"protocol\": 308011, \"fields\": { \"resource\": { \"items\": [ { \"itemid\": " + itemId
            + ", \"roleid\": 20001, \"itemNum\": " + count + " } ] } } } ] }, \"replies\": { \"317001\": [ { \"protocol\": 317002, \"fields\": {"
            + " \"resource\": { \"items\": [ { \"itemid\": " + itemId + ", \"roleid\": 20001, \"itemNum\": " + (count - 1) + " } ] },"
            + " \"awards\": [ { \"itemId\": " + awardId + ", \"itemNum\": " + awardNum + " } ] } } ] } }";
    }

    // the bag: a chest the server pushed is on the props page; "use" opens one, the reward floats up, the count drops
    [Fact]
    public void BagShowsAChestAndUsingItOpensOneForItsReward()
    {
        using (StandInServer server = SignIn(Chests(1060001, 2, 1000001, 500)))
        {
            // The chest reaches the client only on this push, so nothing is in the bag until then.
            server.Push("chest");
            // Waiting for ItemData to hold the chest before the bag is opened means the props page
            // is built with the chest in it.
            Assert.True(RunUntil(() => ItemData.Ins.GetItem(1060001) != null), "the chest did not arrive");
            Assert.True(RunUntil(() => Find("btn_backpack") != null), "no bag button");
            Click("btn_backpack");
            Assert.True(RunUntil(() => Open<BagMediator>() != null), "the bag did not open");
            // The name and tip do not come from the script, which gives only the item's id and
            // count.
            Assert.Equal("青铜宝箱", Text("lbl_item_name"));
            Assert.Equal("打开可获得元宝", Text("lbl_item_tip"));
            // 2 is the pushed itemNum.
            Assert.Equal("2", Text("lbl_item_num"));

            Click("btn_use");
            // The Vo of the request for protocol 317001 is cast to the open-chest request, to
            // check that one chest of this id was asked for.
            OpenTreasureChestsReqSendVo open = (OpenTreasureChestsReqSendVo)server.WaitFor(317001).Vo;
            Assert.Equal(1060001, open.id);
            Assert.Equal(1, open.num);
            // Award id 1000001 shows as 元宝, and 500 is the reply's award number.
            Assert.True(RunUntil(() => ShownTexts().Contains("元宝 + 500")), "no reward tip");
            // The count goes from 2 to 1 through the reply's resource items, which carry count -
            // 1.
            Assert.Equal("1", Text("lbl_item_num"));
        }
    }

    // a chest of choice (自选宝箱, type 6 subType 3): "use" lists its rewards; the third one picked, "OK" opens it for that one
    [Fact]
    public void ChestOfChoiceOpensForThePickedReward()
    {
        // Worked: one chest of 1060101, whose open reply awards 5000 of 1000003 and leaves 0.
        using (StandInServer server = SignIn(Chests(1060101, 1, 1000003, 5000)))
        {
            server.Push("chest");
            Assert.True(RunUntil(() => ItemData.Ins.GetItem(1060101) != null), "the chest did not arrive");
            Click("btn_backpack");
            Assert.True(RunUntil(() => Open<BagMediator>() != null && Text("lbl_item_name") == "自选宝箱"), "the chest is not in the bag");
            Click("btn_use");
            Assert.True(RunUntil(() => Open<BagSelectBoxRewardMediator>() != null), "the rewards to pick from did not open");
            IList<BaseComponentView> rewards = Find("spl_item").Items;
            // The four names come in this order although the script names no rewards.
            Assert.Equal(new[] { "元宝", "银两", "粮草", "兵书" }, rewards.Select(r => r.panel.GetCom<CLabel>("(Label)lbl_box_name").Text));
            // Each row has its own btn_select, so the third row's button is clicked through its
            // own component.
            Assert.True(UICamera.Click(rewards[2].panel.GetCom("(Button)btn_select").Go));
            Click("btn_sure");
            OpenTreasureChestsReqSendVo open = (OpenTreasureChestsReqSendVo)server.WaitFor(317001).Vo;
            // num is 2 here, the zero-based index of the third reward picked, not a number of
            // chests.
            Assert.Equal((1060101, 2), (open.id, open.num));
            // The picker closes once the open request has been sent.
            Assert.True(RunUntil(() => Open<BagSelectBoxRewardMediator>() == null), "the rewards did not close");
        }
    }

    // the black market: challenged on an expedition, the player accepts; the tavern keeper offers wine, buying sends the order
    [Fact]
    public void AcceptingAChallengeOffersWineAndBuyingItAddsOne()
    {
        // The "wine" push gives one 烈酒 (1010101); the "challenged" push brings 刘备's challenge at
        // expedition state 2, and the reply to the accept request 315005 sets state 4. The buy
        // reply raises the count to 2 and reports one item bought.
        string script = @"{
          ""pushes"": {
            ""wine"": [ { ""protocol"": 308011, ""fields"": { ""resource"": { ""items"": [ { ""itemid"": 1010101, ""roleid"": 20001, ""itemNum"": 1 } ] } } } ],
            ""challenged"": [ { ""protocol"": 308022, ""fields"": {
                ""defier"": { ""name"": ""刘备"", ""level"": 12, ""fp"": 3400, ""winCount"": 2, ""roleid"": 20002, ""serverid"": 1 },
                ""ei"": { ""canexpedcount"": 1, ""maxProgress"": 100, ""state"": 2, ""refreshTime"": ""now"", ""stateChangeTime"": ""now+60"" } } } ] },
          ""replies"": {
            ""315005"": [ { ""protocol"": 315006, ""fields"": { ""ei"": { ""canexpedcount"": 1, ""maxProgress"": 100, ""state"": 4, ""refreshTime"": ""now"", ""stateChangeTime"": ""now+60"" } } } ],
            ""327001"": [ { ""protocol"": 327002, ""fields"": {
                ""resource"": { ""items"": [ { ""itemid"": 1010101, ""roleid"": 20001, ""itemNum"": 2 } ] }, ""item"": { ""itemId"": 1010101, ""itemNum"": 1 } } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            server.Push("wine");
            Assert.True(RunUntil(() => ItemData.Ins.GetItem(1010101) != null), "the wine did not arrive");
            server.Push("challenged");
            Assert.True(RunUntil(() => Open<ExpeditionAcceptMediator>() != null), "the challenge did not show");
            // The name comes from the pushed defier.
            Assert.Equal("刘备", Text("lbl_role_name"));

            Click("btn_accept");
            // Accepting sends 315005, and the wine offer opens only after that.
            Assert.NotNull(server.WaitFor(315005));
            Assert.True(RunUntil(() => Open<DialogPopUpMediator>() != null), "no wine offer");
            // The colour tags stay in the text; 曹操 is the signed-in player, not the challenger 刘备.
            Assert.Equal("[fdc500]曹操[-]将军，饮一杯[fdc500]烈酒[-]再上阵吧！", Text("lbl_content"));
            // The cost 50 is not in the script.
            Assert.Equal("50", Text("lbl_cost_num"));

            Click("btn_sure");
            BuyReqSendVo buy = (BuyReqSendVo)server.WaitFor(327001).Vo;
            Assert.Equal(1010101, buy.id);
            // One wine of 1010101 is ordered.
            Assert.Equal(1, buy.count);
            Assert.True(RunUntil(() => ShownTexts().Contains("烈酒 + 1")), "no tip for the wine");
            // 2 is the reply's resource itemNum for 1010101.
            Assert.Equal(2, ItemData.Ins.GetItem(1010101).messageVo.itemNum);
        }
    }

    // the garrison: an empty post takes 关羽 for the first duration; the server's team shows him guarding it
    [Fact]
    public void GarrisonSendsAGeneralToAnEmptyPostAndShowsHimGuarding()
    {
        // Enter(ROLE, ...) puts 关羽 as the only general and no guardInfos into the sign-in reply,
        // so every post is empty; the 307057 reply returns the same ROLE with 关羽 at post 0 for
        // 7200 seconds (2 hours).
        string script = "{ \"replies\": { " + Enter(ROLE, ", \"generals\": [" + GUANYU + "], \"guardInfos\": []") + ","
            + " \"307057\": [ { \"protocol\": 307058, \"fields\": { \"role\": " + ROLE + ","
            + " \"team\": [ { \"index\": 0, \"generalType\": 21101, \"startGuardTime\": \"now\", \"guardTimeDuration\": 7200 } ] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Assert.True(RunUntil(() => Find("btn_guard") != null), "no garrison button");
            // btn_guard is clicked three times, each after a different window has opened: the
            // city's garrison button, the first post's button, then the send button.
            Click("btn_guard");
            Assert.True(RunUntil(() => Open<GuardMediator>() != null), "the garrison did not open");
            Click("btn_guard");    // the first post's
            Assert.True(RunUntil(() => Open<GuardGeneralMediator>() != null), "the general list did not open");
            // 关羽 is the only general Enter gives.
            Assert.Equal("关羽", Text("lbl_general_name"));

            Click("btn_guard");    // send him
            AddGuardGeneralSendVo add = (AddGuardGeneralSendVo)server.WaitFor(307057).Vo;
            Assert.Equal(21101, add.generalType);
            // Post 0 is the first post; timeIndex 1 is sent for the first duration.
            Assert.Equal(0, add.position);
            Assert.Equal(1, add.timeIndex);
            // The wait covers both the list closing and a recall button showing, which shows that
            // the post now holds a general.
            Assert.True(RunUntil(() => Open<GuardGeneralMediator>() == null && Find("btn_recall") != null), "the post does not show him guarding");
            Assert.Equal("关羽", Text("lbl_general_name"));
        }
    }

    // the garrison's cost is grain: without enough the player is asked to go and levy some, and nothing is sent
    [Fact]
    public void GarrisonWithoutEnoughGrainIsRefused()
    {
        // Replace lowers the grain to 100 only if Enter's JSON contains exactly "food": 3000.
        string script = "{ \"replies\": { " + Enter(ROLE, ", \"generals\": [" + GUANYU + "], \"guardInfos\": []").Replace("\"food\": 3000", "\"food\": 100") + " } }";
        using (StandInServer server = SignIn(script))
        {
            Assert.True(RunUntil(() => Find("btn_guard") != null), "no garrison button");
            Click("btn_guard");
            Assert.True(RunUntil(() => Open<GuardMediator>() != null), "the garrison did not open");
            Click("btn_guard");
            Assert.True(RunUntil(() => Open<GuardGeneralMediator>() != null), "the general list did not open");
            string cost = Text("lbl_guard_cost");
            // The cost is read from the screen, so the test only needs it to be more than the 100
            // grain.
            Assert.True(int.Parse(cost) > 100, "the cost " + cost + " is within the grain");

            Click("btn_guard");
            // The question repeats that same cost.
            Assert.True(RunUntil(() => ShownTexts().Exists(t => t.Contains("需要" + cost + "粮食，粮食不足，是否前往祭祀征收？"))), "no lack-of-grain question");
            // The second argument limits the wait; null means no garrison order was sent.
            Assert.Null(server.WaitFor(307057, 300));
        }
    }

    // the garrison's awards by the general's quality (Guard.ab): 关羽 (purple) 2.5 hours in, 张飞 (orange) 4.5 hours in
    [Fact]
    public void GarrisonAwardsGrowWithTheGeneralsQualityAndTime()
    {
        // The first Replace already turns leaderId 2110100 into 2110200, because it contains
        // 21101; the second finds nothing, and 张飞 ends with type 21102 and leaderId 2110200.
        string zhangFei = GUANYU.Replace("21101", "21102").Replace("2110100", "2110200");
        // Worked: 关羽 started 9000 s ago (2.5 h) of 14400 s (4 h); 张飞 started 16200 s ago (4.5 h)
        // of 28800 s (8 h).
        string guards = ", \"guardInfos\": [ { \"index\": 0, \"generalType\": 21101, \"startGuardTime\": \"now-9000\", \"guardTimeDuration\": 14400 },"
            + " { \"index\": 1, \"generalType\": 21102, \"startGuardTime\": \"now-16200\", \"guardTimeDuration\": 28800 } ]";
        using (StandInServer server = SignIn("{ \"replies\": { " + Enter(ROLE, ", \"generals\": [" + GUANYU + ", " + zhangFei + "]" + guards) + " } }"))
        {
            Assert.True(RunUntil(() => Find("btn_guard") != null), "no garrison button");
            Click("btn_guard");
            // Waiting for row 1's award button means both rows are built before row 0 is clicked.
            Assert.True(RunUntil(() => Open<GuardMediator>() != null && Item("grid_guard", 1, "btn_general_award").Go.activeInHierarchy), "no awards to show");
            Assert.True(UICamera.Click(Item("grid_guard", 0, "btn_general_award").Go));
            Assert.True(RunUntil(() => Open<GuardAwardMediator>() != null), "关羽's awards did not open");
            Assert.NotEqual("0", ItemTexts("spl_award", "lbl_item_num")[0]);    // the lord's exp at the role's rate (100%)
            // 25 = 10 merit an hour × 2.5 hours.
            Assert.Equal("25", ItemTexts("spl_award", "lbl_item_num")[1]);    // then merit: 10 an hour
            // 关羽's 2.5 hours pass the 2-hour mark once, so one chest.
            Assert.Equal(new[] { "1" }, ItemTexts("spl_award_probably", "lbl_item_num"));    // a chest after 2 hours
            Click("btn_close");

            Assert.True(UICamera.Click(Item("grid_guard", 1, "btn_general_award").Go));
            Assert.True(RunUntil(() => Open<GuardAwardMediator>() != null), "张飞's awards did not open");
            // 54 = 12 an hour × 4.5 hours.
            Assert.Equal("54", ItemTexts("spl_award", "lbl_item_num")[1]);    // 12 an hour
            // 张飞's 4.5 hours pass the 4-hour mark.
            Assert.Equal(new[] { "2", "5" }, ItemTexts("spl_award_probably", "lbl_item_num"));    // two chests and 5 iron after 4 hours
        }
    }

    // the mail: a pushed mail is listed; reading it marks it read, taking its attachment floats the gold up
    [Fact]
    public void MailIsReadAndItsAttachmentTaken()
    {
        // The fields every copy shares, so the id 9001, title and content match across the push
        // and both replies.
        string mail = "\"id\": 9001, \"sendTime\": \"now\", \"receiveTime\": \"now\", \"title\": \"开服奖励\", \"content\": \"主公，请收下薄礼。\"";
        // The copies differ only in attachment and emailState: pushed at 2, 1 in the read reply
        // 310008, and 3 with an empty attachment in the take reply 310006.
        string script = "{ \"pushes\": { \"mail\": [ { \"protocol\": 308005, \"fields\": { \"mail\": { " + mail + ", \"adjunctContent\": \"1000001|200\", \"emailState\": 2 } } } ] },"
            + " \"replies\": {"
            + " \"310007\": [ { \"protocol\": 310008, \"fields\": { \"mail\": { " + mail + ", \"adjunctContent\": \"1000001|200\", \"emailState\": 1 } } } ],"
            + " \"310005\": [ { \"protocol\": 310006, \"fields\": { \"mails\": [ { " + mail + ", \"adjunctContent\": \"\", \"emailState\": 3 } ],"
            + " \"showItems\": [ { \"itemId\": 1000001, \"itemNum\": 200 } ] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            server.Push("mail");
            Assert.True(RunUntil(() => EmailData.Ins.GetEmail(9001) != null), "the mail did not arrive");
            Click("btn_email");
            Assert.True(RunUntil(() => Open<EmailMediator>() != null), "the mail box did not open");
            // The title comes from the pushed mail.
            Assert.Equal("开服奖励", Text("lbl_email_title"));

            // Clicking the row opens the mail and sends 310007 with its id.
            Click("cb_email");
            Assert.Equal(9001, ((EmailChangeStatSendVo)server.WaitFor(310007).Vo).emailId);
            Assert.Equal("主公，请收下薄礼。", Text("lbl_info_read_content"));
            // emailState 1 comes only from the 310007 reply.
            Assert.True(RunUntil(() => EmailData.Ins.GetEmail(9001).messageVo.emailState == 1), "not marked read");

            Click("btn_info_get");
            ReceiveEmailsSendVo take = (ReceiveEmailsSendVo)server.WaitFor(310005).Vo;
            Assert.Equal(1, take.type);
            Assert.Equal(9001, take.emailId);
            // The 200 of 1000001 comes from the reply's showItems and shows as 元宝, as in the bag.
            Assert.True(RunUntil(() => ShownTexts().Contains("元宝 + 200")), "no tip for the gold");
            // The get button is gone after the reply, whose mail has an empty adjunctContent.
            Assert.Null(Find("btn_info_get"));
        }
    }

    // another player's details: from the expedition's rivals, his role (with his generals), then one general
    [Fact]
    public void ExpeditionRivalShowsHisDetailsAndHisGeneral()
    {
        // guanyu is shared by the role detail's generalDetail and the general reply, so both
        // screens show the same 关羽 with attack 260.
        string guanyu = "\"type\": 21101, \"leaderId\": 2110100, \"attack\": 260, \"defense\": 130, \"commander\": 55, \"courage\": 12, \"fightPoint\": 4200, \"hp\": 1500";
        // Enter(ROLE) with no extras, plus PlayerData giving an expedition at state 0; 315001
        // lists 刘备 of camp 2 on server 1.
        string script = "{ \"replies\": { " + Enter(ROLE) + ", "
            + PlayerData("\"ei\": { \"canexpedcount\": 1, \"maxProgress\": 100, \"state\": 0, \"refreshTime\": \"now\", \"stateChangeTime\": \"now\" }") + ","
            + " \"315001\": [ { \"protocol\": 315002, \"fields\": { \"players\": [ { \"name\": \"刘备\", \"level\": 28, \"fp\": 4200, \"roleid\": 20002, \"serverid\": 1, \"camp\": 2 } ] } } ],"
            + " \"301027\": [ { \"protocol\": 301028, \"fields\": { \"detail\": { \"roleid\": 20002, \"rolename\": \"刘备\", \"level\": 28, \"vipLevel\": 2,"
            + " \"imageId\": 2, \"camp\": 2, \"generalDetail\": [ { " + guanyu + " } ] } } } ],"
            + " \"301031\": [ { \"protocol\": 301032, \"fields\": { \"general\": { " + guanyu + " } } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Assert.True(RunUntil(() => Find("btn_expedition") != null), "no expedition button");
            Click("btn_expedition");
            Assert.True(RunUntil(() => Open<ExpeditionMediator>() != null && Find("btn_role") != null), "no rival listed");
            Click("btn_role");
            // roleid and serverid are those of the rival in the 315001 reply.
            GetRoleDetailSendVo ask = (GetRoleDetailSendVo)server.WaitFor(301027).Vo;
            Assert.Equal(20002, ask.roleid);
            Assert.Equal(1, ask.serverid);
            Assert.True(RunUntil(() => Open<RoleIntroMediator>() != null), "his details did not open");
            Assert.Equal("刘备", Text("lbl_role_name"));
            // Camp 2 shows as 蜀.
            Assert.Equal("蜀", Text("lbl_role_camp"));
            Assert.Equal("关羽", Text("lbl_general_name"));

            Click("btn_general");
            GetGeneralDetailSendVo general = (GetGeneralDetailSendVo)server.WaitFor(301031).Vo;
            Assert.Equal(20002, general.roleid);
            // generalType 21101 comes from the detail's generalDetail.
            Assert.Equal(21101, general.generalType);
            Assert.True(RunUntil(() => Open<GeneralIntroMediator>() != null), "the general's details did not open");
            Assert.Equal("关羽", Text("lbl_strategic_info_name"));
            // 260 is guanyu's attack in the general reply, not GUANYU's 200.
            Assert.Equal("260", Text("lbl_role_atk"));
        }
    }

    // the world map (the sign-in's towns): each capital counts its camp's towns; clicking a town asks for its
    // information and shows the town's window with its region
    [Fact]
    public void ClickingATownOnTheWorldMapShowsItsInformation()
    {
        // Only the 307035 city-info reply is scripted; the towns on the map come with the sign-in.
        string script = "{ \"replies\": { \"307035\": [ { \"protocol\": 307036, \"fields\": { \"cityInfo\": { \"cityid\": 201010,"
            + " \"castellanRolename\": \"刘备\", \"pepole\": 35, \"hp\": 8000, \"maxhp\": 10000, \"canEnter\": true } } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            TownComponent town = null;
            // town is set inside the lambda through TryGetValue's out parameter and is used below
            // once the wait returns true.
            Assert.True(RunUntil(() => Open<WorldMapMediator>() != null && Open<WorldMapMediator>().dicTownId_View.TryGetValue(201010, out town)), "no 成都 on the map");
            // 301010 is 建业, whose count of 3 comes from the sign-in towns.
            Assert.True(RunUntil(() => Open<WorldMapMediator>().dicTownId_View[301010].lbl_town_own_num.Text == "吴国城池：3"), "建业 does not count its towns");
            Assert.True(UICamera.Click(town.btn_twon_icon.Go));
            Assert.Equal(201010, ((GetCityInfoSendVo)server.WaitFor(307035).Vo).cityId);
            Assert.True(RunUntil(() => Open<WorldTownInfoMediator>() != null), "the town's window did not open");
            // The 太守 and 人数 lines below show the reply's castellanRolename and pepole, 35.
            Assert.Equal("成都·益州", Text("lbl_city_name_title"));
            Assert.Equal("太守：刘备", Text("lbl_name_txt"));
            Assert.Equal("人数：35", Text("lbl_people_num"));
        }
    }

    // the alliance: the world map's alliance button shows who is allied and how many towns they hold; then the world level
    [Fact]
    public void AllianceShowsTheAlliedCampsAndTheWorldLevel()
    {
        // Four cities, two for camp 1 and two for camp 2; the 307005 reply names camps 1 and 2 as
        // allied.
        string script = "{ \"replies\": { " + PlayerData("\"citys\": [ { \"cityid\": 101010, \"status\": 1, \"camp\": 1, \"towntap\": 1 },"
            + " { \"cityid\": 201010, \"status\": 1, \"camp\": 2, \"towntap\": 1 }, { \"cityid\": 101011, \"status\": 1, \"camp\": 1, \"towntap\": 3 },"
            + " { \"cityid\": 201011, \"status\": 1, \"camp\": 2, \"towntap\": 3 } ]") + ","
            + " \"307005\": [ { \"protocol\": 307006, \"fields\": { \"state\": 1, \"allianceCamps\": [1, 2] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            // 307005 is sent after sign-in with no click, so the test waits for it before opening
            // the alliance.
            Assert.NotNull(server.WaitFor(307005));
            Assert.True(RunUntil(() => AllianceData.Ins.curAlliance_Vo.state == 1), "the alliance did not arrive");
            Click("btn_alliance");
            Assert.True(RunUntil(() => Open<AliianceMediator>() != null), "the alliance did not open");
            // Camps 1 and 2 show as 魏蜀联盟.
            Assert.Equal("魏蜀联盟", Text("lbl_alliance_state"));
            // 4 matches the four cities of the allied camps; 40 is not in the script.
            Assert.Equal("4/40", Text("lbl_number_state"));
            Assert.Equal("世界等级1", Text("lbl_world_level"));

            Click("btn_world_level");
            Assert.True(RunUntil(() => Open<WorldLevelMediator>() != null), "the world level did not open");
            Assert.Equal("1", Text("lbl_world_level"));
        }
    }
}
