using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;
using static Play;

// Battle flags, army flag, Three Kingdoms war, country war, conquest, prestige shop, month card, fief
// salary, grain printing, assistant, consume-gold confirmation, quests; each through the screens a player uses.
[Collection("Game")]
public class WarsFlagsAndAssistantTests
{
    // the signed-in role (signin-again.json's) at level 30 in a world of level 20
    static readonly string ROLE = Role(30, worldLevel: 20);

    // signed in while in a town battle (许昌, reconnect): the battle screen opens; the exp flag button asks the server to
    // plant the flag in that scene, the screen shows it with its time until the server's push ends it; another role's
    // military flag pushed stands on the town's military point and the small map until its end push
    [Fact]
    public void BattleExpFlagButtonAsksTheServerForTheCurrentScene()
    {
        // The string stops after "operate": and is completed at the pushes with 0, which plants
        // the flag, or 1, which ends it.
        string flag = @"{ ""protocol"": 308036, ""fields"": { ""miliflags"": [ { ""sceneid"": 101010, ""roleid"": 20002, ""endTime"": ""now+600"", ""operate"": ";
        string extra = @"{ ""replies"": { " + Enter(ROLE, sceneId: 101010) + ", " + PlayerData(@"""citys"": [ { ""cityid"": 101010, ""camp"": 1, ""towntap"": 1 } ]") + @",
            ""301005"": [ { ""protocol"": 301006, ""fields"": { ""sceneId"": 101010 } }, { ""protocol"": 399001, ""fields"": { ""sceneId"": 101010, ""isFirst"": true } } ],
            ""326001"": [ { ""protocol"": 326002, ""fields"": {
                ""flag"": { ""sceneid"": 101010, ""roleid"": 20001, ""createTime"": ""now"", ""endTime"": ""now+600"", ""exp"": 10 },
                ""resource"": { ""role"": " + Role(30, 80, worldLevel: 20) + @" } } } ] },
            ""pushes"": { ""end"": [ { ""protocol"": 399068, ""fields"": { ""operate"": 1, ""sceneid"": 101010 } } ],
                ""flag"": [ " + flag + @"0 } ] } } ], ""flag end"": [ " + flag + @"1 } ] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Assert.Equal(101010, ((PlayerEnterSceneReqSendVo)server.WaitFor(301005).Vo).sceneId);
            Assert.True(RunUntil(() => Open<BattleMediator>() != null && BattleMgr.Ins.isLoadBattleSceneComplete), "the battle screen did not open");
            Click("btn_exp");
            Assert.Equal(101010, ((UseExpFlagReqSendVo)server.WaitFor(326001).Vo).sceneid);
            Assert.True(RunUntil(() => Find("go_exp_flag") != null), "the flag is not shown");
            // The flag lasts 600 s, shown as 10:00, or as 09:5x once a few seconds have passed.
            Assert.Matches("^(09:5.|10:00)$", Text("lbl_exp_flag_time"));
            // Gold comes from the role in the 326002 reply (80), so the cost is shown as that
            // reply applies.
            Assert.True(RunUntil(() => RoleData.Ins.GetCurRole().gold == 80), "the flag's cost was not taken");
            server.Push("end");
            Assert.True(RunUntil(() => Find("go_exp_flag") == null), "the ended flag is still shown");

            // The count is taken first, so markers already on the small map do not matter.
            int flags = Find("go_small_map").Items.Count;
            server.Push("flag");
            Assert.True(RunUntil(() => Find("go_small_map").Items.Count == flags + 1), "the role's flag is not on the small map");
            server.Push("flag end");
            Assert.True(RunUntil(() => Find("go_small_map").Items.Count == flags), "the ended role's flag is still on the small map");
        }
    }

    // back in a town battle (许昌, reconnect) with a blitz order: the order, then a click on the battlefield sends the
    // cell under the mouse (the screen's centre) once; the answer shows the strike
    [Fact]
    public void BlitzOrderThenABattlefieldClickSendsThePointOnce()
    {
        string extra = @"{ ""replies"": { " + Enter(ROLE, @", ""items"": [ { ""itemid"": 1010201, ""itemNum"": 1 } ]", 101010) + ", "
            + PlayerData(@"""citys"": [ { ""cityid"": 101010, ""camp"": 1, ""towntap"": 1 } ]") + @",
            ""301005"": [ { ""protocol"": 301006, ""fields"": { ""sceneId"": 101010 } },
                { ""protocol"": 399001, ""fields"": { ""sceneId"": 101010, ""isFirst"": true } } ],
            ""301023"": [ { ""protocol"": 301024, ""fields"": { ""x"": 25, ""y"": 25, ""scenceid"": 101010 } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Assert.True(RunUntil(() => Text("lbl_battle_item_name") == "闪电令"), "the blitz order is not in the item bar");
            // The battlefield click uses this mouse position to pick the cell.
            UnityEngine.Input.mousePosition = new UnityEngine.Vector3(640, 360, 0);
            // This click comes before the order is chosen and must not strike; only one 301023 may
            // arrive in total.
            Click("btn_battlefield");
            Click("btn_battle_item");
            Click("btn_battlefield");
            PlayerLightningReqSendVo strike = (PlayerLightningReqSendVo)server.WaitFor(301023).Vo;
            Assert.Equal(new[] { 38, 12 }, new[] { strike.x, strike.y });    // 许昌's first defence point (34_8) in focus
            Assert.True(RunUntil(() => Find("go_light_effect") != null), "the strike is not shown");
            Click("btn_battlefield");
            // After the strike the order is used up, so this further click must send nothing
            // within 0.5.
            Assert.False(RunUntil(() => server.Received.Count(r => r.Protocol == 301023) > 1, 0.5f), "a click without the order struck");
        }
    }

    // the army flag screen from the menu: the state flag (朱雀旗) is open but not carried; applying it asks the server,
    // and its answer (the role carries it) marks it as the current flag; its next level and the silver it costs show,
    // and with 50 silver the upgrade is refused without asking the server
    [Fact]
    public void ArmyFlagScreenAppliesTheOpenFlagAndRefusesAnUpgradeShortOfSilver()
    {
        // 50 silver, while the next level costs 100, so the upgrade must fail on the client.
        string extra = "{ \"replies\": { " + Enter(Role(30, coin: 50, worldLevel: 20), @", ""armyFlagVo"": [ { ""flagConfigId"": 7010100 } ]") + @",
            ""329003"": [ { ""protocol"": 329004, ""fields"": { ""role"": " + Role(30, more: @", ""armyFlagId"": 7010100", coin: 50, worldLevel: 20) + " } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_flag");
            Assert.True(RunUntil(() => Open<FlagMediator>() != null && Find("btn_applyFlag") != null), "the flag screen did not open");
            Assert.Equal("朱雀旗", Text("lbl_curFlag_name"));
            // Before applying, the flag is open but not carried, so there is no current-flag mark.
            Assert.Null(Find("go_curFlag"));
            Click("btn_applyFlag");
            Assert.Equal(7010100, ((ChangeArmyFlagReqSendVo)server.WaitFor(329003).Vo).flagID);
            Assert.True(RunUntil(() => Find("go_curFlag") != null && Find("btn_applyFlag") == null), "the flag is not shown as carried");

            // The current level gives +10 attack and the next +15, for 100 silver, twice the 50
            // the role has.
            Assert.Equal(("+10", "+15", "100"), (Text("lbl_curAttact_num"), Text("lbl_nextAttact_num"), Text("lbl_item_num")));
            Click("btn_strength");
            Assert.True(RunUntil(() => Open<PopUpMediator>() != null), "no lack of silver");
            Assert.Contains("需要100银两", Text("lbl_content"));
            // The refusal happens before any upgrade request (329001) is sent.
            Assert.DoesNotContain(server.Received, request => request.Protocol == 329001);
        }
    }

    // the conquest screen from the menu: the player's state was conquered this round; claiming sends the request and the
    // answer turns the button into "claimed"
    [Fact]
    public void ConquestScreenClaimsTheConquestReward()
    {
        string extra = @"{ ""replies"": { " + Enter(ROLE) + @",
            ""307067"": [ { ""protocol"": 307068, ""fields"": { ""itemMessageVos"": [] } } ] },
          ""pushes"": { ""conquer"": [ { ""protocol"": 308045, ""fields"": { ""inning"": 1, ""conquered"": true, ""nextTime"": ""now+3600"",
            ""oblastid"": 11, ""conquerworld"": false, ""conqueredCitys"": [ 201010 ] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            // Pushed before the screen opens, so the conquest screen reads data that is already
            // there.
            server.Push("conquer");
            Assert.True(RunUntil(() => ConquerData.Ins.curConquerMessageVo != null), "no conquest data");
            Click("btn_conquer");
            Assert.True(RunUntil(() => Open<ConquerMediator>() != null && Find("btn_getrewards") != null), "the conquest screen did not open");
            Assert.Equal("益州已被征服", Text("lbl_congratulate"));
            Assert.Equal("领取", Text("lbl_getrewards"));
            Click("btn_getrewards");
            Assert.NotNull(server.WaitFor(307067));
            Assert.True(RunUntil(() => Text("lbl_getrewards") == "已领取"), "the reward is not shown as claimed");
        }
    }

    // the prestige shop from the country war screen: the player's prestige and the goods show; exchanging asks to confirm,
    // then sends the good's id
    [Fact]
    public void PrestigeShopExchangesAGoodAfterConfirming()
    {
        // 300 of item 1000009 appear as the prestige shown at lbl_cur_prestige.
        string extra = @"{ ""replies"": { " + Enter(ROLE, @", ""items"": [ { ""itemid"": 1000009, ""roleid"": 20001, ""itemNum"": 300 } ]") + @",
            ""327005"": [ { ""protocol"": 327006, ""fields"": { ""storeinfo"": { ""type"": 1, ""nextResetTime"": ""now+3600"" }, ""changedBuyInfos"": [] } } ],
            ""327003"": [ { ""protocol"": 327004, ""fields"": { ""id"": 1, ""showItemMessageVos"": [], ""buyinfo"": { ""id"": 1, ""buyCount"": 1 } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_m_countrywar");
            Assert.True(RunUntil(() => Open<CountryWarMediator>() != null && Find("btn_prestige_shop") != null), "the country war screen did not open");
            Click("btn_prestige_shop");
            Assert.True(RunUntil(() => Open<PrestigeShopMediator>() != null && Find("btn_self") != null), "the prestige shop did not open");
            Assert.Equal("300", Text("lbl_cur_prestige"));
            Assert.Equal("青铜宝箱", Text("lbl_name"));
            Click("btn_self");
            Assert.True(RunUntil(() => ShownTexts().Any(t => t.Contains("是否花费100声望兑换1个青铜宝箱?"))), "no confirmation");
            // Nothing is sent while the confirmation is open.
            Assert.Null(server.WaitFor(327003, 100));
            Click("btn_sure");
            Assert.Equal(1, ((ExchangeReq)server.WaitFor(327003).Vo).id);
            // The count comes from the reply's buyinfo (buyCount 1).
            Assert.True(RunUntil(() => PrestigeShopData.Ins.GetBuyCount(1) == 1), "the purchase was not counted");
        }
    }

    // the month card from the activity bar: a bought card not yet claimed today shows "claim"; claiming sends the card
    // and the answer shows it claimed
    [Fact]
    public void MonthCardClaimsTodaysReward()
    {
        // The card's stats go from 0 (bought, not yet claimed) in the sign-in data to 1 in the
        // 330002 reply.
        string extra = @"{ ""replies"": { " + Enter(ROLE) + ", "
            + PlayerData(@"""activityInfos"": [ { ""id"": 9001, ""actType"": 999, ""startTime"": ""now"", ""stopTime"": ""now+86400"", ""nameChinese"": ""活动"" } ]",
                monthCards: @"[ { ""cardid"": 1, ""days"": 25, ""stats"": 0 } ]") + @",
            ""330001"": [ { ""protocol"": 330002, ""fields"": { ""card"": { ""cardid"": 1, ""days"": 25, ""stats"": 1 }, ""items"": [] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_013_MonthCard");
            Assert.True(RunUntil(() => Open<MonthCardMediator>() != null && Find("btn_goto") != null), "the month card screen did not open");
            Assert.Equal("月卡", Text("lbl_name"));
            Assert.Equal("领取", Text("lbl_money_num"));
            Assert.Contains("98" + Language.GetTextByLanguageId(175), ShownTexts());    // the lifetime card, not bought: its price (Recharge 132)
            Click("btn_goto");
            Assert.Equal(1, ((MonthCardRewardReqSendVo)server.WaitFor(330001).Vo).cardId);
            Assert.True(RunUntil(() => Text("lbl_money_num") == "已领取"), "the card is not shown as claimed");
        }
    }

    // the fief salary from the fief screen: yesterday's office (县令) is shown with its salary to claim; claiming sends the
    // request and the answer shows it claimed
    [Fact]
    public void FiefSalaryClaimsTheOfficesSalary()
    {
        string extra = @"{ ""replies"": { " + Enter(Role(30, more: @", ""manorCityId"": -1", worldLevel: 20)) + @",
            ""307069"": [ { ""protocol"": 307070, ""fields"": { ""rewards"": [], ""salary"": { ""office"": 1, ""received"": true } } } ] },
          ""pushes"": { ""salary"": [ { ""protocol"": 399074, ""fields"": { ""office"": 1, ""received"": false } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            server.Push("salary");
            // The push sets the salary to office 1, read as 县令 on the salary screen.
            Assert.True(RunUntil(() => FiefSalaryData.Ins.curSalaryId == 1), "no salary data");
            Click("btn_fief");
            Assert.True(RunUntil(() => Open<FiefBuildingMediator>() != null && Find("btn_salary") != null), "the fief screen did not open");
            Click("btn_salary");
            Assert.True(RunUntil(() => Open<FiefSalaryMediator>() != null && Find("btn_task_state") != null), "the salary screen did not open");
            Assert.Equal("当前官职:县令", Text("lbl_lastDay_office"));
            Assert.Equal("领取", Text("lbl_btn_name"));
            Click("btn_task_state");
            Assert.NotNull(server.WaitFor(307069));
            Assert.True(RunUntil(() => Text("lbl_btn_name") == "已领取"), "the salary is not shown as claimed");
        }
    }

    // the assistant: the God of Wealth took 许昌 for the player, then 汉中 (a push: the bubble tells it); in the
    // privileges, collecting all sends -1 and the answer empties the list
    [Fact]
    public void AssistantCollectsTheGodOfWealthsSiegeRewards()
    {
        // The sign-in data holds award 5, for city 101010; the push adds award 6. The list then
        // has two.
        string extra = @"{ ""replies"": { " + Enter(ROLE, @", ""aideInfo"": { ""privilege"": [ 2 ], ""buildSwitch"": [], ""goveAffSwitch"": [],
                ""atkCityAwards"": [ { ""id"": 5, ""cityId"": 101010, ""rank"": 1, ""csvIds"": [] } ] }") + @",
            ""332003"": [ { ""protocol"": 332004, ""fields"": { ""awards"": [], ""deleteAwardId"": -1 } } ] },
          ""pushes"": { ""aide"": [ { ""protocol"": 308048, ""fields"": { ""award"": { ""id"": 6, ""cityId"": 201011, ""rank"": 2, ""csvIds"": [] } } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            // the bubble shows after the greeting, if one shows, and stays a while
            server.Push("aide");
            const string TIP = "小助手已领取汉中的攻城奖励";
            Assert.True(RunUntil(() => Text("lbl_tips") == TIP), "the bubble did not show");
            float shown = UnityEngine.Time.time;
            // Waits until the text changes or one second passes; the assert that follows then
            // requires that it did not change.
            Assert.True(RunUntil(() => Text("lbl_tips") != TIP || UnityEngine.Time.time > shown + 1));
            Assert.Equal(TIP, Text("lbl_tips"));   // still there a second later
            Click("btn_assistant");
            Assert.True(RunUntil(() => Open<AssistantMediator>() != null && Find("cb_privilege") != null), "the assistant screen did not open");
            Click("cb_privilege");
            Assert.True(RunUntil(() => Find("btn_all_get") != null), "the siege rewards are not shown");
            // The first award listed is the one from the sign-in (许昌).
            Assert.Equal(("许昌", 2), (Text("lbl_name"), Find("spl_privilege_atkReward").Items.Count));
            Assert.EndsWith("2[-]/10", Text("lbl_atkReward_tip"));    // two of the ten it keeps
            Click("btn_all_get");
            Assert.Equal(-1, ((ReceiveAideAtkCityAwardReqSendVo)server.WaitFor(332003).Vo).awardId);
            // The 332004 reply's deleteAwardId -1 must clear both the data and the list.
            Assert.True(RunUntil(() => PrivilegeAssistantData.Ins.GetAtkTownRewardList().Count == 0 && Find("spl_privilege_atkReward").Items.Count == 0), "the rewards are still listed");
        }
    }

    // the assistant's guide tab lists its groups and the first group's guides; the first guide's pointer leads through
    // the generals menu to the team tab and its closing dialog; the taps on its steps leave its window open, one tap
    // after its end closes it
    [Fact]
    public void AssistantGuideLeadsThroughItsSteps()
    {
        using (StandInServer server = SignIn(@"{ ""replies"": { " + Enter(ROLE) + " } }"))
        {
            Click("btn_assistant");
            Assert.True(RunUntil(() => Open<AssistantMediator>() != null && Find("cb_guide") != null), "the assistant screen did not open");
            Click("cb_guide");
            // The guide tab opens on the first group, so its first guide's title shows at once.
            Assert.Equal(new[] { "武将", "内政", "征战" }, ItemTexts("spl_guide_left", "lbl_left_name"));
            Assert.Equal("武将上阵", Text("lbl_right_title"));
            Click("btn_right");
            Assert.True(RunUntil(() => Open<AssistantGuideMediator>() != null), "the guide did not show");
            Assert.Equal("点击武将菜单", Text("lbl_function_finger_explain"));
            Click("btn_m_general");
            Wait(0.2f);    // the window checks a tap 0.1 s after it: a player taps the next step later
            Assert.Equal("点击武将", Text("lbl_function_finger_explain"));
            Click("btn_general");
            Wait(0.2f);
            Assert.True(RunUntil(() => Open<GeneralTeamMediator>() != null), "the generals did not open");
            Assert.Equal("点击队伍页签", Text("lbl_function_finger_explain"));
            Click("cb_team");
            Wait(0.2f);
            Assert.Equal("在队伍中拖动武将即可上阵出战", Text("lbl_dialog_content"));
            Click("btn_dialog_next");
            // The closing dialog ends the guide, and the current config is cleared at once.
            Assert.Null(Find("go_dialog"));
            Assert.Null(AssistantMgr.Ins.curConfigVo);
            Wait(0.2f);
            // The guide window stays open until the next tap after the end.
            Assert.NotNull(Open<AssistantGuideMediator>());
            Click("cb_general");
            Assert.True(RunUntil(() => Open<AssistantGuideMediator>() == null), "the tap after the guide's end left its window open");
        }
    }

    // grain printing from the menu, the level-up tab: the player's print (5 of 攻击纹印·一) is selected with the next level
    // shown; levelling up sends the print and the count
    [Fact]
    public void GrainPrintingLevelsUpThePlayersPrint()
    {
        string extra = @"{ ""replies"": { " + Enter(ROLE, @", ""grainPrintings"": [ { ""grainPrintingId"": 110101, ""grainPrintingCount"": 5 } ]") + " } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_grainPrint");
            Assert.True(RunUntil(() => Open<GrainPrintingMediator>() != null && Find("cb_level_up") != null), "the grain printing screen did not open");
            Assert.Equal(("一键卸下", "一键镶嵌"), (Text("lbl_install_onekey"), Text("lbl_set_onekey")));    // UnInstallOneKey, SetOneKey
            Click("cb_level_up");
            Assert.True(RunUntil(() => Find("btn_level_up") != null), "the level-up part is not shown");
            Assert.Equal("攻击纹印·一", Text("lbl_current_name"));
            Assert.Equal("攻击纹印·二", Text("lbl_next_name"));
            Click("btn_level_up");
            GrainPrintingUpgradeSendVo up = (GrainPrintingUpgradeSendVo)server.WaitFor(333001).Vo;
            Assert.Equal(110101, up.grainPrintingId);
            // One level-up is sent per click; count 1 even though 5 are owned.
            Assert.Equal(1, up.count);
        }
    }

    // grain printing from the menu, the set tab: the weapon disc's bonuses read as Unity printed them (WheelDisc 1003's
    // 0.15 as 15%); its empty slot opens the window to set a print, which lists the player's prints with their counts and
    // sets the one picked; a locked slot tells what opens it: the fourth, within the disc's limit, the lord's level
    // (CurConfig 8303: 40), the fifth, past it, the weapon's quality; and "fill all" asks the server to fill the disc
    [Fact]
    public void GrainPrintSlotsOpenTheSetWindowOrTellWhyTheyAreLocked()
    {
        // In grainPrintsId, 0 marks an empty slot and -1 a locked one. With limit 4, slot index 3
        // lies within the limit and index 4 past it.
        string extra = @"{ ""replies"": { " + Enter(ROLE, @", ""grainPrintings"": [ { ""grainPrintingId"": 110101, ""grainPrintingCount"": 5 },
            { ""grainPrintingId"": 120101, ""grainPrintingCount"": 3 } ],
            ""wheelDiscs"": [ { ""wheelDiscType"": 1, ""grainPrintsId"": [ 110101, 0, 0, -1, -1 ], ""limit"": 4 } ]") + " } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_grainPrint");
            Assert.True(RunUntil(() => Open<GrainPrintingMediator>() != null && Find("scrollView_slot") != null), "the grain printing screen did not open");
            Assert.Equal(new[] { "[bebeb7]属性加成：攻击+5%[-]", "[bebeb7]属性加成：攻击+10%[-]", "[bebeb7]属性加成：攻击+15%[-]" },
                ItemTexts("scrollView_attribute", "lbl_add_desc"));
            IList<BaseComponentView> slots = Find("scrollView_slot").Items;
            Assert.False(((ComponentSlotItem)slots[2]).set_grainprint_sprite.Go.activeSelf);    // the third slot is empty too
            // The second slot (index 1) is empty, so clicking it opens the set window.
            Assert.True(UICamera.Click(((ComponentSlotItem)slots[1]).sprite_item_bg.Go));
            Assert.True(RunUntil(() => Open<ReplaceGrainPrintMediator>() != null), "the set window did not open");
            UnityEngine.PlayerLoop.Frame(FRAME);    // the list starts: it lays its rows out again
            List<ComponentSetGrainPrintView> rows = Find("wrap_grain_print").Items.OfType<ComponentSetGrainPrintView>().Where(v => v.go.activeSelf).ToList();
            Assert.Equal(new[] { "攻击纹印·一 5", "防御纹印·一 3" }, rows.Select(v => v.lbl_name.Text + " " + v.lbl_num.Text));
            Assert.True(UICamera.Click(rows[1].set_grian_print.Go));
            GrainPrintingOperateAllSendVo set = (GrainPrintingOperateAllSendVo)server.WaitFor(333003).Vo;
            // Worked example: operate 1 (set), disc type 1, the second row's print 120101, and
            // slot index 1 sent as slotId 2.
            Assert.Equal((1, 1, 120101, 2), (set.operateType, set.lunPanType, set.grainPrintsId, set.slotId));
            Assert.True(RunUntil(() => Open<ReplaceGrainPrintMediator>() == null), "the set window stayed open");
            Assert.Equal("40级", ((ComponentSlotItem)slots[3]).lbl_num.Text);
            Assert.True(UICamera.Click(((ComponentSlotItem)slots[3]).lock_sprite.Go));
            Assert.True(RunUntil(() => ShownTexts().Contains("主公40级解锁该纹印槽")), "no lord level tip for the locked slot");
            Assert.True(UICamera.Click(((ComponentSlotItem)slots[4]).lock_sprite.Go));
            Assert.True(RunUntil(() => ShownTexts().Contains("需要橙色品质的武器才能解锁该纹印槽")), "no quality tip for the slot past the limit");
            Click("btn_set_onekey");
            // The count includes the earlier set request, so 2 means fill all sent exactly one
            // more.
            Assert.True(RunUntil(() => server.Received.Count(r => r.Protocol == 333003) == 2), "fill all sent nothing");
            GrainPrintingOperateAllSendVo fill = (GrainPrintingOperateAllSendVo)server.Received.Last(r => r.Protocol == 333003).Vo;
            // Fill all sends operateType 3 for the same disc type.
            Assert.Equal((3, 1), (fill.operateType, fill.lunPanType));
        }
    }

    // the Three Kingdoms war from the instance screen: with tiger tallies in the bag its tile opens the war screen on the
    // first campaign (讨伐董卓); its first level (虎牢关) is open, the tallies shown against their cap, and challenging it
    // enters its battle, whose opening dialogue tells the server the level may start (308019); a win shows the level's rewards
    [Fact]
    public void ThreeKingdomsWarFirstLevelIsChallengedFromTheInstanceScreen()
    {
        // Three of item 1080101 are the tiger tallies shown against the cap of 10.
        string extra = @"{ ""replies"": { " + Enter(ROLE, @", ""items"": [ { ""itemid"": 1080101, ""roleid"": 20001, ""itemNum"": 3 } ]") + @",
            ""301005"": [ { ""protocol"": 301006, ""fields"": { ""sceneId"": 701101 } } ] },
            ""pushes"": { ""win"": [ { ""protocol"": 308024, ""fields"": { ""sceneId"": 701101, ""isWin"": true, ""dupinfo"": { ""dupType"": 8 },
                ""rewards"": [ { ""itemId"": 1000002, ""itemNum"": 600 } ], ""extraRewards"": [ { ""itemId"": 1060001, ""itemNum"": 1 } ] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_instance");
            Assert.True(RunUntil(() => Open<InstanceMediator>() != null), "the instance screen did not open");
            Assert.True(UICamera.Click(Open<InstanceMediator>().dicInsTypeItem[GameConst.InstanceType_ThreeKindomsWar].btn_Bg.Go));
            Assert.True(RunUntil(() => Open<ThreeKindomsWarMediator>() != null && Find("btn_enter") != null), "the war screen did not open");
            Assert.Equal("十八路诸侯会盟讨董", Text("lbl_tip"));
            Click("btn_enter");
            Assert.True(RunUntil(() => Open<ThreeKindomsLevelMediator>() != null && Find("btn_icon") != null), "the campaign's levels did not open");
            Assert.True(RunUntil(() => ShownTexts().Contains("虎牢关") && ShownTexts().Contains("长安")), "the chapter's levels are not shown");
            Assert.Equal(("3/10", "1"), (Text("lbl_tiger_number"), Text("lbl_tiger_consumeNum")));   // tallies of the cap, one a fight
            Click("btn_icon");
            Assert.True(RunUntil(() => Open<ThreeKindomsLevelInfoMediator>() != null && Find("btn_sure") != null), "the level did not open");
            Click("btn_sure");
            Assert.Equal(701101, ((PlayerEnterSceneReqSendVo)server.WaitFor(301005).Vo).sceneId);
            Assert.True(RunUntil(() => Open<BattleMediator>() != null && Find("btn_dialog_next") != null), "the level's battle did not open");
            Assert.Equal("随我出战！", Text("lbl_dialog_content"));
            Click("btn_dialog_next");
            // The second click ends the opening dialogue, and only then may 308019 be sent.
            Click("btn_dialog_next");
            Assert.NotNull(server.WaitFor(308019));
            server.Push("win");
            Assert.True(RunUntil(() => Open<InstanceBattleResultMediator>() != null), "the win did not open the result");
            // The extra reward's count (1) is listed before the level reward's (600).
            Assert.Equal(new[] { "1", "600" }, Find("spl_items").Items.OfType<ComponentItemView>().Select(v => v.lbl_item_num.Text));
        }
    }

    // the country war screen from the menu, its siege ranking tab: asks for this week's camp ranking and shows each
    // camp's monarch and wins; the honour ranking tab lists the players the server sends
    [Fact]
    public void CountryWarRankingShowsTheCampsMonarchsAndWins()
    {
        string extra = @"{ ""replies"": { " + Enter(ROLE) + @",
            ""318003"": [ { ""protocol"": 318004, ""fields"": { ""type"": 5, ""ranklist"": [
                { ""rank"": 0, ""camp"": 1, ""name"": ""曹操"", ""contrywarWinCount"": 7 },
                { ""rank"": 1, ""camp"": 3, ""name"": ""孙权"", ""contrywarWinCount"": 4 } ] } } ] },
            ""pushes"": { ""honour"": [ { ""protocol"": 318004, ""fields"": { ""type"": 6, ""ranklist"": [
                { ""rank"": 0, ""camp"": 2, ""name"": ""刘备"", ""contrywarDayIntegral"": 90 },
                { ""rank"": 1, ""camp"": 1, ""name"": ""夏侯惇"", ""contrywarDayIntegral"": 60 } ] } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Click("btn_m_countrywar");
            Assert.True(RunUntil(() => Open<CountryWarMediator>() != null && Find("cb_war_rank") != null), "the country war screen did not open");
            Assert.Equal("每天20:00-21:00", Text("lbl_open_time"));
            Click("cb_war_rank");
            // The siege ranking asks for type 5; the honour ranking is answered as type 6 by the
            // "honour" push.
            Assert.Equal(5, ((GetRankReqSendVo)server.WaitFor(318003).Vo).type);
            Assert.True(RunUntil(() => ShownTexts().Contains("孙权") && ShownTexts().Contains("曹操")), "the monarchs are not shown");
            Assert.Contains("7", ShownTexts());
            Click("cb_point_rank");
            server.Push("honour");
            // Row 1 of the wrap list holds rank 1, so its name only appears once the pushed list
            // is shown.
            Assert.True(RunUntil(() => ((CLabel)Item("go_uiwrapcontent", 1, "lbl_name")).Text == "夏侯惇"), "the honour ranking is empty");
            Assert.Equal(("刘备", "90"), (((CLabel)Item("go_uiwrapcontent", 0, "lbl_name")).Text, ((CLabel)Item("go_uiwrapcontent", 0, "lbl_point")).Text));
        }
    }

    // spending gold asks first (buying a tiger tally on the war screen); with "confirm spending" unticked in the system
    // settings (unticking it asks first) the next purchase goes straight to the server
    [Fact]
    public void GoldSpendingAsksToConfirmUnlessTheSettingIsOff()
    {
        string extra = @"{ ""replies"": { " + Enter(ROLE, @", ""items"": [ { ""itemid"": 1080101, ""roleid"": 20001, ""itemNum"": 3 } ]") + " } }";
        using (StandInServer server = SignIn(extra))
        {
            try
            {
                Click("btn_instance");
                Assert.True(RunUntil(() => Open<InstanceMediator>() != null), "the instance screen did not open");
                Assert.True(UICamera.Click(Open<InstanceMediator>().dicInsTypeItem[GameConst.InstanceType_ThreeKindomsWar].btn_Bg.Go));
                Assert.True(RunUntil(() => Find("btn_marble_add") != null), "the war screen did not open");
                Click("btn_marble_add");
                Assert.True(RunUntil(() => ShownTexts().Any(t => t.Contains("是否花费10元宝购买1个虎符?"))), "no confirmation");
                // Nothing is bought before the confirmation is accepted.
                Assert.Null(server.WaitFor(327001, 100));
                Click("btn_sure");
                Assert.Equal(1080101, ((BuyReqSendVo)server.WaitFor(327001).Vo).id);
                Click("btn_canel");     // the confirmation stays for more purchases until closed
                Assert.True(RunUntil(() => Open<PopUpMediator>() == null), "the confirmation did not close");

                Click("btn_player_portrait");
                Assert.True(RunUntil(() => Find("btn_systemSet") != null), "the player info did not open");
                Click("btn_systemSet");
                Assert.True(RunUntil(() => Find("cb_otherConsume") != null), "the settings are not shown");
                Click("cb_otherConsume");
                Assert.True(RunUntil(() => Open<PopUpMediator>() != null), "turning the confirmation off is not asked");
                Click("btn_sure");
                // Accepting the dialog stores the mute setting, so the next purchase skips the
                // confirmation.
                Assert.True(LocalDataMgr.Ins.GetOtherConsumeMute());
                Click("btn_close");
                Assert.True(RunUntil(() => Open<PlayerInfoMediator>() == null), "the player info did not close");
                Click("btn_marble_add");
                Assert.True(RunUntil(() => server.Received.Count(r => r.Protocol == 327001) == 2), "the second purchase was not sent");
                Assert.Null(Open<PopUpMediator>());
            }
            finally
            {
                // Reset even if the test fails, so other tests still get the confirmation.
                LocalDataMgr.Ins.SetOtherConsumeMute(false);
            }
        }
    }

    // back in a country war battle (许昌 under the country war, reconnect): cheering asks the server for this scene,
    // and the answer's cool-down greys the cheer button out
    [Fact]
    public void CountryWarCheerIsSentAndCoolsDown()
    {
        string extra = @"{ ""replies"": { " + Enter(ROLE, sceneId: 101010) + ", "
            + PlayerData(@"""citys"": [ { ""cityid"": 101010, ""status"": 5, ""camp"": 1, ""towntap"": 1 } ]") + @",
            ""301005"": [ { ""protocol"": 301006, ""fields"": { ""sceneId"": 101010 } } ],
            ""301035"": [ { ""protocol"": 301036, ""fields"": { ""sceneid"": 101010, ""cdlefttime"": 60, ""addtiontype"": 1, ""addtion"": 0.1 } } ] } }";
        using (StandInServer server = SignIn(extra))
        {
            Assert.True(RunUntil(() => Open<BattleMediator>() != null && Find("btn_cheer") != null), "the country war battle did not open");
            Assert.Equal("map_country", MapManager.Ins.currentMapJsonData.mapId);    // the country war's field
            // The button starts enabled, so the greyed state below can only come from the reply.
            Assert.True(((CButton)Find("btn_cheer")).GetEnable());
            Click("btn_cheer");
            Assert.Equal(101010, ((CheerReqSendVo)server.WaitFor(301035).Vo).sceneid);
            // The reply's cdlefttime of 60 greys out the button and shows the countdown.
            Assert.True(RunUntil(() => !((CButton)Find("btn_cheer")).GetEnable() && Find("lbl_cheer_cd") != null), "the cheer did not cool down");
        }
    }
}
