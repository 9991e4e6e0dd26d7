using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using GameServer;
using Xunit;
using static Play;

// App launch and hot-update, common UI, debug tools; each through the screens a player uses.
[Collection("Game")]
public class LaunchAndDebugToolsTests
{
    // the server names a newer table version (cfg2, where the flag table's 朱雀旗 is renamed): HashManager sees the
    // table's md5 differ, downloads it under the update screen (0 of 1 tables) before the tables are loaded, and the
    // game reads the new row
    [Fact]
    public void NewerTableVersionOnTheServerIsDownloadedAndRead()
    {
        // A fresh folder each run: File.Copy below does not overwrite, so a leftover cfg2 would
        // make it throw.
        string root = Path.Combine(Path.GetTempPath(), "game-tests-res-" + Guid.NewGuid().ToString("N"));
        string cfg2 = Path.Combine(root, "windows", "cfg2");
        // cfg2 starts as an exact copy of cfg1, so the flag table is the only one whose hash
        // changes.
        foreach (string file in Directory.GetFiles(Path.Combine(RepoRoot(), "config", "windows", "cfg1"), "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(cfg2, Path.GetRelativePath(Path.Combine(RepoRoot(), "config", "windows", "cfg1"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        string flag = Path.Combine(cfg2, "config", "Flag.ab");
        // The commas match the name as a whole field only; these same bytes are written and
        // hashed, so ver_csv's md5 and length fit the file.
        byte[] data = Encoding.UTF8.GetBytes(File.ReadAllText(flag).Replace(",朱雀旗,", ",朱雀新旗,"));
        File.WriteAllBytes(flag, data);
        string ver = Path.Combine(cfg2, "ver_csv.txt");
        // Only the Flag entry is rewritten, as "config/Flag,<lowercase md5>,<length>"; the rest
        // keep cfg1's hashes, hence 0/1 on the update screen.
        File.WriteAllLines(ver, File.ReadAllLines(ver).Select(line => line.StartsWith("config/Flag,")
            ? "config/Flag," + Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant() + "," + data.Length : line));

        // resVersion 2 with resUrl at root points at the cfg2 copy; codeVersion and minCodeVersion
        // stay 1, so no update pop-up stops the launch.
        string extra = @"{ ""replies"": { ""100005"": [ { ""protocol"": 100006, ""fields"": { ""curTime"": ""now"",
            ""vo"": { ""id"": 1, ""resVersion"": 2, ""minCodeVersion"": 1, ""codeVersion"": 1, ""resUrl"": ""file://" + root + @"/"",
                ""assetUrl"": ""1"", ""status"": 0, ""tips1"": """", ""tips2"": """", ""apkUrl"": """", ""payUrl"": """", ""check"": false } } } ] } }";
        using (StandInServer server = SignIn())
        {
            // The stock name is read first, so the later change can only come from the download.
            Assert.Equal("朱雀旗", ConfigManager.Ins.Get<FlagConfigVo>(7010100).nameChinese);
        }
        using (StandInServer server = Touch(extra))
        {
            Assert.True(RunUntil(() => Open<ResUpdateMediator>() != null), "the update screen did not open");
            // Read as soon as the screen opens, before the one table is done.
            Assert.Equal("0/1", Text("lbl_progress"));
            Assert.True(RunUntil(() => Open<ResUpdateMediator>() == null && Find("btn_login") != null), "the sign-in screen did not follow the update");
            // The download is also recorded: the persistent ver_csv holds the new hash.
            string local = File.ReadAllText(BundleManager.Ins.pathPersistent + HashManager.VER_CSV);
            Assert.Contains("config/Flag," + Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant(), local);
            Assert.Equal("朱雀新旗", ConfigManager.Ins.Get<FlagConfigVo>(7010100).nameChinese);
            // A row left alone still reads the same.
            Assert.Equal("玄武旗", ConfigManager.Ins.Get<FlagConfigVo>(7020100).nameChinese);
        }
        Directory.Delete(root, true);
    }

    // the debug overlay: F1 shows its button, which shows the last log lines; unticking the log box leaves the errors
    [Fact]
    public void F1ShowsTheDebugButtonWhoseOverlayShowsTheLastLogs()
    {
        using (StandInServer server = SignIn())
        {
            Assert.Null(Find("btn_debug"));
            UnityEngine.Input.PressKey(UnityEngine.KeyCode.F1);
            Assert.True(RunUntil(() => Find("btn_debug") != null), "F1 did not show the debug button");
            Click("btn_debug");
            Assert.Contains(Text("lbl_content").Split('\n'), line => line.StartsWith("["));   // a log line: "[channel] ..."
            Click("cb_log");
            Assert.DoesNotContain(Text("lbl_content").Split('\n'), line => line.StartsWith("["));
        }
    }

    // the login server is not there yet: the system pop-up tells the player and offers 重试; once the server is up,
    // clicking it connects again and the sign-in screen opens
    [Fact]
    public void LoginServerDownShowsSystemPopUpWhoseRetryConnects()
    {
        // Port 0 lets the system pick a free port; the listener stops at once, so nothing answers
        // there and the first connect fails.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        StartGame();
        Assert.True(RunUntil(() => Open<StartMediator>() != null), "the start screen did not open");
        Type("ip", "127.0.0.1:" + port);
        Click("btn_Touch");
        Assert.True(RunUntil(() => Open<SysPopUpMediator>() != null), "no pop-up");
        Assert.Contains("连接登录服务器失败，请检查网络后重试", Text("lbl_content"));
        Assert.Equal("重试", Text("lbl_ok"));
        // The server takes that port only after the pop-up is up, so only the retry can reach it.
        using (StandInServer server = new StandInServer(Script("signin-again.json"), port).Start())
        {
            Click("btn_ok");
            Assert.True(RunUntil(() => Open<SysPopUpMediator>() == null), "the pop-up did not close");
            Assert.True(RunUntil(() => Find("btn_login") != null), "the sign-in screen did not open");
            // The retried connection sends 100005, the request answered with the version.
            Assert.NotNull(server.WaitFor(100005));
        }
    }

    // the server's code is newer than the client's (codeVersion 2, the client 1): the system pop-up asks to update
    // with the server's tip, the tables are not loaded and no sign-in screen opens; 更新 opens the download address
    [Fact]
    public void OlderClientIsAskedToUpdateAndGoesNoFurther()
    {
        string extra = @"{ ""replies"": { ""100005"": [ { ""protocol"": 100006, ""fields"": { ""curTime"": ""now"",
            ""vo"": { ""id"": 1, ""resVersion"": 1, ""minCodeVersion"": 2, ""codeVersion"": 2, ""resUrl"": ""file://config/"",
                ""assetUrl"": ""1"", ""status"": 0, ""tips1"": """", ""tips2"": ""新版本2.0"", ""apkUrl"": ""http://example.com/game.apk"",
                ""payUrl"": """", ""check"": false } } } ] } }";
        using (StandInServer server = Touch(extra))
        {
            Assert.True(RunUntil(() => Open<SysPopUpMediator>() != null), "no pop-up");
            Assert.Contains("当前版本过低，请更新到最新版本。新版本2.0", Text("lbl_content"));
            Assert.Equal("更新", Text("lbl_ok"));
            // A short wait that has to run out with no sign-in screen.
            Assert.False(RunUntil(() => Find("btn_login") != null, 1), "the sign-in screen opened");
            Click("btn_ok");
            Assert.Equal("http://example.com/game.apk", UnityEngine.Application.lastOpenedURL);
        }
    }
}
