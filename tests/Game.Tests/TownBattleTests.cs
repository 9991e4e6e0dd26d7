/*
 * Plays a town battle through the UI against a StandInServer whose JSON script answers each
 * request protocol with a list of messages and holds named pushes the test sends when it chooses.
 * General, Sprite and Sync build pieces of that script: an owned general, a battle unit, and a
 * sync of scene 201010 that lists units entering it. EnterChengdu clicks the town on the world map
 * and then its enter button, and waits until the battle scene has loaded. The test then dispatches
 * two generals, fills the anger, uses a tactic and an item, and checks the result screen for a
 * loss and, after entering again, a win.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using static Play;

// The city battle, as a player clicks it from the main city: the world map's town -> enter -> dispatch, tactic, item -> result.
[Collection("Game")]
public class TownBattleTests
{
    // an owned general of that type at his first level (Leader.ab type * 100)
    static string General(int type)
    {
        // leaderId is type * 100, e.g. type 21101 gives 2110100, the spriteId of the first
        // dispatched unit; roleid 20001 is the signed-in player.
        return "{ \"type\": " + type + ", \"leaderId\": " + type * 100 + ", \"roleid\": 20001, \"loyal\": 0, \"grantState\": 0, \"strongRate\": 0.5,"
            + " \"hp\": 1000, \"attack\": 200, \"defense\": 100, \"commander\": 50, \"courage\": 10, \"maxLoyal\": 100,"
            + " \"equipArr\": [0, 0, 0, 0], \"state\": 0, \"isExist\": true }";
    }

    // 成都 (201010) synced: these sprites enter it (isFirst: the scene is loaded)
    static string Sync(string sprites, bool first = false)
    {
        // isFirst is true only for the sync sent on entering; the syncs for dispatched generals
        // pass false.
        return "{ \"protocol\": 399001, \"fields\": { \"sceneId\": 201010, \"isFirst\": " + (first ? "true" : "false") + ", \"enterList\": [" + sprites + "] } }";
    }

    // a sprite of the battle: battleCamp 1 our leader, 3 a defending monster, 7 the wall; groupCamp 1 attack, 2 defence
    static string Sprite(int id, int spriteId, int battleCamp, int groupCamp, int x, int y)
    {
        // Only battleCamp 1 units get the player's roleid 20001, the id
        // GetPlayerLeaderListByRoleId(20001) later counts; every other unit gets 0. camp and
        // groupCamp get the same value.
        return "{ \"id\": " + id + ", \"roleid\": " + (battleCamp == 1 ? 20001 : 0) + ", \"hp\": 1000, \"countHp\": 1000, \"x\": " + x + ", \"y\": " + y
            + ", \"battleCamp\": " + battleCamp + ", \"spriteId\": " + spriteId + ", \"camp\": " + groupCamp + ", \"groupCamp\": " + groupCamp + " }";
    }

    /// <summary>
    /// Called twice, the second time after the battle has been left, so it must work again from a
    /// reopened world map.
    /// </summary>
    static void EnterChengdu(WorldMapMediator map)
    {
        TownComponent town = null;
        // The town view is looked up inside the wait, so town is set once 201010's view exists on
        // the open map.
        Assert.True(RunUntil(() => Open<WorldMapMediator>() != null && map.dicTownId_View.TryGetValue(201010, out town)), "no 成都 on the map");
        Assert.True(UICamera.Click(town.btn_twon_icon.Go));
        Assert.True(RunUntil(() => Open<WorldTownInfoMediator>() != null), "the town's window did not open");
        Click("btn_enter");
        // The wait needs the battle open, the progress screen gone and the battle scene's load
        // flag set.
        Assert.True(RunUntil(() => Open<BattleMediator>() != null && Open<ProgressMediator>() == null && BattleMgr.Ins.isLoadBattleSceneComplete),
            "the battle did not load");
    }

    // 成都 (an enemy town) entered from the world map: its battlefield's map, the team's two generals with their portraits,
    // both dispatched; at full anger a tactic, then an item of the item bar; a loss, and after entering again a win, each
    // open the result
    [Fact]
    public void TownBattleDispatchesTwoGeneralsUsesATacticAndAnItemAndShowsTheLossAndTheWin()
    {
        // Two item stacks; 1010101 is the one clicked later by its name 烈酒 and expected back in
        // the 301025 request.
        string items = "[ { \"itemid\": 1010101, \"roleid\": 20001, \"itemNum\": 5 }, { \"itemid\": 1020401, \"roleid\": 20001, \"itemNum\": 3 } ]";
        // 307035 returns the town info. 301005 (enter) returns the scene, its state, the fighting
        // roles and the first sync with the wall (900) and a defender (901). The scripted 301011
        // reply names 21101, while 21102's dispatch reply and unit 1002 come through the zhangfei
        // push.
        string script = "{ \"replies\": { " + Enter(Role(30, worldLevel: 20), ", \"generals\": [" + General(21101) + ", " + General(21102) + "],"
            + " \"team\": { \"generalTypes\": [21101, 21102, 0, 0, 0, 0, 0, 0, 0] }, \"items\": " + items) + ", "
            + PlayerData("\"citys\": [ { \"cityid\": 101010, \"status\": 1, \"camp\": 1, \"towntap\": 1 }, { \"cityid\": 201010, \"status\": 1, \"camp\": 2, \"towntap\": 1 } ]") + ","
            + " \"307035\": [ { \"protocol\": 307036, \"fields\": { \"cityInfo\": { \"cityid\": 201010, \"hp\": 8000, \"maxhp\": 10000, \"canEnter\": true } } } ],"
            + " \"301005\": [ { \"protocol\": 301006, \"fields\": { \"sceneId\": 201010 } },"
            + " { \"protocol\": 399057, \"fields\": { \"sceneId\": 201010, \"state\": 2, \"camp\": 1, \"selfMaxNum\": 50 } },"
            + " { \"protocol\": 399008, \"fields\": { \"sceneId\": 201010, \"fightRoles\": [ { \"roleid\": 20001, \"battleCamp\": 1, \"groupCamp\": 1, \"state\": 1 } ] } },"
            + Sync(Sprite(900, 6000001, 7, 2, 20, 12) + ", " + Sprite(901, 5010100, 3, 2, 22, 14), true) + " ],"
            + " \"301011\": [ { \"protocol\": 301012, \"fields\": { \"generalType\": 21101 } }, " + Sync(Sprite(1001, 2110100, 1, 1, 10, 30)) + " ],"
            + " \"301015\": [ { \"protocol\": 301016, \"fields\": { } } ], \"301025\": [ { \"protocol\": 301026, \"fields\": { } } ] },"
            + " \"pushes\": { \"zhangfei\": [ { \"protocol\": 301012, \"fields\": { \"generalType\": 21102 } }, " + Sync(Sprite(1002, 2110200, 1, 1, 12, 30)) + " ],"
            + " \"anger\": [ { \"protocol\": 399054, \"fields\": { \"sceneId\": 201010, \"anger\": 100, \"needAnger\": 100 } } ],"
            + " \"lose\": [ { \"protocol\": 308016, \"fields\": { \"sceneId\": 201010 } } ],"
            + " \"win\": [ { \"protocol\": 308003, \"fields\": { \"citys\": [ { \"cityid\": 201010, \"status\": 1, \"camp\": 1, \"towntap\": 1 } ] } },"
            + " { \"protocol\": 308016, \"fields\": { \"sceneId\": 201010 } } ] } }";
        using (StandInServer server = SignIn(script))
        {
            WorldMapMediator map = MediatorManager.Ins.GetBaseMediator<WorldMapMediator>();
            EnterChengdu(map);
            Assert.Equal(201010, ((PlayerEnterSceneReqSendVo)server.WaitFor(301005).Vo).sceneId);
            // 成都's battlefield (Town.ab) and its cells; the wall's health out of its CityWall maximum
            Assert.Equal(ConfigManager.Ins.Get<TownConfigVo>(201010).battleFieldId, MapManager.Ins.CurrentBattlefieldConfigVo.id);
            Assert.Equal(MapManager.Ins.CurrentBattlefieldConfigVo.resId, MapManager.Ins.currentMapJsonData.mapId);
            // This is the wall unit's hp 1000 over its maximum, not the town info's 8000/10000.
            Assert.Equal("1000/10000", Text("lbl_wall_hp"));

            BattleMediator battle = Open<BattleMediator>();
            // Only the first two slots hold generals, since the team's other types are 0.
            ComponentBattleGeneralView[] team = battle.GetCom("(Grid)grid_team").Items.OfType<ComponentBattleGeneralView>().Take(2).ToArray();
            Assert.Equal(new[] { "touxiang_guanyu", "touxiang_zhangfei" }, team.Select(v => v.sp_battle_army_image.GetUISprite().spriteName));
            Assert.Equal("border_ty_0001_05", team[1].btn_battle_army.Go.GetComponent<UISprite>().spriteName);    // 张飞's quality
            Assert.True(UICamera.Click(team[0].btn_battle_army.Go));
            Assert.True(UICamera.Click(team[1].btn_battle_army.Go));
            // The 301011 requests are counted in Received, and the next assert checks they came in
            // team order.
            Assert.True(RunUntil(() => server.Received.Count(r => r.Protocol == 301011) == 2), "the second general was not dispatched");
            Assert.Equal(new[] { 21101, 21102 }, server.Received.Where(r => r.Protocol == 301011).Select(r => ((PlayerDispatchReqSendVo)r.Vo).generalType));
            server.Push("zhangfei");
            Assert.True(RunUntil(() => Battlefield.Ins.GetPlayerLeaderListByRoleId(20001).Count == 2), "the two generals are not on the field");
            // Once both generals are on the field, neither dispatch button is enabled.
            Assert.False(team[0].btn_battle_army.GetEnable() || team[1].btn_battle_army.GetEnable());

            server.Push("anger");
            // The label shows anger/needAnger from the anger push.
            Assert.True(RunUntil(() => Text("lbl_anger") == "100/100"), "the anger did not fill");
            Click("btn_tactics_1");
            // The first tactic button sends type 1.
            Assert.Equal(1, ((PlayerTacticsReqSendVo)server.WaitFor(301015).Vo).type);
            // The item is picked by its label rather than its position, so the order of spl_items
            // does not matter.
            ComponentBattleItemView wine = Find("spl_items").Items.OfType<ComponentBattleItemView>().First(v => v.lbl_battle_item_name.Text == "烈酒");
            Assert.True(UICamera.Click(wine.btn_battle_item.Go));
            Assert.Equal(1010101, ((PlayerFightItemReqSendVo)server.WaitFor(301025).Vo).itemId);

            // The lose push sends 308016 alone. The win push first sends 308003, giving 201010
            // camp 1, and only then the same 308016, and the result sprite differs between the
            // two.
            server.Push("lose");
            Assert.True(RunUntil(() => Open<TownBattleResultMediator>() != null), "the loss did not open the result");
            Assert.Equal("word_zz_0006_01", ((CSprite)Find("sp_result")).GetUISprite().spriteName);
            Click("btn_sure");
            // Confirming the result leaves the battle for the world map, which EnterChengdu needs
            // for the second entry.
            Assert.True(RunUntil(() => Open<BattleMediator>() == null && Open<WorldMapMediator>() != null), "the battle was not left");

            EnterChengdu(map);
            server.Push("win");
            Assert.True(RunUntil(() => Open<TownBattleResultMediator>() != null), "the win did not open the result");
            Assert.Equal("word_zz_0007_01", ((CSprite)Find("sp_result")).GetUISprite().spriteName);
        }
    }
}
