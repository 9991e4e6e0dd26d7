using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Play;

// Generals (info, upgrade, team, supply, fetter slots), handbook, recruitment, equipment.
[Collection("Game")]
public class GeneralsAndEquipmentTests
{
    // 关羽 (type 21101) as the server sends him (or another general of that type): leader id (Leader.ab row), owned (isExist)
    internal static string GuanYu(int leaderId = 2110100, string more = "", int type = 21101)
    {
        // `more` is spliced in after the fixed fields and before the closing brace, so it can
        // repeat a key such as loyal, equipArr, state or isExist. The tests expect the repeated
        // value to win, for example loyalty 20/100 after a reply with more ", \"loyal\": 20". The
        // default leader id 2110100 is the one the robbery push names.
        return "{ \"type\": " + type + ", \"leaderId\": " + leaderId + ", \"roleid\": 20001, \"loyal\": 0, \"grantState\": 0, \"strongRate\": 0.5,"
            + " \"hp\": 1000, \"attack\": 200, \"defense\": 100, \"commander\": 50, \"courage\": 10, \"maxLoyal\": 100,"
            + " \"equipArr\": [0, 0, 0, 0], \"state\": 0, \"isExist\": true" + more + " }";
    }

    // the enter reply as a level 30 role with these generals, an empty team and more fields
    static string EnterWith(string generals, string more = "")
    {
        // `more` is appended after the team with its own leading comma. The team has nine slots,
        // all 0, which the team test expects to be empty.
        return Enter(Role(30), ", \"generals\": [" + generals + "], \"team\": { \"generalTypes\": [0,0,0,0,0,0,0,0,0] }" + more);
    }

    // the main city's generals button -> the generals list -> that general's info
    static void OpenGeneralInfo(string name = "关羽")
    {
        Click("btn_general");
        // Waits for the first row as well as the mediator, because the rows are filled after the
        // screen opens.
        Assert.True(RunUntil(() => Open<GeneralTeamMediator>() != null && Item("spl_general", 0, "btn_general") != null), "the generals list did not open");
        // Finds the row whose lbl_general_name shows the given name. The name must be in the list
        // for the click below to reach a row.
        int index = Find("spl_general").Items.ToList().FindIndex(view => view.panel.Coms.Any(c => c.Go.name == "lbl_general_name" && ((CLabel)c).Text == name));
        Assert.True(UICamera.Click(Item("spl_general", index, "btn_general").Go));
        Assert.True(RunUntil(() => Open<GeneralInfoMediator>() != null), "the general's info did not open");
    }

    // the main city's generals button -> the generals list -> a general's info -> upgrade (302001), loyalty (302031)
    [Fact]
    public void GeneralInfoShowsTheGeneralUpgradesHimAndRaisesHisLoyalty()
    {
        LogUtil.isDebug = false;
        // Three of item 1030201, the count the loyalty tab shows as its gifts.
        string items = ", \"items\": [ { \"itemid\": 1030201, \"roleid\": 20001, \"itemNum\": 3 } ]";
        // Both replies send leader id 2110101 instead of 2110100. The loyalty reply repeats loyal
        // with 20, which the loyalty label then shows against maxLoyal 100.
        string script = "{ \"replies\": { " + EnterWith(GuanYu(), more: items) + ","
            + " \"302001\": [ { \"protocol\": 302002, \"fields\": { \"general\": " + GuanYu(2110101) + " } } ],"
            + " \"302031\": [ { \"protocol\": 302032, \"fields\": { \"general\": " + GuanYu(2110101, ", \"loyal\": 20") + " } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            OpenGeneralInfo();
            Assert.Equal("关羽", ((CLabel)Item("spl_general", 0, "lbl_general_name")).Text);
            Assert.Equal("关羽", Text("lbl_strategic_info_name"));
            // his attack with the lord's level bonus (PlayersLevel.ab, level 30)
            PlayersLevelConfigVo level = ConfigManager.Ins.Get<PlayersLevelConfigVo>(30);
            // The base attack 200 plus the level-30 row's atk from PlayersLevelConfigVo, or plus 0
            // if there is no row.
            Assert.Equal((200 + (level == null ? 0 : level.atk)).ToString(), Text("lbl_role_atk"));

            Click("cb_upgrade");
            // The next attack is read before upgrading, and after the 302002 reply the current
            // attack must show the same 240.
            Assert.Equal("240", Text("lbl_upgrade_next_atk"));
            Click("btn_upgrade");
            Assert.Equal(21101, ((GeneralUpgradeSendVo)server.WaitFor(302001).Vo).generalType);
            Assert.True(RunUntil(() => Text("lbl_upgrade_cur_atk") == "240"), "the upgrade did not show");

            Click("cb_loyal");
            // The item count 3 from the sign-in reply, not from a loyalty reply.
            Assert.Equal("3", Text("lbl_loyal_gift_num"));
            Click("btn_loyal");
            Assert.Equal(21101, ((GeneralAddLoyalsSendVo)server.WaitFor(302031).Vo).generalType);
            Assert.True(RunUntil(() => Text("lbl_loyal").Contains("20/100")), "the loyalty did not rise");
        }
    }

    // beside 关羽, the orange 张飞 takes the office seal (302003), then is relieved of it for gold (302005); the
    // server reports 关羽 robbed (308030): the main city's report names him and the robber
    [Fact]
    public void OfficeIsGrantedAndRelievedAndARobberyReported()
    {
        LogUtil.isDebug = false;
        // 张飞 reuses GuanYu's JSON with type 21102, leader id 2110200 and the given grantState.
        // Sign-in uses state 1, the grant reply 2, and the relieve reply 3.
        Func<int, string> zhangFei = state => GuanYu(2110200, ", \"grantState\": " + state, 21102);
        // One of item 1050101, the seal the grant uses.
        string seal = ", \"items\": [ { \"itemid\": 1050101, \"roleid\": 20001, \"itemNum\": 1 } ]";
        string script = "{ \"replies\": { " + EnterWith(GuanYu() + ", " + zhangFei(1), more: seal) + ","
            + " \"302003\": [ { \"protocol\": 302004, \"fields\": { \"general\": " + zhangFei(2) + " } } ],"
            + " \"302005\": [ { \"protocol\": 302006, \"fields\": { \"general\": " + zhangFei(3) + " } } ] },"
            + " \"pushes\": { \"robbed\": [ { \"protocol\": 308030, \"fields\": { \"general\": " + GuanYu(more: ", \"isExist\": false") + ","
            + " \"generalRobInfo\": { \"robbedGeneralId\": 2110100, \"robberName\": \"孙权\", \"robberCamp\": 3, \"robberIcon\": 1 } } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            OpenGeneralInfo("张飞");
            Click("btn_grant");
            Click("btn_sure");
            Assert.Equal(21102, ((GeneralGrantSendVo)server.WaitFor(302003).Vo).generalType);
            // Polls both the stored grantState from the 302004 reply and the announcement popup,
            // because the second btn_grant press must relieve him and not grant again.
            Assert.True(RunUntil(() => GeneralData.Ins.GetGeneral(21102).messageVo.grantState == 2 && Open<PopUpMediator>() != null), "the grant is not announced");
            Click("btn_ok");
            Click("btn_grant");
            // The second press asks to confirm a 50-gold relief before anything is sent, and the
            // test then confirms with btn_sure.
            Assert.True(RunUntil(() => ShownTexts().Any(t => t.Contains("50元宝"))), "no relief cost");
            Click("btn_sure");
            Assert.Equal(21102, ((GeneralGrantRelieveSendVo)server.WaitFor(302005).Vo).generalType);
            // The general's info closes after the relieve reply.
            Assert.True(RunUntil(() => Open<GeneralInfoMediator>() == null), "the general's info stayed");

            // The push re-sends 关羽 with isExist false, together with a rob record whose
            // robbedGeneralId 2110100 matches his leader id, and the report uses that to name him.
            server.Push("robbed");
            Assert.True(RunUntil(() => Find("btn_general_rob") != null), "no robbery report");
            Click("btn_general_rob");
            Assert.True(RunUntil(() => Open<DialogPopUpMediator>() != null), "the report did not open");
            Assert.Contains(ShownTexts(), t => t.Contains("关羽") && t.Contains("被其挖走了"));
            // The robber's name is shown with a trailing colon, as its own text.
            Assert.Contains("孙权：", ShownTexts());
        }
    }

    // the generals screen's team tab -> an empty slot -> pick a general (302017) -> he stands in the team
    [Fact]
    public void TeamSlotTakesAPickedGeneral()
    {
        LogUtil.isDebug = false;
        // The 302018 reply puts 21101 in the first of nine slots and re-sends 关羽 with state 1.
        string script = "{ \"replies\": { " + EnterWith(GuanYu()) + ","
            + " \"302017\": [ { \"protocol\": 302018, \"fields\": { \"team\": { \"generalTypes\": [21101,0,0,0,0,0,0,0,0] },"
            + " \"generals\": [" + GuanYu(2110100, ", \"state\": 1") + "] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_general");
            Assert.True(RunUntil(() => Open<GeneralTeamMediator>() != null), "the generals screen did not open");
            Click("cb_team");
            // An empty first slot shows no name before any pick.
            Assert.Equal("", ((CLabel)Item("grid_general_team", 0, "lbl_general_name")).Text);
            Assert.True(UICamera.Click(Item("grid_general_team", 0, "btn_general_team").Go));
            Assert.True(RunUntil(() => Open<GeneralTeamChangeMediator>() != null && Item("spl_general", 0, "btn_general") != null), "no general to pick");
            // The picker's first row is 关羽, the only general, and clicking it sends the whole
            // nine-slot team and not just the changed slot.
            Assert.True(UICamera.Click(Item("spl_general", 0, "btn_general").Go));

            int[] team = ((GeneralTeamChangeSendVo)server.WaitFor(302017).Vo).generalTypes;
            Assert.Equal(new[] { 21101, 0, 0, 0, 0, 0, 0, 0, 0 }, team);
            Assert.True(RunUntil(() => ((CLabel)Item("grid_general_team", 0, "lbl_general_name")).Text == "关羽"), "the team did not show him");
            Assert.Null(Open<GeneralTeamChangeMediator>());
            // The fighting power is recomputed once a general stands in the team.
            Assert.NotEqual("0", Text("lbl_general_fighting"));
        }
    }

    // the server's supply push (308025) shows the stamina bar on the main city; a click offers to fill it for gold (302037)
    [Fact]
    public void SupplyBarFillsForGold()
    {
        LogUtil.isDebug = false;
        // The 302038 reply is empty. The push reports 300 of 600 seconds passed, so the bar is
        // half full when it appears.
        string script = "{ \"replies\": { " + EnterWith(GuanYu()) + ","
            + " \"302037\": [ { \"protocol\": 302038, \"fields\": { } } ] },"
            + " \"pushes\": { \"supply\": [ { \"protocol\": 308025, \"fields\": { \"generalType\": 21101, \"needTime\": 600,"
            + " \"leftTimeLimit\": 0, \"passTime\": 300, \"totalNeedTime\": 600, \"consumeFood\": 100, \"useGold\": true } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            // Checked before the push: the bar exists only once a supply message has come.
            Assert.Null(Find("btn_general_supply"));
            server.Push("supply");
            // Half of 600, shown with a leading "5", is what this test reads as the bar at half.
            Assert.True(RunUntil(() => Find("btn_general_supply") != null && Text("lbl_general_supply").StartsWith("5")), "no supply bar at half");

            Click("btn_general_supply");
            // The 5-gold price appears only in the confirmation, and nothing is sent before
            // btn_sure.
            Assert.True(RunUntil(() => ShownTexts().Any(t => t.Contains("是否花费5元宝立即补满武将体力？"))), "no offer to fill it for gold");
            Click("btn_sure");
            Assert.NotNull(server.WaitFor(302037));
            // The bar goes away after the 302038 reply, even though that reply carries no fields.
            Assert.True(RunUntil(() => Find("btn_general_supply") == null), "the supply bar stayed");
        }
    }

    // a general's gem slot -> the gems the player has -> inlay one (302007) -> the slot shows the gem
    [Fact]
    public void GemSlotTakesAnInlaidGem()
    {
        LogUtil.isDebug = false;
        // Two of gem 101, the count the picker row shows.
        string gems = ", \"gems\": [ { \"gemid\": 101, \"gemcount\": 2 } ]";
        string script = "{ \"replies\": { " + EnterWith(GuanYu(), more: gems) + ","
            + " \"302007\": [ { \"protocol\": 302008, \"fields\": { \"general\": " + GuanYu(2110100, ", \"gemId\": 101") + " } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            OpenGeneralInfo();
            Click("cb_gem");
            // Level 0 before the inlay, because the sign-in general carries no gemId.
            Assert.Equal("0", Text("lbl_gem_lv"));
            Click("btn_gem");
            Assert.True(RunUntil(() => Open<GeneralGemInMediator>() != null && Item("spl_general_gem", 0, "cb_gem") != null), "no gems to pick");
            Assert.Equal("2", ((CLabel)Item("spl_general_gem", 0, "lbl_gem_num")).Text);
            Assert.True(UICamera.Click(Item("spl_general_gem", 0, "cb_gem").Go));

            // The inlay request names both the general type and the gem, and the 302008 reply
            // returns 关羽 with gemId 101.
            GeneralGemInSendVo sent = (GeneralGemInSendVo)server.WaitFor(302007).Vo;
            Assert.Equal(21101, sent.generalType);
            Assert.Equal(101, sent.gemId);
            // Level and attack are both read from the returned gemId. The picker has closed by
            // then.
            Assert.True(RunUntil(() => Text("lbl_gem_lv") == "1" && Text("lbl_gem_atk") == "30"), "the slot does not show the gem");
            Assert.Null(Open<GeneralGemInMediator>());
        }
    }

    // 关羽 wears three purple pieces; his empty weapon slot -> the picker -> wear the blade (302011): the four make
    // the purple suit, whose window names its numbers (level 4: 攻击 80 ..., the next 5); the blade's info -> remove it
    // (302015): the suit goes, and the closed picker sends nothing
    [Fact]
    public void EquipmentIsWornMakingTheSuitAndRemoved()
    {
        LogUtil.isDebug = false;
        // Equip 9001, the blade, has no generalsType, so it is in the bag. 9002 to 9004 belong to
        // 21101, and all four are at level 41.
        string equips = ", \"equips\": [ { \"id\": 9001, \"equipid\": 301001, \"level\": 41, \"atk\": 50 },"
            + " { \"id\": 9002, \"equipid\": 302001, \"generalsType\": 21101, \"level\": 41, \"def\": 50 },"
            + " { \"id\": 9003, \"equipid\": 303001, \"generalsType\": 21101, \"level\": 41, \"hp\": 500 },"
            + " { \"id\": 9004, \"equipid\": 304001, \"generalsType\": 21101, \"level\": 41, \"atk\": 25 } ]";
        // equipArr [0, 9002, 9003, 9004] leaves the first slot empty. The wear reply fills it with
        // 9001, and the remove reply empties it again.
        string script = "{ \"replies\": { " + EnterWith(GuanYu(more: ", \"equipArr\": [0, 9002, 9003, 9004]"), more: equips) + ","
            + " \"302011\": [ { \"protocol\": 302012, \"fields\": { \"general\": " + GuanYu(more: ", \"equipArr\": [9001, 9002, 9003, 9004]") + " } } ],"
            + " \"302015\": [ { \"protocol\": 302016, \"fields\": { \"general\": " + GuanYu(more: ", \"equipArr\": [0, 9002, 9003, 9004]") + " } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            OpenGeneralInfo();
            Click("cb_equip");
            Assert.Equal("0", Text("lbl_equip_suit_quality"));
            // Slot 0 of grid_equip is the empty first equipArr entry, so clicking it opens the
            // picker for that slot.
            Assert.True(UICamera.Click(Item("grid_equip", 0, "btn_equip").Go));
            Assert.True(RunUntil(() => Open<GeneralEquipInMediator>() != null && Item("spl_general_equip", 0, "cb_equip") != null), "no equipment to pick");
            // Compares the picker's title, the blade's name and its stat label in one tuple, so a
            // mismatch reports all three together.
            Assert.Equal(("选择装备", "青龙偃月刀", "攻击"), (Text("lbl_d_title"), ((CLabel)Item("spl_general_equip", 0, "lbl_equip_name")).Text,
                ((CLabel)Item("spl_general_equip", 0, "lbl_d_atk")).Text));
            Assert.True(UICamera.Click(Item("spl_general_equip", 0, "cb_equip").Go));
            // The wear request carries the equip's instance id 9001 and not its config id 301001.
            Assert.Equal(9001, ((GeneralEquipsInSendVo)server.WaitFor(302011).Vo).equipId);
            // The suit level appears only once the reply fills all four slots.
            Assert.True(RunUntil(() => Text("lbl_equip_suit_quality") == "4"), "the purple suit is not shown");

            Click("btn_equip_suit_quality");
            Assert.True(RunUntil(() => Open<GeneralEquipSuitQualityMediator>() != null), "the suit did not open");
            // These two tuple checks read the current suit level 4 with attack 80, and the next
            // level 5 with troops 1000, all from that window's labels.
            Assert.Equal(("套装品质", "当前等级", "4", "攻击", "80"), (Text("lbl_d_title"), Text("lbl_d_curlevel"), Text("lbl_current_suit_quality"),
                Text("lbl_d_atk"), Text("lbl_current_suit_atk")));
            Assert.Equal(("下一等级", "5", "兵力", "1000"), (Text("lbl_d_nextlevel"), Text("lbl_next_suit_quality"), Text("lbl_d_nexthp"),
                Text("lbl_next_suit_hp")));
            Assert.Equal("四件装备均达到紫色3星", Text("lbl_explain"));
            Click("btn_close");

            Assert.True(UICamera.Click(Item("grid_equip", 0, "btn_equip").Go));
            Assert.True(RunUntil(() => Open<EquipInfoMediator>() != null), "the blade's info did not open");
            // The blade's own info states its suit condition at 1 star, while the suit window's
            // explanation above says 3.
            Assert.Equal("四件装备均达到紫色1星", Text("lbl_suit_desc"));
            Click("btn_equip_out");
            // Removal sends the same instance id 9001, and the reply's equipArr with a leading 0
            // drops the suit back to "0".
            Assert.Equal(9001, ((GeneralEquipsOutSendVo)server.WaitFor(302015).Vo).equipId);
            Assert.True(RunUntil(() => Text("lbl_equip_suit_quality") == "0"), "the suit stayed");
            // Exactly one wear request over the whole test, so closing the picker and the later
            // clicks sent no second wear.
            Assert.Single(server.Received, r => r.Protocol == 302011);
        }
    }

    // the server's fetter notice (308053) names the fetter, its generals and bonuses; then the generals screen's
    // handbook, its collection showing who is recruited -> its award tab, one task a chain -> claim a fetter task's
    // reward (302035)
    [Fact]
    public void FetterIsAnnouncedAndHandbookAwardIsClaimed()
    {
        LogUtil.isDebug = false;
        // Task 1001 is done (progress 1) and not yet received, which makes its award claimable and
        // lights its red point.
        string tasks = ", \"tasks\": [ { \"taskId\": 1001, \"progress\": 1, \"receiveProgress\": 0 } ]";
        string script = "{ \"replies\": { " + EnterWith(GuanYu(), more: tasks) + ","
            + " \"302035\": [ { \"protocol\": 302036, \"fields\": { \"rewards\": [],"
            + " \"task\": { \"taskId\": 1001, \"progress\": 1, \"receiveProgress\": 1 } } } ] },"
            + " \"pushes\": { \"fetter\": [ { \"protocol\": 308053, \"fields\": { \"preId\": 101 } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            server.Push("fetter");
            Assert.True(RunUntil(() => Open<AchieveReachMediator>() != null), "no fetter notice");
            Assert.Equal("桃园结义", Text("lbl_name"));
            Assert.Contains("关羽、张飞", Text("lbl_fetter_info"));
            Assert.Contains("攻击+5% 防御+5%", Text("lbl_fetter_info"));
            // The notice is closed through its mask before the main city's buttons are used.
            Assert.True(UICamera.Click(Open<AchieveReachMediator>().maskView.btn_mask.Go));

            Click("btn_general");
            Assert.True(RunUntil(() => Open<GeneralTeamMediator>() != null), "the generals screen did not open");
            Click("btn_handbook");
            Assert.True(RunUntil(() => Open<HandbookMediator>() != null), "the handbook did not open");
            // the collection: the six generals of the table, 关羽 recruited
            List<ComponentHandbookView> generals = Find("wrapContent").Items.OfType<ComponentHandbookView>().Where(v => v.go.activeSelf).ToList();
            Assert.Equal(new[] { "关羽", "周泰", "典韦", "黄忠", "赵云", "张飞" }, generals.Select(v => v.lbl_general_name.Text));
            // 关羽 is the only general signed in with, so he is the only view without the
            // not-recruited mark.
            Assert.Equal(new[] { "关羽" }, generals.Where(v => !v.go_general_not_recruited.Go.activeSelf).Select(v => v.lbl_general_name.Text));
            Click("cb_award");
            Assert.True(RunUntil(() => Item("spl_award", 0, "btn_award") != null), "no award");
            Assert.Equal("集齐紫色武将", ((CLabel)Item("spl_award", 0, "lbl_award_name")).Text);
            Assert.Equal("1/1", ((CLabel)Item("spl_award", 0, "lbl_award_info")).Text);
            Assert.True(Item("spl_award", 0, "sp_redpoint_btn_award").Go.activeSelf);
            // Four award rows, one task a chain as the comment above says.
            Assert.Equal(4, Find("spl_award").Items.Count);
            Assert.True(UICamera.Click(Item("spl_award", 0, "btn_award").Go));

            Assert.Equal(1001, ((ReceiveHandBookTaskRewardSendVo)server.WaitFor(302035).Vo).taskId);
            // claimed, it goes below the other chains' tasks
            Assert.True(RunUntil(() => ((CLabel)Item("spl_award", 3, "lbl_award")).Text == "已领取"), "the award is not shown claimed");
            Assert.Equal("集齐紫色武将", ((CLabel)Item("spl_award", 3, "lbl_award_name")).Text);
            Assert.False(Item("spl_award", 3, "sp_redpoint_btn_award").Go.activeSelf);
        }
    }

    // the main city's tavern (building 9) -> recruit (302021) -> the recruited general is shown and joins the generals;
    // 黄忠, drawn into the column, is given a gift (302025): at a double crit he thanks the lord
    [Fact]
    public void TavernRecruitShowsTheNewGeneral()
    {
        LogUtil.isDebug = false;
        // Tavern building 9 and three of item 1030201 for the gift. No generals are signed in
        // with.
        string builds = ", \"builds\": [ { \"buildingid\": 9, \"roleid\": 20001, \"level\": 1, \"startProduceTime\": \"now\" } ],"
            + " \"items\": [ { \"itemid\": 1030201, \"roleid\": 20001, \"itemNum\": 3 } ]";
        // 黄忠's recruit entry: costCoin 100 of needCoin 1000 is the progress shown later as
        // "100/1000". It is reused in both replies so they describe the same entry.
        string huang = "{ \"id\": 1, \"leaderId\": 2110400, \"costCoin\": 100, \"needCoin\": 1000, \"indexArr\": [1, -1] }";
        string script = "{ \"replies\": { " + EnterWith("", more: builds) + ","
            + " \"302021\": [ { \"protocol\": 302022, \"fields\": { \"type\": 1, \"recruitItemInfos\": ["
            + " { \"index\": 0, \"itemType\": 2, \"itemId\": 21101, \"itemNum\": 1, \"isNew\": true, \"general\": " + GuanYu() + " },"
            + " { \"index\": 1, \"itemType\": 2, \"itemId\": 2110400, \"itemNum\": 1 } ], \"recruitGeneralInfos\": [" + huang + "] } } ],"
            + " \"302025\": [ { \"protocol\": 302026, \"fields\": { \"recruitGeneralInfo\": " + huang + ", \"critMultiple\": 2 } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_tavern");
            Assert.True(RunUntil(() => Open<RecruitMediator>() != null), "the tavern did not open");
            Click("btn_tavern");
            Assert.Equal(1, ((GeneralRecruitSendVo)server.WaitFor(302021).Vo).type);

            Assert.True(RunUntil(() => Open<RecruitSuccessMediator>() != null), "the new general is not shown");
            Assert.Contains("关羽", Text("lbl_recruit_success"));
            // After the reply the generals list is exactly [21101], so recruiting adds 关羽 only and
            // no general for the second item.
            Assert.Equal(new[] { 21101 }, GeneralData.Ins.GetGeneralList().Select(g => g.type));

            Assert.True(UICamera.Click(Open<RecruitSuccessMediator>().maskView.btn_mask.Go));
            // The view at index 1 is selected directly, as the row the test expects to be 黄忠's.
            Assert.True(UICamera.Click(Singleton<RecruitManager>.Ins.recruitViewList[1].cb_recruit.Go));
            // The gift button must be enabled as well, and the progress label confirms which entry
            // is selected.
            Assert.True(RunUntil(() => Text("lbl_general_progress") == "100/1000" && ((CButton)Find("btn_general_gift")).GetEnable()), "黄忠 is not selected");
            Click("btn_general_gift");
            // The gift request names 黄忠 by leader id 2110400.
            Assert.Equal(2110400, ((GeneralGiftRecruitSendVo)server.WaitFor(302025).Vo).leaderId);
            // critMultiple 2 in the reply brings the thank-you line.
            Assert.True(RunUntil(() => ShownTexts().Contains("主公厚爱，末将感激不尽")), "黄忠 does not thank for the gift");
        }
    }

    // the tavern's banquet tab at renown 2 -> its gold cost, confirmed (302021, type 2); the renown window shows
    // what renown 2 and 3 take
    [Fact]
    public void BanquetRecruitsForGoldAndRenownShowsItsLevels()
    {
        LogUtil.isDebug = false;
        // Gem 3 already handed in towards renown, and one gold recruit already done.
        string more = ", \"builds\": [ { \"buildingid\": 9, \"roleid\": 20001, \"level\": 1, \"startProduceTime\": \"now\" } ],"
            + " \"recruitRenownInfo\": { \"gem\": 3, \"stra\": 0, \"material\": 0, \"goldRecruitCount\": 1 }";
        // Builds its own enter reply instead of using EnterWith, so the role can carry fame 2. The
        // recruit reply answers type 2 with a new 关羽.
        string script = "{ \"replies\": { " + Enter(Role(30, more: ", \"fame\": 2"), ", \"generals\": [], \"team\": { \"generalTypes\": [0,0,0,0,0,0,0,0,0] }" + more) + ","
            + " \"302021\": [ { \"protocol\": 302022, \"fields\": { \"type\": 2, \"recruitItemInfos\": ["
            + " { \"index\": 0, \"itemType\": 2, \"itemId\": 21101, \"itemNum\": 1, \"isNew\": true, \"general\": " + GuanYu() + " } ] } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_tavern");
            Assert.True(RunUntil(() => Open<RecruitMediator>() != null), "the tavern did not open");
            Click("cb_banquet");
            // The cost 50 is shown on the tab before any request, and the same 50 appears in the
            // confirmation.
            Assert.Equal("50", Text("lbl_banquet_cost"));
            Click("btn_banquet");
            Assert.True(RunUntil(() => ShownTexts().Any(t => t.Contains("是否花费50元宝举办宴会招募？"))), "no banquet cost to confirm");
            Click("btn_sure");
            // The banquet sends the same 302021 protocol as the plain recruit, told apart by type
            // 2.
            Assert.Equal(2, ((GeneralRecruitSendVo)server.WaitFor(302021).Vo).type);
            Assert.True(RunUntil(() => Open<RecruitSuccessMediator>() != null), "the new general is not shown");

            Assert.True(UICamera.Click(Open<RecruitSuccessMediator>().maskView.btn_mask.Go));
            Click("btn_renown");
            Assert.True(RunUntil(() => Open<RecruitRenownMediator>() != null), "the renown window did not open");
            Assert.Equal("2", Text("lbl_current_level"));
            Assert.Contains("12", Text("lbl_current_gem"));    // 15 at renown 2, 3 handed in
            Assert.Contains("20", Text("lbl_next_gem"));
        }
    }

    // the main city's equipment button -> forge a weapon from its materials (306001) -> the forged weapon is announced
    [Fact]
    public void EquipmentIsForgedFromItsMaterials()
    {
        LogUtil.isDebug = false;
        string items = ", \"items\": [ { \"itemid\": 1070001, \"roleid\": 20001, \"itemNum\": 6 } ]";
        // Six of material 1070001. The forge reply returns equip 9001 (config 301001), which
        // EquipData must then hold.
        string script = "{ \"replies\": { " + EnterWith(GuanYu(), more: items) + ","
            + " \"306001\": [ { \"protocol\": 306002, \"fields\": { \"equip\": { \"id\": 9001, \"equipid\": 301001, \"roleid\": 20001, \"level\": 41, \"atk\": 50 } } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_equip");
            Assert.True(RunUntil(() => Open<EquipMediator>() != null), "the equipment screen did not open");
            Assert.Equal("青龙偃月刀", Text("lbl_equip_name"));
            // The label pairs the held count with the needed 5 and wraps it in a colour tag. Six
            // of five is enough here.
            Assert.Equal("[BEBBA7]6/5", Text("lbl_create_cost"));
            Click("btn_create");
            // The forge request carries the config id 301001, since no instance exists yet.
            Assert.Equal(301001, ((EquipForgeSendVo)server.WaitFor(306001).Vo).equipsId);
            Assert.True(RunUntil(() => ShownTexts().Any(t => t.Contains("成功锻造青龙偃月刀"))), "the forged weapon is not announced");
            // Proves the reply's equip was stored under its instance id, not only announced.
            Assert.NotNull(EquipData.Ins.GetEquip(9001));
        }
    }

    // the equipment screen's enhance tab -> the armour's stats now and at +1, its silver -> enhance (306003) -> +1
    [Fact]
    public void EquipmentIsEnhancedForSilver()
    {
        LogUtil.isDebug = false;
        // Left without its closing brace: the sign-in use closes it directly, and in the reply ",
        // \"strengthenLevel\": 1 }" closes it, so strengthenLevel becomes a field of the equip
        // object.
        string armour = "{ \"id\": 9002, \"equipid\": 302001, \"level\": 41, \"def\": 50";
        string script = "{ \"replies\": { " + EnterWith(GuanYu(), more: ", \"equips\": [" + armour + " } ]") + ","
            + " \"306003\": [ { \"protocol\": 306004, \"fields\": { \"success\": true, \"equip\": " + armour + ", \"strengthenLevel\": 1 } } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            Click("btn_equip");
            Assert.True(RunUntil(() => Open<EquipMediator>() != null), "the equipment screen did not open");
            Click("cb_reinforce");
            Click("cb_armor");
            Assert.Equal("明光铠", Text("lbl_equip_name"));
            Assert.Equal("50", Text("lbl_current_def"));
            // Defence 50 now, 52 at +1.
            Assert.Equal("52", Text("lbl_next_def"));
            // The 100 silver cost carries its own colour tag, distinct from the forge screen's.
            Assert.Equal("[DCDCD2]100", Text("lbl_reinforce_cost"));
            Assert.Equal("100%", Text("lbl_reinforce_success_rate"));
            Click("btn_reinforce");
            Assert.Equal(9002, ((EquipLevelUpSendVo)server.WaitFor(306003).Vo).id);
            Assert.True(RunUntil(() => Text("lbl_equip_name") == "明光铠 +1"), "the enhancement is not shown");
            // After the +1 reply the name gains "+1" and the next step shows 55, the value for +2.
            Assert.Equal("55", Text("lbl_next_def"));
        }
    }

    // the cost check: too few materials (3 of 5) shows the shortfall and the forge button does not take the click
    [Fact]
    public void EquipmentWithoutEnoughMaterialsIsNotForged()
    {
        LogUtil.isDebug = false;
        // Three of the five materials, with no forge reply scripted.
        string items = ", \"items\": [ { \"itemid\": 1070001, \"roleid\": 20001, \"itemNum\": 3 } ]";
        using (StandInServer server = SignIn("{ \"replies\": { " + EnterWith(GuanYu(), more: items) + " } }"))
        {
            Click("btn_equip");
            Assert.True(RunUntil(() => Open<EquipMediator>() != null), "the equipment screen did not open");
            // Here the held 3 is wrapped in its own colour tag, closed by "[-]", and the "/5"
            // stays in the normal colour, unlike the "6/5" case.
            Assert.Equal("[F10000]3[-][BEBBA7]/5", Text("lbl_create_cost"));
            // Click returns false when the forge button does not take the click, and the null
            // WaitFor below confirms no 306001 was sent.
            Assert.False(UICamera.Click(Find("btn_create").Go));
            Assert.Null(server.WaitFor(306001, 300));
        }
    }
}
