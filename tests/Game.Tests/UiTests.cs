/*
 * Each fact drives mediators held by the shared Game instance. The constructor creates that
 * instance only when none exists yet, and registers the four probe types. Because registrations
 * and open windows outlive a single test, every fact closes what it opened, and most do so in a
 * finally block. The probe writes the name of each framework call into its log, so a fact can
 * assert the order of those calls. Depth checks read the UIPanel depth from the window's root
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The UI framework as MediatorManager and the screens use it: a mediator's load and open order, the depth
// stacking MediatorManager does through SetDepthOffset, WindowLayoutMgr's exclusion groups, a click through the
// NGUI stand-in reaching a mediator's delegate, the per-frame tick, and component views added to containers.
[Collection("Game")]
public class UiTests : System.IDisposable
{
    // A window that records what the framework calls on it.
    public class UiProbeMediator : BaseMediator
    {
        /// <summary>
        /// Each override appends its own name, giving the order the framework called them; the list
        /// survives closes and reopens, so a fact clears it before it starts.
        /// </summary>
        public readonly List<string> log = new List<string>();
        public CScrollPanel spl_items;

        public override void LoadWin()
        {
            log.Add("LoadWin");
            // The log entry comes before the prefab load, so "LoadWin" is recorded ahead of
            // everything the loaded window triggers.
            LoadWinPrefab("panel/test/panel_probe");
        }

        protected override void GetCom()
        {
            // Stays null until Init runs, so the AddItem fact opens the probe before it uses the
            // list.
            spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        }

        protected override void Init()
        {
            log.Add("Init");
            GetCom();
            // Base depth of 40: the facts expect the panel depth to be 40 plus depthOffset, e.g. a
            // closed window with offset 0 sits at 40.
            SetFix(40);
        }

        public override void InitFontSettingKorea()
        {
            log.Add("Korea");
        }

        protected override void FirstOpen()
        {
            log.Add("FirstOpen");
        }

        public override void UpdateWin()
        {
            log.Add("UpdateWin");
        }
    }

    /// <summary>
    /// These empty subclasses exist only as distinct types, since mediators are registered and
    /// fetched by type; each gets its own instance, log and depth.
    /// </summary>
    public class UiProbeOtherMediator : UiProbeMediator
    {
    }

    public class UiGroupAMediator : UiProbeMediator
    {
    }

    public class UiGroupBMediator : UiProbeMediator
    {
    }

    public UiTests()
    {
        // Only the first construction creates Game; later test instances reuse the one already
        // registered.
        if (Game.Ins == null)
        {
            //Game.Awake registers everything (MvcManager.Init + InitMediator)
            new GameObject("Game").AddComponent<Game>();
        }
        // Makes an exception thrown inside a frame fail the test instead of only being logged;
        // Dispose switches it back.
        PlayerLoop.RethrowExceptions = true;
        MediatorManager.Ins.AddBaseMediator<UiProbeMediator>();
        MediatorManager.Ins.AddBaseMediator<UiProbeOtherMediator>();
        MediatorManager.Ins.AddBaseMediator<UiGroupAMediator>();
        MediatorManager.Ins.AddBaseMediator<UiGroupBMediator>();
    }

    public void Dispose()
    {
        PlayerLoop.RethrowExceptions = false;   // the other tests' frames log a script's exception, as Unity does
    }

    private static T Get<T>() where T : BaseMediator
    {
        return MediatorManager.Ins.GetBaseMediator<T>();
    }

    private static int PanelDepth(BaseMediator bm)
    {
        return bm.panel.go.GetComponent<UIPanel>().depth;
    }

    [Fact]
    public void FirstOpenLoadsSynchronouslyInOrderAndLaterOpensOnlyRefresh()
    {
        UiProbeMediator probe = Get<UiProbeMediator>();
        // Destroying the window and clearing the log makes the next Open a first open, so the load
        // path runs again.
        probe.DestoryWin();
        probe.log.Clear();
        ELanguageType language = Game.Ins.curLanguageType;
        // Selecting Korea makes the Korea font hook run; the finally block restores the previous
        // language even if Open throws.
        Game.Ins.curLanguageType = ELanguageType.Korea;
        try
        {
            probe.Open();
            probe.Close();
            probe.Open();
        }
        finally
        {
            Game.Ins.curLanguageType = language;
            probe.Close();
        }

        // The first open yields five entries, from LoadWin through UpdateWin; the reopen after
        // Close adds only a single UpdateWin.
        Assert.Equal(new[] { "LoadWin", "Init", "Korea", "FirstOpen", "UpdateWin", "UpdateWin" }, probe.log);
        Assert.Same(UIRootManager.Ins.uiRoot.transform, probe.panel.go.transform.parent);
        Assert.False(probe.panel.go.activeSelf);
        Assert.DoesNotContain(probe, BaseMediator.OpenList);
    }

    [Fact]
    public void OpenWindowsStackAndClosingOneLowersTheOnesAbove()
    {
        UiProbeMediator lower = Get<UiProbeMediator>();
        UiProbeOtherMediator upper = Get<UiProbeOtherMediator>();
        MaskMediator mask = Get<MaskMediator>();
        try
        {
            lower.Open();
            upper.Open();
            mask.Open();

            // Each window opened on top sits 10 above the one below; e.g. lower at offset 0 puts
            // upper at 10, with panel depth 50.
            Assert.Equal(lower.depthOffset + 10, upper.depthOffset);
            Assert.Equal(40 + upper.depthOffset, PanelDepth(upper));
            //系统层界面不参与层叠
            Assert.True(mask.IsFixed);
            Assert.Equal(0, mask.depthOffset);
            Assert.Equal((int)eMediatorDepth.MaskMediator, PanelDepth(mask));

            int upperBefore = upper.depthOffset;
            // Closing lower resets its own offset and moves the window above down by 10, e.g. from
            // 10 to 0, which puts its panel depth back at 40.
            lower.Close();
            Assert.Equal(0, lower.depthOffset);
            Assert.Equal(40, PanelDepth(lower));
            Assert.Equal(upperBefore - 10, upper.depthOffset);
            Assert.Equal(40 + upper.depthOffset, PanelDepth(upper));
        }
        finally
        {
            mask.Close();
            upper.Close();
            lower.Close();
        }
    }

    [Fact]
    public void OpeningAWindowClosesTheOtherMemberOfItsExclusionGroup()
    {
        // Both types join the menu group, so opening the second must close the first.
        Singleton<WindowLayoutMgr>.Ins.AddMediator<UiGroupAMediator>(WindowLayoutMgr.EMediatorExclusionGroup.menu);
        Singleton<WindowLayoutMgr>.Ins.AddMediator<UiGroupBMediator>(WindowLayoutMgr.EMediatorExclusionGroup.menu);
        UiGroupAMediator first = Get<UiGroupAMediator>();
        UiGroupBMediator second = Get<UiGroupBMediator>();
        try
        {
            first.Open();
            second.Open();

            Assert.False(first.IsOpen);
            Assert.True(second.IsOpen);
            Assert.DoesNotContain(first, BaseMediator.OpenList);
        }
        finally
        {
            second.Close();
            first.Close();
        }
    }

    [Fact]
    public void ClickOnThePopUpsButtonReachesItsDelegateAndClosesIt()
    {
        bool sure = false;
        MediatorManager.Ins.OpenPopUpMediatorOne("content", delegate { sure = true; }, "OK", "title");
        PopUpMediator popUp = Get<PopUpMediator>();
        Assert.True(popUp.IsOpen);
        CButton btnOk = popUp.GetCom("(Button)btn_ok") as CButton;

        // The same click returns false once the popup has closed, which the last assertion checks.
        Assert.True(UICamera.Click(btnOk.Go));

        Assert.True(sure);
        Assert.False(popUp.IsOpen);
        Assert.False(UICamera.Click(btnOk.Go));
    }

    [Fact]
    public void MaskThatBlocksControlClosesItselfThroughThePerFrameTick()
    {
        MaskMediator mask = Get<MaskMediator>();
        // The mask stays up for 0.5 s. After one 0.3 tick the elapsed time is 0.3 and it is still
        // open; after the second tick it is 0.6, past 0.5, so it closes.
        mask.CanNotControl(0.5f);
        Assert.True(mask.IsOpen);

        MediatorManager.Ins.Update(0.3f);
        Assert.True(mask.IsOpen);
        MediatorManager.Ins.Update(0.3f);
        Assert.False(mask.IsOpen);
    }

    [Fact]
    public void AddItemBuildsViewsUnderTheScrollGridAndClearItemRemovesThem()
    {
        UiProbeMediator probe = Get<UiProbeMediator>();
        probe.Open();
        try
        {
            CScrollPanel list = probe.spl_items;
            List<ComponentEquipCostItemView> items = new List<ComponentEquipCostItemView>();
            for (int i = 0; i < 3; i++)
            {
                ComponentEquipCostItemView item = list.AddItem<ComponentEquipCostItemView>();
                item.lbl_item.Text = "item" + i;
                items.Add(item);
            }
            //组件的控件在组件自己的节点下; 界面按名字找不到组件里的控件, 同名的是界面自己的另一个
            Assert.Same(items[0].go.transform, items[0].sp_item.tf.parent);
            CGameObject windowSprite = probe.panel.GetCom("(Sprite)sp_item");
            Assert.NotSame(items[0].sp_item.Go, windowSprite.Go);
            Assert.Same(windowSprite, probe.panel.GetCom<CSprite>("sp_item"));

            // After item 1 is removed and the grid repositioned, item 2 moves up into the second
            // row at -gridInterval, while item 0 stays at the origin.
            ComponentManager.Ins.RemoveComponentView(items[1]);
            list.Reposition(true);
            Transform grid = list.Go.transform.Find("offset");
            Assert.Equal(2, grid.childCount);
            float cell = list.gridInterval;
            Assert.Equal(Vector3.zero, items[0].go.transform.localPosition);
            Assert.Equal(new Vector3(0f, -cell, 0f), items[2].go.transform.localPosition);

            // Clearing must empty both the grid's child transforms and the Items list.
            list.ClearItem();
            Assert.Equal(0, grid.childCount);
            Assert.Empty(list.Items);
        }
        finally
        {
            probe.Close();
        }
    }
}
