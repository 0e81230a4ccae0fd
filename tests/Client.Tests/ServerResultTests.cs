/*
 * Checks the client records built from server replies: character info merged from two packets,
 * items converted between bag, full and catalog forms, quest and guild-style timers, seat numbers,
 * per-force head counts, and the text dumps of battle results. Each test builds plain objects and
 * reads them back, and the timer checks compare against DateTime.Now at the moment of the call.
 */
using System;
using Xunit;

public class ServerResultTests
{
    [Fact]
    public void PlayerInfoIsFilledInTwoSteps()
    {
        PlayerInfo info = new PlayerInfo();
        // A null field number leaves mapNo at 0.
        info.SetInfo(new ChrListResponsePacket.LoginCharacterInfo { inCharaNo = 7, inJobNo = 2, inCountryNo = 1, inLv = 30, inFieldNo = null });
        // The avatar packet is a second, separate step that fills name, hair and accessory on the
        // same object.
        info.SetInfo(new ChrAvatar2ResponsePacket { inName = "Ann", inHair_no = 4, avatarAccessoryD_no = 9 });
        Assert.Equal(7, info.PlayerNo);
        Assert.Equal(30, info.Lv);
        Assert.Equal(0, info.mapNo);
        Assert.Equal("Ann", info.CharaName);
        Assert.Equal(4, info.HairStyle);
        Assert.Equal(9, info.avatarAccessoryD_no);
        // A later list packet carrying only a field number updates mapNo but leaves the name from
        // the avatar packet in place.
        info.SetInfo(new ChrListResponsePacket.LoginCharacterInfo { inFieldNo = 12 });
        Assert.Equal(12, info.mapNo);
        Assert.Equal("Ann", info.CharaName);
    }

    [Fact]
    public void ItemInfoConvertsFromBagAndCatalog()
    {
        var status = new[] { new InventoryListResponsePacket.AdditionalStatus_New() };
        var bag = new InventoryListResponsePacket.Bag { itemUniqueNo = 99, itemNo = 5, itemCount = 3, locked = true, monster_type = 2, arousal_count = 4, additional_status_array = status, tradeState = 1 };
        FullItemInfo full = new FullItemInfo(bag);
        Assert.Equal(99, full.item_uid);
        // The bag's arousal_count of 4 is not carried over and the field stays null, which is why
        // the test sets it before converting back.
        Assert.Null(full.arousal_count);
        // The status array is shared by reference, not copied.
        Assert.Same(status, full.additional_status_array);

        full.arousal_count = 2;
        full.build_lv = 8;
        // Count, lock and trade state come back from what was read out of the bag, and the arousal
        // count comes from the value set on the full item.
        InventoryListResponsePacket.Bag back = full.ToBagItem();
        Assert.Equal(3, back.itemCount);
        Assert.True(back.locked);
        Assert.Equal((byte?)2, back.arousal_count);
        Assert.Equal(1, back.tradeState);

        FullItemInfo fromCatalog = new CatalogItemInfo { item_no = 6, item_amount = 2, build_lv = 3, slot_capcity = 4, arousal_count = 1 }.ToFullItem();
        // A catalog entry has no unique number, so item_uid is 0 and the item comes out unlocked.
        Assert.Equal(0, fromCatalog.item_uid);
        Assert.Equal(3, fromCatalog.build_lv);
        Assert.Equal(4, fromCatalog.slot_capcity);
        Assert.False(fromCatalog.locked);
    }

    [Fact]
    public void QuestEnableTimeAndStyleRestDays()
    {
        Assert.True(new QuestAcceptInfo().isEnableQuest);
        Assert.True(new QuestAcceptInfo().IsEnableQuest(DateTime.MaxValue));
        QuestAcceptInfo limited = new QuestAcceptInfo { enable_time = new DateTime(2030, 1, 1) };
        Assert.True(limited.IsEnableQuest(new DateTime(2029, 12, 31)));
        // The quest is enabled only strictly before enable_time, so the same instant already
        // counts as disabled.
        Assert.False(limited.IsEnableQuest(new DateTime(2030, 1, 1)));
        // isEnableQuest measures against DateTime.Now: one minute past is disabled and one minute
        // ahead is enabled.
        Assert.False(new QuestAcceptInfo { enable_time = DateTime.Now.AddMinutes(-1) }.isEnableQuest);
        Assert.True(new QuestAcceptInfo { enable_time = DateTime.Now.AddMinutes(1) }.isEnableQuest);

        // Two days and five hours ahead gives 2 and five hours ahead gives 1, so the count is
        // neither a plain floor nor a plain ceiling of the span; a past time gives 0.
        Assert.Equal(2, new GuildStyleEnableInfo { rest_time = DateTime.Now.AddDays(2).AddHours(5) }.RestDay);
        Assert.Equal(1, new GuildStyleEnableInfo { rest_time = DateTime.Now.AddHours(5) }.RestDay);
        Assert.Equal(0, new GuildStyleEnableInfo { rest_time = DateTime.Now.AddHours(-5) }.RestDay);
    }

    [Fact]
    public void SeatNumbersAndForceHeadCounts()
    {
        // SeatNo converts from int and supports ++ and --: 5 goes up to 6, then down twice to 4,
        // which ToString prints as digits.
        SeatNo seat = 5;
        seat++;
        Assert.Equal(6, (int)seat);
        seat--;
        seat--;
        Assert.Equal("4", seat.ToString());

        WvWFieldInfo field = new WvWFieldInfo { force_no = new[] { 1, 2, 3 }, force_pc_num = new[] { 10, 20, 30 }, force_num = 2 };
        // force_num 2 limits the search to the first two forces. Force 2 at index 1 gives 20,
        // while force 3 at index 2 and the unknown force 9 both give 0.
        Assert.Equal(20, field.GetForcePcNum(2));
        Assert.Equal(0, field.GetForcePcNum(3));
        Assert.Equal(0, field.GetForcePcNum(9));
    }

    [Fact]
    public void DumpsListEveryPart()
    {
        WvWObjectMenuInfo menu = new WvWObjectMenuInfo { force_infoS = new[] { new WvWForceInfo { force_no = 1, total_score = 50, today_score = 5 } }, hp = 3 };
        // Each force prints as team<no>(total,today) inside score(...), and that line ends before
        // the other fields such as hp.
        Assert.StartsWith("score(team1(50,5) )\n", menu.ToString());
        Assert.Contains(" hp:3 ", menu.ToString());

        TechnicalBattleResult result = new TechnicalBattleResult { kill_count = 2 };
        // Without reward items the dump has no reward lines; once items are set, each one is
        // numbered from 1 as [id:cnt] on its own line.
        Assert.DoesNotContain("reward item", result.ToString());
        result.reward_itemS = new[] { new TechnicalBattleResult.RewardItem { id = 8, cnt = 1 }, new TechnicalBattleResult.RewardItem { id = 9, cnt = 2 } };
        Assert.EndsWith("reward item1[8:1]\nreward item2[9:2]\n", result.ToString());

        var member = new TechnicalBattleRankingMulti.Info { character_no = 1, name = "a" };
        string multi = new TechnicalBattleRankingMulti { score = 7, memberS = new[] { member, member, member, member } }.ToString();
        Assert.StartsWith("score:7\n [chr:1 job:0 lv:0 name:a]", multi);
        // The dump has two line breaks in all, one after the score and one closing the member
        // line, so the four members do not each get a line.
        Assert.Equal(1, multi.Split('\n').Length - 2);
        Assert.Equal("character_no:1 job_no:2 level:3 name:b score:4\n", new TechnicalBattleRankingSingle { character_no = 1, job_no = 2, level = 3, name = "b", score = 4 }.ToString());
    }
}
