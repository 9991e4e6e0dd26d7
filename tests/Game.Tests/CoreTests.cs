/*
 * Unit tests for three things: the frame-driven TimerMgr, the GameUtil time-format helpers and the
 * sound settings that LocalDataMgr keeps in player prefs. Each timer test builds its own TimerMgr
 * and moves time forward only through explicit Update deltas, so when a callback fires depends on
 * the sums of those steps. The sound test points Application.persistentDataPath at temporary
 * folders so the prefs file is written there. Its finally block resets the players and puts the
 * original path back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void TimerFiresOnceAfterItsDelayWithTheCallersArgumentsFromIndexOne()
    {
        TimerMgr timer = new TimerMgr();
        List<object[]> calls = new List<object[]>();
        // The two zeros and "bundle" follow the timer type. The asserts below expect the callback
        // to get a two-element array with "bundle" at index 1.
        timer.AddTimer(args => calls.Add(args), 1f, TimerMgr.eTaskType.OneTime, 0, 0, "bundle");

        // 0.6 s is short of the 1 s delay, so nothing fires yet. The second 0.6 s step brings the
        // total to 1.2 s, past the delay.
        timer.Update(0.6f);
        Assert.Empty(calls);
        timer.Update(0.6f);
        Assert.Single(calls);
        Assert.Equal(2, calls[0].Length);
        Assert.Equal("bundle", calls[0][1]);
        // A OneTime timer must not fire again: a further 5 s step adds no call.
        timer.Update(5f);
        Assert.Single(calls);
    }

    [Fact]
    public void TimerAddedInsideACallbackWaitsForTheNextFrame()
    {
        TimerMgr timer = new TimerMgr();
        int inner = 0;
        // The outer timer has zero delay and adds an inner zero-delay timer from inside its
        // callback. The first Update must not run a timer added during that same pass, so inner
        // stays 0 until the second Update.
        timer.AddTimer(a => timer.AddTimer(b => inner++, 0f), 0f);

        timer.Update(0.1f);
        Assert.Equal(0, inner);
        timer.Update(0.1f);
        Assert.Equal(1, inner);
    }

    [Fact]
    public void ClearCancelsPendingTimersAndTheRestOfTheFrame()
    {
        TimerMgr timer = new TimerMgr();
        List<string> fired = new List<string>();
        // Both 0.5 s timers fall due in the same 1 s step. The first one calls Clear, and the
        // second must not run even though it was already due. The 2 s timer must also be gone
        // before the 5 s step.
        timer.AddTimer(a => { fired.Add("first"); timer.Clear(); }, 0.5f);
        timer.AddTimer(a => fired.Add("second"), 0.5f);
        timer.AddTimer(a => fired.Add("later"), 2f);

        timer.Update(1f);
        timer.Update(5f);
        Assert.Equal(new[] { "first" }, fired);
    }

    [Fact]
    public void TimeStringsDropLeadingUnitsAsTheirNamesSay()
    {
        // 3725 s = 1 h, 2 min, 5 s. A negative count clamps to all zeros.
        Assert.Equal("01:02:05", GameUtil.GetTimeString(3725));
        Assert.Equal("00:00:00", GameUtil.GetTimeString(-3));
        // The hour field is dropped only when it is zero: 125 s = 2 min 5 s, while 3725 s keeps
        // its hour.
        Assert.Equal("02:05", GameUtil.GetTimeStringFilterHour(125));
        Assert.Equal("01:02:05", GameUtil.GetTimeStringFilterHour(3725));
        // With hours and minutes both dropped, 9 s leaves only the seconds, padded to two digits.
        Assert.Equal("09", GameUtil.GetTimeStringFilterHourMin(9));
        // 90061 s = 86400 s (one day) + 3661 s, which is 1 h 1 min 1 s.
        Assert.Equal("1天 01:01:01", GameUtil.GetTimeStringWithDay(90061));
        // 3605 s = 1 h 0 min 5 s. The zero minute between nonzero units is kept, but leading zero
        // units are dropped, so 5 s shows seconds only.
        Assert.Equal("1小时0分5秒", GameUtil.GetTimeStringChinese(3605));
        Assert.Equal("5秒", GameUtil.GetTimeStringChinese(5));
    }

    [Fact]
    public void SoundSettingsPersistThroughPlayerPrefsAndStartAtFullVolume()
    {
        string old = Application.persistentDataPath;
        // A GUID-named temporary folder per run keeps prefs from earlier runs out of the checks.
        string dir = Path.Combine(Path.GetTempPath(), "core-tests-" + Guid.NewGuid().ToString("N"));
        string other = dir + "-other";
        try
        {
            Application.persistentDataPath = dir;
            // A fresh folder has no prefs file, so the defaults apply: full BGM volume and sound
            // effects not muted.
            Assert.Equal(1f, LocalDataMgr.Ins.GetBgmVolume());
            Assert.False(LocalDataMgr.Ins.GetSeMute());

            // The player properties are set rather than LocalDataMgr, so the later reads show
            // whether those setters write through to the prefs.
            SoundManager.Ins.bgmPlayer.Volume = 0.25f;
            SoundManager.Ins.sePlayer.IsMute = true;
            LocalDataMgr.Ins.SetOtherConsumeMute(true);

            // another prefs file, then back: the values come from the file
            Application.persistentDataPath = other;
            // The other folder holds no saved flag, so the default false is read.
            Assert.False(LocalDataMgr.Ins.GetOtherConsumeMute());
            Application.persistentDataPath = dir;
            Assert.Equal(0.25f, LocalDataMgr.Ins.GetBgmVolume());
            Assert.True(LocalDataMgr.Ins.GetSeMute());
            Assert.True(LocalDataMgr.Ins.GetOtherConsumeMute());
        }
        finally
        {
            // The volume and mute are reset while the path still points at the temporary folder,
            // so the reset writes there. Only after that is the original path restored.
            Application.persistentDataPath = dir;
            SoundManager.Ins.bgmPlayer.Volume = 1f;
            SoundManager.Ins.sePlayer.IsMute = false;
            Application.persistentDataPath = old;
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            if (Directory.Exists(other)) Directory.Delete(other, true);
        }
    }
}
