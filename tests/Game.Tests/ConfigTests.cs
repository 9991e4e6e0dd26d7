/*
 * Checks that CSV text given to ConfigManager.Add becomes config VOs found by id and by list, and
 * that Language fills text parameters and writes numbers in Chinese. Tables are added from
 * strings, and ids above 9990000 and 901/902 keep the added rows apart from rows already loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// ConfigManager (CSV table -> config VOs) and Language (language table texts)
// the game's singletons (ConfigManager.Ins, Game.Ins) are made on first use, not thread-safe: one collection
[Collection("Game")]
public class ConfigTests
{
    /// <summary>
    /// Language needs a Game; one is made only while Game.Ins is null, so repeated calls share it.
    /// </summary>
    static void EnsureGame()
    {
        if (Game.Ins == null)
        {
            new GameObject("Game").AddComponent<Game>();    // the start object, as the player makes it (Awake)
        }
    }

    [Fact]
    public void AddParsesCsvIntoVoFieldsAndCallsInit()
    {
        // The CSV covers a BOM before the header, a quoted name with a comma, doubled quotes and a
        // newline, a column no field matches, a short row, a blank line and a non-number in an int
        // column.
        string csv = "\uFEFFid,nameChinese,hp,size,tactics,position_x,position_z,noSuchColumn\r\n"
            + "9990001,\"Zhang, \"\"Fei\"\"\nthe bold\",300,1.5,2;3,10.5,-4,x\r\n"
            + "9990002,Guan Yu\r\n"            // short row: the rest keep their defaults
            + "\r\n"                            // blank line: skipped
            + "9990003,Bad,abc,2.25\n";        // malformed int: 0, the row still loads
        ConfigManager.Ins.Add("Npc", csv);

        NpcConfigVo vo = ConfigManager.Ins.Get<NpcConfigVo>(9990001);
        Assert.Equal("Zhang, \"Fei\"\nthe bold", vo.nameChinese);
        Assert.Equal(300, vo.hp);
        Assert.Equal(1.5f, vo.size);
        Assert.Equal(2f, vo.bodyHeight);                       // column missing: default kept
        // listSkill is {0, 2, 3}: skillId, left at 0, then tactics 2;3.
        Assert.Equal(new[] { 0, 2, 3 }, vo.listSkill);          // Init ran: skillId + tactics split on ';'
        Assert.Equal(new Vector3(10.5f, 0f, -4f), vo.position); // private position_x/_z -> position

        NpcConfigVo shortRow = ConfigManager.Ins.Get<NpcConfigVo>(9990002);
        Assert.Equal("Guan Yu", shortRow.nameChinese);
        Assert.Equal(0, shortRow.hp);
        Assert.Equal(string.Empty, shortRow.tactics);

        NpcConfigVo bad = ConfigManager.Ins.Get<NpcConfigVo>(9990003);
        Assert.Equal(0, bad.hp);
        Assert.Equal(2.25f, bad.size);

        Assert.Null(ConfigManager.Ins.Get<NpcConfigVo>(42));
        // Where keeps only these rows, and their order is the CSV's order.
        Assert.Equal(new[] { 9990001, 9990002, 9990003 }, ConfigManager.Ins.GetList<NpcConfigVo>().Select(v => v.id).Where(id => id > 9990000));
    }

    [Fact]
    public void GetListIsTheListCallersHoldAndAnIdAddedAgainReplacesItsRow()
    {
        // held is taken before either Add, so Assert.Same shows that Add updates this list in
        // place.
        var held = ConfigManager.Ins.GetList<MilitaryConfigVo>();
        ConfigManager.Ins.Add("Military", "id,number\n901,1.5\n902,2\n");
        // Adding id 901 again sets number to 3 and keeps 902 and the order of the ids.
        ConfigManager.Ins.Add("Military", "id,number\n901,3\n");
        Assert.Same(held, ConfigManager.Ins.GetList<MilitaryConfigVo>());
        Assert.Equal(3f, ConfigManager.Ins.Get<MilitaryConfigVo>(901).number);
        Assert.Equal(new[] { 901, 902 }, held.Select(v => v.id).Where(id => id == 901 || id == 902));
    }

    [Fact]
    public void EveryTableResInitMgrLoadsHasItsConfigVo()
    {
        foreach (string table in CSVFilter.Ins.GetConfigList())
        {
            // Each table name plus "ConfigVo" must name a BaseConfigVo subclass in the config
            // assembly.
            System.Type type = typeof(BaseConfigVo).Assembly.GetType(table + "ConfigVo");
            Assert.True(type != null && type.IsSubclassOf(typeof(BaseConfigVo)), table);
        }
    }

    [Fact]
    public void LanguageFillsParametersAndMarksMissingIds()
    {
        EnsureGame();
        ConfigManager.Ins.Add("Language", "id,textChinese,textEnglish\n9907,获得{0}个{1},Got {0} {1}\n9908,{没有参数}\n");
        // textChinese is used: {0} takes 3 and {1} takes 铜币.
        Assert.Equal("获得3个铜币", Language.GetTextByLanguageId(9907, 3, "铜币"));
        Assert.Equal("{没有参数}", Language.GetTextByLanguageId(9908));
        // A missing id gives # followed by the id.
        Assert.Equal("#99999", Language.GetTextByLanguageId(99999));
    }

    [Fact]
    public void NumbersInChinese()
    {
        Assert.Equal("十二", Language.NumChangeToChinese("12"));
        Assert.Equal("一百零五", Language.NumToChinese(105));
        Assert.Equal("一万零一十五", Language.NumToChinese(10015));
    }
}
