/*
 * Starts the client on small archives under chosen system languages and checks the text-driven
 * tables: translation and wording files, locale permit lists, tips, tutorials, help pages, content
 * invites and chat word filters. Each Archive.Start runs a fresh start, so assertions after it
 * read GlobalResources.GLOBAL_RESOURCES again instead of reusing an earlier reference. The Tips,
 * Words and Campaign helpers write their columns in the order the loaders read them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class TextTests
{
    static byte[] Tips(params (int id, string text, int min, int max)[] rows)
    {
        TableWriter w = new TableWriter();
        // Row layout is a short id, text with a two-byte length, short minimum and maximum level,
        // then an image name with a one-byte length.
        foreach (var r in rows) w.Row().Short(r.id).Utf8Len2(r.text).Short(r.min).Short(r.max).Utf8Len1("img" + r.id);
        return w.ToBytes(1, 0);
    }

    static byte[] Words(params string[] words)
    {
        TableWriter w = new TableWriter();
        foreach (string word in words) w.Row().Utf8Len1(word);
        return w.ToBytes();
    }

    static byte[] Campaign(int id, string name, string langs)
    {
        // One campaign row; its last string is the comma-separated list of permitted locales.
        return new TableWriter().Row().Int(id).Utf8Len1(name).Utf8Len2("desc").Utf8Len1("url").Int(7)
            .Utf8Len1("").Utf8Len1("").Utf8Len1("").Utf8Len1("").Utf8Len1("").Utf8Len1("").Utf8Len1(langs).ToBytes();
    }

    [Fact]
    public void TranslationsAndWordingFollowTheLanguage()
    {
        // Translation keys name a table row: Tips1_1 replaces tip 1's text and Campaign5_1
        // replaces campaign 5's name, with lines ending in CRLF or LF. In the wording file, the @
        // line maps a defined name to the ItemDataUI2 key.
        var entries = new Dictionary<string, byte[]>
        {
            { "tipsData", Tips((1, "jp one", 1, 10), (2, "jp two", 1, 10)) },
            { "campaignData", Campaign(5, "jp campaign", "EN, ko") },
            { "xls_en.txt", Encoding.UTF8.GetBytes("Tips1_1\tenglish one\r\nCampaign5_1\tenglish campaign\n") },
            { "wording_en.txt", Encoding.UTF8.GetBytes("ItemDataUI2\tWeight up to {0}\n@YesNoDialog/Title\tItemDataUI2\n") },
        };
        Archive.Start(entries, 3, SystemLanguage.English);
        GlobalResources g = GlobalResources.GLOBAL_RESOURCES;
        Assert.Equal(StringTable.LanguageType.ENGLISH, StringTable.languageType);
        // Only tip 1 has an English line, so tip 2 keeps its Japanese text.
        Assert.Equal(new[] { "english one", "jp two" }, g.tipsData.FindAll(5).Select(t => t.text));
        Assert.Equal("english campaign", g.campaignData.Find(5).name);
        // EN in the campaign's list matches English despite the case and the space.
        Assert.True(g.campaignData.Find(5).isPermitLocale);
        Assert.Equal("Weight up to {0}", StringTable.GetStringTable(StringTable.TableData.ItemDataUI2));
        Assert.Equal(StringTable.TableData.ItemDataUI2, StringTable.GetDefined("@YesNoDialog/Title"));
        // A key with no wording line reads as an empty string.
        Assert.Equal(string.Empty, StringTable.GetStringTable(StringTable.TableData.ItemDataUI3));

        // French ends up as Japanese, so the English translations are not applied and the
        // campaign, whose list lacks ja, is refused.
        Archive.Start(entries, 3, SystemLanguage.French);
        Assert.Equal(StringTable.LanguageType.JAPANESE, StringTable.languageType);
        Assert.Equal("jp one", GlobalResources.GLOBAL_RESOURCES.tipsData.FindAll(5)[0].text);
        Assert.False(GlobalResources.GLOBAL_RESOURCES.campaignData.Find(5).isPermitLocale);
        Assert.Null(GlobalResources.GLOBAL_RESOURCES.campaignData.Find(6));

        // The zh wording file is picked up once ChineseSimplified maps to CHINESE.
        entries["wording_zh.txt"] = Encoding.UTF8.GetBytes("ItemDataUI2\tzh weight {0}\n");
        Archive.Start(entries, 3, SystemLanguage.ChineseSimplified);
        Assert.Equal(StringTable.LanguageType.CHINESE, StringTable.languageType);
        Assert.Equal("zh weight {0}", StringTable.GetStringTable(StringTable.TableData.ItemDataUI2));
    }

    [Fact]
    public void LocaleListsPermitAndRefuse()
    {
        StringTable.languageType = StringTable.LanguageType.KOREAN;
        Assert.True(CommonUtilBase.CheckPermitLocale(null));
        Assert.True(CommonUtilBase.CheckPermitLocale(""));
        // Matching ignores case and surrounding spaces; null or empty lists permit every language.
        Assert.True(CommonUtilBase.CheckPermitLocale("ja, KO "));
        Assert.False(CommonUtilBase.CheckPermitLocale("ja,en"));
        PermitLanguage permit = new PermitLanguage("ko");
        Assert.True(permit.IsPermitLanguage);
        StringTable.languageType = StringTable.LanguageType.JAPANESE;
        // The answer from the first check is kept: after switching to Japanese it still reports
        // true until Reset, after which ko no longer matches.
        Assert.True(permit.IsPermitLanguage);
        permit.Reset();
        Assert.False(permit.IsPermitLanguage);
    }

    [Fact]
    public void TipsTutorialsHelpAndInvitesLoadAtTheStart()
    {
        var entries = new Dictionary<string, byte[]>
        {
            { "tipsData", Tips((1, "low", 1, 10), (2, "high", 50, 60)) },
            { "tutorialTextData", new TableWriter().Row().Int(3).Utf8Len1("intro").Utf8Len2("Welcome").ToBytes() },
            { "tutorialMovieData", new TableWriter().Row().Int(8).Utf8Len1("move").Utf8Len1("m.mp4").Int(30).Int(1).Int(2)
                .Row().Int(9).Utf8Len1("jump").Utf8Len1("j.mp4").Int(10).Int(0).Int(0).ToBytes() },
            { "helpBookData", new TableWriter().Row().Byte(4).Utf8Len1("Bag").Utf8Len2("How bags work").Byte(1).ToBytes(1, 0) },
            { "contentInviteData", new TableWriter().Row().Byte((int)UiWindowNameEnum.Pet).Byte(0).Row().Byte((int)UiWindowNameEnum.MyRoom).Byte(4).ToBytes() },
        };
        Archive.Start(entries, 3, SystemLanguage.Japanese);
        GlobalResources g = GlobalResources.GLOBAL_RESOURCES;

        // Level 55 falls in the high tip's 50 to 60 range. Level 30 is outside both ranges, so no
        // random tip is chosen, yet FindAll(30) returns both tips.
        Assert.Equal("low", g.tipsData.GetRandomTips(0));
        Assert.Equal("high", g.tipsData.GetRandomTips(55));
        Assert.Equal(string.Empty, g.tipsData.GetRandomTips(30));
        Assert.Equal(new[] { "high" }, g.tipsData.FindAll(50).Select(t => t.text));
        Assert.Equal(2, g.tipsData.FindAll(30).Length);

        Assert.Equal("Welcome", g.tutorialTextData.find(3).text);
        Assert.Equal(3, g.tutorialTextData.find("intro").id);
        Assert.Null(g.tutorialTextData.find("outro"));

        Assert.Equal("j.mp4", g.tutorialMovieData.find(9).Path);
        List<int> ids = new List<int>();
        // addIdList appends every movie id in file order.
        g.tutorialMovieData.addIdList(ref ids);
        Assert.Equal(new[] { 8, 9 }, ids);

        // The trailing byte 1 sets released.
        Assert.True(g.helpBookData.find(4).released);
        Assert.Equal("How bags work", g.helpBookData.find(4).contentText);
        Assert.Null(g.helpBookData.find(5));

        // Find takes the window enum or its short value and returns null for a value not in the
        // table, such as Guild or 300. The Pet row, written with 0, reports isEnable false.
        Assert.False(g.contentInviteData.Find(UiWindowNameEnum.Pet).Value.isEnable);
        Assert.Equal(4, g.contentInviteData.Find((short)UiWindowNameEnum.MyRoom).Value.help_book_id);
        Assert.Null(g.contentInviteData.Find(UiWindowNameEnum.Guild));
        Assert.Null(g.contentInviteData.Find(300));
    }

    [Fact]
    public void NgWordsAreMaskedButAllowedWordsKept()
    {
        var entries = new Dictionary<string, byte[]> { { "wordNGChatData", Words("bad", "ugly") }, { "wordOKData", Words("badge") } };
        Archive.Start(entries, 3, SystemLanguage.Japanese);
        WordNGChatData ng = GlobalResources.GLOBAL_RESOURCES.wordNGChatData;

        Assert.True(ng.find("so bad"));
        Assert.False(ng.find("fine"));
        // Each NG word is masked with one asterisk per character (bad as ***, ugly as ****).
        // badge, listed as allowed, stays whole even though it contains bad.
        Assert.Equal("*** badge, **** badge", ng.changeString("bad badge, ugly badge"));
        Assert.Equal("badge", ng.changeString("badge"));
    }
}
