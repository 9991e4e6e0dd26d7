/*
 * Tests DataManager's registry of BaseData objects and GeneralData's bookkeeping of generals, the
 * team and supply timers. Two small nested BaseData types give the registry something to add,
 * fetch and update. The GeneralData tests feed message VOs into it, count what its delegates
 * report and check its getters.
 */
using System.Collections.Generic;
using Xunit;

// DataManager (data objects made at registration) and GeneralData's rules
// the game's singletons (ConfigManager.Ins, Game.Ins) are made on first use, not thread-safe: one collection
[Collection("Game")]
public class DataTests
{
    /// <summary>
    /// Adds up every delta it receives, so the test can see that DataManager.Update reaches the
    /// registered object.
    /// </summary>
    class FirstData : BaseData
    {
        public float updated;
        public override void Update(float deltaTime) { updated += deltaTime; }
    }

    class SecondData : BaseData { }

    [Fact]
    public void AddBaseDataCreatesTheInstanceAtOnce()
    {
        var dm = new DataManager();
        dm.AddBaseData<FirstData>();
        FirstData first = dm.GetBaseData<FirstData>();
        Assert.NotNull(first);                         // before Init
        dm.AddBaseData<FirstData>();                   // again: the first one stays
        Assert.Same(first, dm.GetBaseData<FirstData>());
        Assert.Null(dm.GetBaseData<SecondData>());      // never registered
        // Update on the manager reaches the registered instance with the same delta, 0.5.
        dm.Update(0.5f);
        Assert.Equal(0.5f, first.updated);
    }

    static GeneralMessageVo General(int type, bool isExist)
    {
        // leaderId is derived from the type, for example 21001 gives 2100100. isExist says whether
        // the player still owns the general.
        return new GeneralMessageVo { type = type, leaderId = type * 100, isExist = isExist, equipArr = new long[0] };
    }

    [Fact]
    public void RobbedGeneralIsKnownButNotOwned()
    {
        var data = new GeneralData();
        var added = new List<int>();
        var deleted = new List<int>();
        data.addGeneralDelegate += t => added.Add(t);
        data.deleteGeneralDelegate += t => deleted.Add(t);

        // The general arrives owned, so addGeneralDelegate fires once with 21001.
        data.UpdateGeneral(General(21001, true), true);
        // Nine team slots, with the general in slot 0.
        data.UpdateTeam(new TeamMessageVo { generalTypes = new[] { 21001, 0, 0, 0, 0, 0, 0, 0, 0 } });
        data.UpdateGeneral(General(21001, false), true);   // robbed

        Assert.Equal(new[] { 21001 }, added);
        Assert.Equal(new[] { 21001 }, deleted);
        // After the robbery, GetGeneral, the general list and the team slot all skip the general,
        // while MGetGeneral still finds its record.
        Assert.Null(data.GetGeneral(21001));
        Assert.NotNull(data.MGetGeneral(21001));
        Assert.Empty(data.GetGeneralList());
        Assert.Null(data.GetTeamGeneral(0));

        int[] team = data.GetTeam();
        team[0] = 0;                                       // callers edit a copy before sending it
        // GetTeam hands out a copy, so editing the returned array leaves the stored team
        // unchanged.
        Assert.Equal(21001, data.GetTeam()[0]);
    }

    [Fact]
    public void SupplyCountsDownAndCompletes()
    {
        var data = new GeneralData();
        int completed = 0;
        data.generalSupplyCompleteDelegate += () => completed++;
        // General 1 needs 10 s and 4 s have passed, so 6 s remain. General 2 queues behind it with
        // 5 s.
        data.UpdateGeneralSupplement(new GeneralSupplyMessageVo { generalType = 1, needTime = 10, passTime = 4 });
        data.UpdateGeneralSupplement(new GeneralSupplyMessageVo { generalType = 2, needTime = 5 });

        // After 5.5 s, 0.5 s remain for general 1, so it is still the one supplying.
        data.Update(5.5f);
        Assert.Equal(1, data.GetGeneralSupplyMessageVo().generalType);
        data.Update(1f);                                   // 6 s left at the start: done
        // The 1 s step finishes general 1: the completion delegate fires once and the queue moves
        // on to general 2.
        Assert.Equal(1, completed);
        Assert.Equal(2, data.GetGeneralSupplyMessageVo().generalType);
        data.GeneralSupplyComplete();                      // gold: all done
        Assert.False(data.IsGeneralSupplying());
    }
}
