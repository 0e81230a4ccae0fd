/*
 * Runs the whole client start against master-data archives and settings files in temp folders,
 * then checks what it leaves in static state: the system instance, UI anchors, loaded tables,
 * settings and the init flag. Each test calls EngineLoop.Reset before Host.Start. Because results
 * land in statics, a test that needs a blank setting resets it itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Each row is a key with a one-byte length followed by three values with two-byte lengths;
    /// missing values are written as empty strings.
    /// </summary>
    public static byte[] ConstTable(params string[][] rows)
    {
        TableWriter w = new TableWriter();
        foreach (string[] row in rows)
        {
            w.Row().Utf8Len1(row[0]);
            for (int i = 1; i <= 3; i++) w.Utf8Len2(i < row.Length ? row[i] : "");
        }
        return w.ToBytes();
    }

    [Fact]
    public void StartLoadsArchiveAndSettingsAndFinishesSceneStart()
    {
        // The archive gets the default name dat.zip, and its single constData entry is why
        // loadedCount is 1 below.
        string folder = Archive.Write(Archive.NewFolder(), new Dictionary<string, byte[]> { { "constData", ConstTable(new[] { "IsEnabledPushNotifications", "1" }) } });
        File.WriteAllText(Path.Combine(folder, GameSystem.SETTING_FILE_NAME),
            "<AvabelSetting><Infomation>hello</Infomation><ForceLowModelDevices><string>Model</string></ForceLowModelDevices></AvabelSetting>");
        EngineLoop.Reset();

        GameSystem system = Host.Start(folder, 5);

        Assert.Same(system, GameSystemBase.base_inst);
        Assert.NotNull(GameSystemBase.UIRoot);
        Assert.Equal("AnchorCenter", GameSystemBase.AnchorCenter.name);
        Assert.Equal("AnchorParty", GameSystemBase.AnchorParty.name);
        Assert.Equal("1", GlobalResources.GLOBAL_RESOURCES.constData.Find("IsEnabledPushNotifications").value[0]);
        Assert.Equal(1, GlobalResources.GLOBAL_RESOURCES.loadedCount);
        Assert.Equal("hello", AvabelSetting.Instance.Infomation);
        Assert.True(GameSystemBase.isInitFinished);
    }

    [Fact]
    public void ShippedSampleStarts()
    {
        // Walks up from the test binaries to the first folder holding a sample directory. If none
        // is found, GetDirectoryName reaches null and Path.Combine throws.
        string sample = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(sample, "sample"))) sample = Path.GetDirectoryName(sample);
        string folder = Archive.NewFolder();
        // The start runs on a copy of the shipped files in a fresh folder.
        foreach (string file in Directory.GetFiles(Path.Combine(sample, "sample"))) File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        EngineLoop.Reset();

        Host.Start(folder, 10);

        Assert.Equal(1, AvabelSetting.Instance.ServerInfoList[0].serverGroupNo);
        Assert.True(GlobalResources.GLOBAL_RESOURCES.loadedCount > 0);
        Assert.Equal(100, GlobalResources.GLOBAL_RESOURCES.constData.GetEverydayLoginBonus(1));
        Assert.True(GameSystemBase.isInitFinished);
    }

    [Fact]
    public void StartWithoutArchiveOrSettingsStillEnds()
    {
        EngineLoop.Reset();
        // An earlier test may leave its settings in the static instance; a blank one makes the
        // empty Infomation below depend only on this start.
        AvabelSetting.Instance = new AvabelSetting();

        Host.Start(Archive.NewFolder(), 5);

        Assert.Equal(0, GlobalResources.GLOBAL_RESOURCES.loadedCount);
        Assert.Null(GlobalResources.GLOBAL_RESOURCES.constData.elements);
        Assert.Empty(StringTable.XlsDataDictionary);
        Assert.Equal(string.Empty, AvabelSetting.Instance.Infomation);
        Assert.True(GameSystemBase.isInitFinished);
    }

    [Fact]
    public void ArchiveNamedByCurrentServerIsRead()
    {
        // The current server's datFileName picks which archive file the start opens. It is cleared
        // in finally so later tests fall back to dat.zip.
        ServerInfo.currentServerInfo = new ServerInfo { datFileName = "other.zip" };
        try
        {
            string folder = Archive.Write(Archive.NewFolder(), new Dictionary<string, byte[]> { { "constData", ConstTable(new[] { "A", "1" }) } }, "other.zip");
            EngineLoop.Reset();
            Host.Start(folder, 1);
            Assert.Equal(1, GlobalResources.GLOBAL_RESOURCES.loadedCount);
        }
        finally
        {
            ServerInfo.currentServerInfo = null;
        }
    }
}
