/*
 * Checks the constData table: loading rows through Archive.Start, lookups by name, the daily login
 * bonus, random auto-accept quest groups, a bad number failing create, and a push notification
 * switch that also depends on Application.platform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ConstDataTests
{
    /// <summary>
    /// Loads only constData, from rows written by StartTests.ConstTable, and returns the shared
    /// ConstData.
    /// </summary>
    static ConstData Load(params string[][] rows)
    {
        Archive.Start(new Dictionary<string, byte[]> { { "constData", StartTests.ConstTable(rows) } }, 1);
        return GlobalResources.GLOBAL_RESOURCES.constData;
    }

    [Fact]
    public void ConstantsLoadedAtStartAnswerLookups()
    {
        ConstData data = Load(
            new[] { "Rate", "12", "x" },
            new[] { "Rate", "13" },
            new[] { GameConstants.LOGIN_BONUS_CONST_NAME + "3", "500" },
            new[] { "QuestRandomAutoAccept", "100", "101", "7" },
            new[] { "QuestRandomAutoAccept", "102", "103", "7" },
            new[] { "QuestRandomAutoAccept", "200", "201", "8" });

        // Both Rate rows and all three quest rows are kept, giving six elements.
        Assert.Equal(6, data.element_count);
        // Find and GetIntValueTry answer from the first Rate row: 12, with "x" as its second
        // value.
        Assert.Equal("x", data.Find("Rate").value[1]);
        Assert.Equal(2, data.FindList("Rate").Count);
        Assert.Equal(12, data.GetIntValueTry("Rate"));
        Assert.Null(data.GetIntValueTry("Missing"));
        Assert.Null(data.Find("Missing"));
        // The bonus is the constant named by the prefix plus the day. Day 4 has no row and gives
        // 0.
        Assert.Equal(500, data.GetEverydayLoginBonus(3));
        Assert.Equal(0, data.GetEverydayLoginBonus(4));
        Assert.True(data.IsRandomAutoAcceptQuest(100));
        Assert.True(data.IsRandomAutoAcceptQuest(200));
        // Only the first entry of a group is the trigger.
        Assert.False(data.IsRandomAutoAcceptQuest(102));
        Assert.False(data.IsRandomAutoAcceptQuest(101));

        // An empty table loads.
        Assert.Empty(Load().FindList("Rate"));
    }

    [Fact]
    public void AutoAcceptRowWithBadNumberFailsTheLoad()
    {
        ConstData data = new ConstData();
        byte[] bytes = StartTests.ConstTable(new[] { "QuestRandomAutoAccept", "1", "", "2" });
        // The empty middle value in an auto-accept row makes create throw.
        Assert.Throws<FormatException>(() => data.create(bytes, bytes.Length));
    }

    [Fact]
    public void PushNotificationsNeedConstantAndPlatform()
    {
        Load(new[] { "IsEnabledPushNotifications", "1" });
        // The constant is 1, but the platform is not iPhone, so the switch stays off until the
        // platform is set.
        Assert.False(GameSystemBase.IsEnablePushNotifications);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.True(GameSystemBase.IsEnablePushNotifications);

        Load(new[] { "IsEnabledPushNotifications", "0" });
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.False(GameSystemBase.IsEnablePushNotifications);
    }
}
