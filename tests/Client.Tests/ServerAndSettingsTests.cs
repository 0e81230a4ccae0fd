/*
 * Checks how the current server is chosen and overwritten, and how settings and system switches
 * depend on platform and app name. ServerInfo.currentServerInfo is a static that tests set,
 * overwrite and return to null. Platform, app name, device model and screen size are set directly
 * on Application, PluginUtil, SystemInfo and Screen, with EngineLoop.Reset called before tests
 * that rely on their starting values. The settings test writes an XML file, starts the host on
 * that folder and reads the loaded settings per platform. Reflection puts private statics into a
 * known state for the first-read and scene-step checks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ServerAndSettingsTests
{
    static ServerInfo Server(int group, string name, string host, int port)
    {
        return new ServerInfo(false, group, name, host, port, "http://res/", "v1/", "http://web/");
    }

    [Fact]
    public void ResourceUrlsJoinServerVersionAndResourceFolder()
    {
        ServerInfo info = Server(1, "a", "h", 1);
        // The data URL equals the resource URL until a proxy format is set. The format's {0} then
        // takes the resource folder.
        Assert.Equal("http://res/v1/" + GameConstants.ResourceDirPath, info.ResourceServerUrl);
        Assert.Equal("http://res/v1/", info.ResourceServerXmlUrl);
        Assert.Equal(info.ResourceServerUrl, info.ResourceServerDataUrl);
        info.ProxyResourceServerDataUrlFormat = "http://proxy/{0}";
        Assert.Equal("http://proxy/" + GameConstants.ResourceDirPath, info.ResourceServerDataUrl);
    }

    [Fact]
    public void OverwriteCurrentServerInfoKeepsUnsetValues()
    {
        ServerInfo.currentServerInfo = Server(1, "cur", "host", 100);
        // With false, the name is copied, while the null host and port 0 are skipped and neither
        // resource URL nor group changes. With true, the resource URL and proxy code are copied,
        // and the unset web host stays.
        ServerInfo partial = new ServerInfo { name = "new", port = 0, resourceServerUrl = "http://other/", serverGroupNo = 9 };
        ServerInfo.OverwriteCurrentServerInfo(partial, false);
        Assert.Equal("new", ServerInfo.currentServerInfo.name);
        Assert.Equal("host", ServerInfo.currentServerInfo.host);
        Assert.Equal(100, ServerInfo.currentServerInfo.port);
        Assert.Equal("http://res/", ServerInfo.currentServerInfo.resourceServerUrl);
        Assert.Equal(1, ServerInfo.currentServerInfo.serverGroupNo);

        partial.proxyWebSiteCode = (ProxyWebSiteCode)2;
        ServerInfo.OverwriteCurrentServerInfo(partial, true);
        Assert.Equal("http://other/", ServerInfo.currentServerInfo.resourceServerUrl);
        Assert.Equal("http://web/", ServerInfo.currentServerInfo.webAPIHttpHost);
        Assert.Equal((ProxyWebSiteCode)2, ServerInfo.currentServerInfo.proxyWebSiteCode);
    }

    [Fact]
    public void OverwriteByGroupAndFromWorldSelect()
    {
        ServerInfo[] list = { Server(2, "two", "h2", 2), Server(3, "three", "h3", 3), Server(3, "late", "h4", 4) };
        ServerInfo.currentServerInfo = Server(3, "cur", "h", 1);
        ServerInfo.currentServerInfo.resourceServerUrl = "x";
        // Current group 3 picks the first group-3 entry, "three" rather than "late", and its
        // resource URL replaces "x".
        ServerInfo.OverwriteCurrentServerInfoByGroupNo(list);
        Assert.Equal("three", ServerInfo.currentServerInfo.name);
        Assert.Equal("http://res/", ServerInfo.currentServerInfo.resourceServerUrl);

        ServerInfo.currentServerInfo.resourceServerUrl = "x";
        // Switches to group 2's entry but keeps the current resource URL. Group 7 has no entry, so
        // nothing changes.
        ServerInfo.OverwriteCurrentServerInfoFromWorldSelectMenu(2, list);
        Assert.Equal(2, ServerInfo.currentServerInfo.serverGroupNo);
        Assert.Equal("h2", ServerInfo.currentServerInfo.host);
        Assert.Equal("x", ServerInfo.currentServerInfo.resourceServerUrl);

        ServerInfo.OverwriteCurrentServerInfoFromWorldSelectMenu(7, list);
        Assert.Equal(2, ServerInfo.currentServerInfo.serverGroupNo);
        ServerInfo.currentServerInfo = null;
    }

    [Fact]
    public void TitleServersComeFirstElseTheGroupsServers()
    {
        ServerInfo.currentServerInfo = Server(1, "cur", "h", 1);
        // Entries are (group, host, number, title flag).
        ServerMappingInfoList list = new ServerMappingInfoList(new[]
        {
            new ServerMappingInfo(1, "a", 10, false),
            new ServerMappingInfo(1, "t1", 11, true),
            new ServerMappingInfo(2, "t2", 12, true),
            new ServerMappingInfo(1, "t3", 13, true),
        });
        // Returns the current group's title servers in list order, or the same hosts in any order
        // with true. The non-title "a" and group 2's "t2" are left out.
        Assert.Equal(new[] { "t1", "t3" }, list.GetTitleServerHostArray(false).Select(h => h.host));
        Assert.Equal(new[] { "t1", "t3" }, list.GetTitleServerHostArray(true).Select(h => h.host).OrderBy(h => h));
        Assert.StartsWith("t", list.GetTitleServerHostRandom().host);

        // Once t2 is removed, group 2 has no title server, so the array falls back to its ordinary
        // server "b".
        ServerInfo.currentServerInfo.serverGroupNo = 2;
        list.RemoveAt(2);
        list.Add(new ServerMappingInfo(2, "b", 20, false));
        Assert.Equal(new[] { "b" }, list.GetTitleServerHostArray(false).Select(h => h.host));

        HostAndPort proxy = new HostAndPort("proxy", 1);
        // Matches an entry by its number, 20 for "b". Otherwise it returns the given fallback
        // instance itself.
        Assert.Equal("b", list.GetHost(20, proxy).host);
        Assert.Same(proxy, list.GetHost(99, proxy));
        ServerInfo.currentServerInfo = null;
    }

    [Fact]
    public void SettingsFromTheStartPickThePlatformBlock()
    {
        string folder = Archive.NewFolder();
        File.WriteAllText(Path.Combine(folder, GameSystem.SETTING_FILE_NAME), @"<AvabelSetting>
  <Infomation>top</Infomation>
  <ServerInfoList><ServerInfo><serverGroupNo>5</serverGroupNo><name>from settings</name></ServerInfo></ServerInfoList>
  <ForIos><MarketUrl>ios</MarketUrl><Infomation>ios info</Infomation></ForIos>
  <ForEditor><MarketUrl>editor</MarketUrl></ForEditor>
  <ForAndroid><MarketUrl>android</MarketUrl><ApkUrl>apk</ApkUrl></ForAndroid>
  <ForGoogleplay><MarketUrl>googleplay</MarketUrl></ForGoogleplay>
  <ForWindows><MarketUrl>windows</MarketUrl><IgnoreFirstOpenBrowser>true</IgnoreFirstOpenBrowser></ForWindows>
  <ForWinApp><MarketUrl>winapp</MarketUrl></ForWinApp>
</AvabelSetting>");
        EngineLoop.Reset();
        ServerInfo.currentServerInfo = new ServerInfo { serverGroupNo = 5, name = "old" };
        // Starting the host loads the file and overwrites the current server with the settings
        // list entry for group 5.
        Host.Start(folder, 1);
        AvabelSetting s = AvabelSetting.Instance;
        Assert.Equal("from settings", ServerInfo.currentServerInfo.name);
        ServerInfo.currentServerInfo = null;

        // Each platform reads its own block's market URL. Android reads the Google Play block
        // while one exists, and Linux has no block, so it gets null.
        var expected = new Dictionary<RuntimePlatform, string>
        {
            { RuntimePlatform.IPhonePlayer, "ios" }, { RuntimePlatform.WindowsEditor, "editor" }, { RuntimePlatform.OSXEditor, "editor" },
            { RuntimePlatform.WindowsPlayer, "windows" }, { RuntimePlatform.WSAPlayerARM, "winapp" }, { RuntimePlatform.WSAPlayerX86, "winapp" },
            { RuntimePlatform.WSAPlayerX64, "winapp" }, { RuntimePlatform.Android, "googleplay" }, { RuntimePlatform.LinuxPlayer, null },
        };
        foreach (var pair in expected)
        {
            Application.platform = pair.Key;
            Assert.Equal(pair.Value, s.MarketUrlOnPlatform);
        }
        Application.platform = RuntimePlatform.IPhonePlayer;
        // Information falls back to the top-level value when the platform block has none.
        Assert.Equal("ios info", s.InfomationOnPlatform);
        Application.platform = RuntimePlatform.WindowsPlayer;
        Assert.Equal("top", s.InfomationOnPlatform);
        Assert.True(s.IgnoreFirstOpenBrowserOnPlatform);
        Assert.Null(s.ApkUrlOnPlatform);

        Application.platform = RuntimePlatform.Android;
        // With the tormeToAppName name, Android reads the ForAndroid block, including its APK URL.
        // Once the Google Play block is gone, any app name falls back to ForAndroid.
        PluginUtil.AppliName = GameConstants.tormeToAppName;
        Assert.Equal("android", s.MarketUrlOnPlatform);
        Assert.Equal("apk", s.ApkUrlOnPlatform);
        s.ForGoogleplay = null;
        PluginUtil.AppliName = "other";
        Assert.Equal("android", s.MarketUrlOnPlatform);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.False(s.IgnoreFirstOpenBrowserOnPlatform);
        Assert.Equal("top", s.InfomationOnPlatform);
    }

    [Fact]
    public void ForceLowModelMatchesDevicePrefixes()
    {
        AvabelSetting s = new AvabelSetting();
        // No device list means no forced low model. "Phone X" matches the model "Phone X200",
        // while "Phone Y" does not.
        Assert.False(s.ForceLowModelSetting);
        SystemInfo.deviceModel = "Phone X200";
        s.ForceLowModelDevices = new[] { "Tablet", "Phone X" };
        Assert.True(s.ForceLowModelSetting);
        s.ForceLowModelDevices = new[] { "Phone Y" };
        Assert.False(s.ForceLowModelSetting);
        AvabelSetting.Instance = s;
        // The static reads the current instance, whose list holds only "Phone Y".
        Assert.False(GameSystemBase.forceLowModelSetting);
    }

    [Fact]
    public void PlatformFlagsFollowPlatformAndAppName()
    {
        // The Google Play test name counts only on Android, and both it and the develop name count
        // as develop Android.
        EngineLoop.Reset();
        PluginUtil.AppliName = GameConstants.googleplayAppNameTest;
        Assert.False(GameSystemBase.IsGoogleplayPlatform);
        Application.platform = RuntimePlatform.Android;
        Assert.True(GameSystemBase.IsGoogleplayPlatform);
        Assert.True(GameSystemBase.IsDevelopAndroidPlatform);
        Assert.False(GameSystemBase.IsTormeToPlatform);
        PluginUtil.AppliName = GameConstants.developAppName;
        Assert.False(GameSystemBase.IsGoogleplayPlatform);
        Assert.True(GameSystemBase.IsDevelopAndroidPlatform);

        Assert.False(GameSystemBase.IsAndroidTVPlatform());
        // Android TV needs the leanback flag on Android unless the debug override forces it. The
        // override is cleared again afterwards.
        PluginUtil.LeanbackLauncherCategory = true;
        Assert.True(GameSystemBase.IsAndroidTVPlatform());
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.False(GameSystemBase.IsAndroidTVPlatform());
        GameSystemBase.debugForceAndroidTVPlatform = true;
        Assert.True(GameSystemBase.IsAndroidTVPlatform());
        GameSystemBase.debugForceAndroidTVPlatform = false;

        // Windows and WinApp each need both the matching app name and platform; WinApp accepts the
        // WSA players.
        PluginUtil.AppliName = GameConstants.windowsAppNameDev;
        Assert.False(GameSystemBase.IsWindowsPlatform);
        Application.platform = RuntimePlatform.WindowsPlayer;
        Assert.True(GameSystemBase.IsWindowsPlatform);
        PluginUtil.AppliName = GameConstants.winappAppName;
        Assert.False(GameSystemBase.IsWinAppPlatform);
        Application.platform = RuntimePlatform.WSAPlayerX64;
        Assert.True(GameSystemBase.IsWinAppPlatform);
    }

    [Fact]
    public void GooglePlusIsDecidedOnFirstRead()
    {
        // Clearing the private flag makes the next read decide anew. The first read on Android
        // with the Google Play name gives true, and it stays true after the switch to iPhone.
        typeof(GameSystemBase).GetField("confirmedEnableGooglePlus", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        EngineLoop.Reset();
        PluginUtil.AppliName = GameConstants.googleplayAppName;
        Application.platform = RuntimePlatform.Android;
        Assert.True(GameSystemBase.IsEnableGooglePlus);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.True(GameSystemBase.IsEnableGooglePlus);
    }

    [Fact]
    public void NotificationSwitchesNeedTheMasterSwitch()
    {
        // Each sub-switch keeps its own value but reads false while the master switch is off.
        // Turning the master on brings raid and guerrilla back, and siege stays false.
        GameSystemBase.RaidNotifyEnable = true;
        GameSystemBase.GuerrillaNotifyEnable = true;
        GameSystemBase.SiegeNotifyEnable = false;
        GameSystemBase.NotifyEnable = false;
        Assert.False(GameSystemBase.RaidNotifyEnable);
        GameSystemBase.NotifyEnable = true;
        Assert.True(GameSystemBase.RaidNotifyEnable);
        Assert.True(GameSystemBase.GuerrillaNotifyEnable);
        Assert.False(GameSystemBase.SiegeNotifyEnable);
    }

    [Fact]
    public void UiRootSizesAndScreenPositions()
    {
        Archive.Start(new Dictionary<string, byte[]>(), 1);
        Screen.width = 1920;
        Screen.height = 1080;
        // Trace: 1920 by 1080 maps to 1280 by 720, a factor of 2/3, so the screen centre (960,
        // 540) lands on (640, 360).
        Assert.Equal(1280, GameSystemBase.UIRootWidth);
        Assert.Equal(720, GameSystemBase.UIRootHeight);
        Assert.Equal(new Vector3(640, 360, 0), GameSystemBase.GetPositionOnUIRoot(new Vector3(960, 540, 0)));
    }

    [Fact]
    public void SceneStartStepsAndShaderProgress()
    {
        // Setting the private state to Begin restarts the steps. At Begin the control pad step is
        // allowed and the shortcut step is not. The fourth call reports done with progress at
        // totalProgress, and later calls keep reporting done.
        typeof(GameSystemBase).GetField("init_state", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, GameSystemBase.sceneInitState.Begin);
        Assert.Equal(0, GameSystemBase.currentProgress);
        Assert.True(GameSystemBase.isEnableInit(GameSystemBase.sceneInitState.PlayerControlPad));
        Assert.False(GameSystemBase.isEnableInit(GameSystemBase.sceneInitState.ShortCut));
        Assert.False(GameSystemBase.ProgInitSceneState());
        Assert.False(GameSystemBase.ProgInitSceneState());
        Assert.Equal(2, GameSystemBase.currentProgress);
        Assert.False(GameSystemBase.ProgInitSceneState());
        Assert.True(GameSystemBase.ProgInitSceneState());
        Assert.Equal(GameSystemBase.totalProgress, GameSystemBase.currentProgress);
        Assert.True(GameSystemBase.ProgInitSceneState());

        // Shader loading reads as finished at 27 but not at 25.
        GameSystemBase.currentShaderProgress = 25;
        Assert.False(GameSystemBase.shaderLoadFinished);
        GameSystemBase.currentShaderProgress = 27;
        Assert.True(GameSystemBase.shaderLoadFinished);
    }
}
