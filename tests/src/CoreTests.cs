/*
 * Checks the Core helpers: keyword quota lookup, a site's keywords, keyword rank turned into page
 * and place, proxy validation, password, gzip and serialization round trips, and registry access.
 * The class itself implements the three callback interfaces, so a ProxyValidateManager reports
 * into its lists and event, which the proxy test then inspects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melrenia.IEOpt.Common;
using Melrenia.IEOpt.Core;
using Microsoft.Win32;
using Xunit;

// The Core library against stubs/server.py, which answers for the web sites from stubs/sites.txt.
public class CoreTests : IMsgShowHandler, IProxyHandler, IProxyValidateComplateHandler
{
    /// <summary>
    /// Each list is appended only under its own lock, so callbacks running at the same time can't
    /// corrupt it.
    /// </summary>
    readonly List<string> messages = new List<string>();
    readonly List<string> removed = new List<string>();
    readonly ManualResetEvent complete = new ManualResetEvent(false);

    void IMsgShowHandler.MsgShow(string msg) { lock (messages) messages.Add(msg); }
    void IProxyHandler.RemoveProxy(string proxy) { lock (removed) removed.Add(proxy); }
    void IProxyValidateComplateHandler.OnProxyValidateComplate(ProxyValidateManager manager) { complete.Set(); }

    [Fact]
    public void QuotaIsTheKeywordsIndexAnd50WhenShownAsUnder50OrMissing()
    {
        Assert.Equal(1200, KeywordQuotaHelper.GetQuota("seo优化"));
        // This keyword's index shows on the site as under 50, which GetQuota reports as 50.
        Assert.Equal(50, KeywordQuotaHelper.GetQuota("网站排名"));
        // The site answers 404 for a keyword it doesn't know: retried, then 50.
        Assert.Equal(50, KeywordQuotaHelper.GetQuota("nokeyword"));
    }

    [Fact]
    public void SiteKeywordsCarryPagePlaceAndIndex()
    {
        List<SeoWordInfo> words = WebSiteHelper.GetKeywords("www.seo-k.example");
        SeoWordInfo word = Assert.Single(words);
        Assert.Equal(("seo优化", 2, 1, 1200), (word.Word, word.PageNum, word.PageIndex, word.Quato));
        Assert.Equal(new[] { 10, 2 }, WebSiteHelper.GetKeywords("www.shop.example").Select(w => w.PageIndex));
        // A site unknown to the rank site is answered 404: no keywords, no exception.
        Assert.Empty(WebSiteHelper.GetKeywords("www.absent.example"));
    }

    [Fact]
    public void RankIsTurnedIntoPageAndPlaceWithEveryEntrySeen()
    {
        List<SeoCreativeInfo> creatives;
        SeoWordInfo tenth = WebSiteHelper.GetKeywodRank("seo优化", "www.shop.example", out creatives);
        // Ten places per page: the 10th entry is page 1 place 10, and the 11th, checked below,
        // page 2 place 1.
        Assert.Equal((1, 10), (tenth.PageNum, tenth.PageIndex));
        // All twelve results are collected and numbered from 1, including those past the site's
        // own entry.
        Assert.Equal(Enumerable.Range(1, 12), creatives.Select(c => c.Index));
        Assert.Contains("www.seo-a.example", creatives[0].Url);

        SeoWordInfo eleventh = WebSiteHelper.GetKeywodRank("seo优化", "www.seo-k.example", out creatives);
        Assert.Equal((2, 1), (eleventh.PageNum, eleventh.PageIndex));
    }

    [Fact]
    public void SiteNotFoundRanks100()
    {
        List<SeoCreativeInfo> creatives;
        SeoWordInfo rank = WebSiteHelper.GetKeywodRank("网站排名", "www.absent.example", out creatives);
        // A site absent from the results gets page 0 and place 100, yet the two results still come
        // back.
        Assert.Equal((0, 100), (rank.PageNum, rank.PageIndex));
        Assert.Equal(2, creatives.Count);
    }

    [Fact]
    public void ProxyValidationRemovesTheDeadProxyAndCompletes()
    {
        // The authority of the http_proxy URL gives host:port, the form ParseStr reads; port 1 on
        // loopback is a proxy expected to refuse connections.
        string live = new Uri(Environment.GetEnvironmentVariable("http_proxy")).Authority;
        ProxyValidateManager manager = new ProxyValidateManager(this, this);
        // The empty entry must neither be reported removed nor keep the run from completing.
        manager.LoadValidateTask(new[] { live, "127.0.0.1:1", "" });
        manager.Start(this);
        // Waits at most 30 seconds for the completion callback before stopping the manager.
        Assert.True(complete.WaitOne(30000));
        manager.Stop();
        Assert.Equal(new[] { "127.0.0.1:1" }, removed);
        Assert.Contains(messages, m => m.StartsWith(live + "验证成功！"));
        Assert.Contains(messages, m => m.StartsWith("127.0.0.1:1验证失败，已被移除！"));
        // A progress message ending in 100% is expected among the messages.
        Assert.Contains(messages, m => m.EndsWith("100%"));
    }

    [Fact]
    public void PasswordGzipAndSerializationRoundTrip()
    {
        string secret = PasswordHelper.EnPassword("p@ss 密码");
        Assert.NotEqual("p@ss 密码", secret);
        Assert.Equal("p@ss 密码", PasswordHelper.DePassword(secret));

        byte[] data = System.Text.Encoding.UTF8.GetBytes(new string('a', 5000));
        byte[] packed = GzipHelper.Compress(data);
        // 5000 repeated bytes must shrink, showing Compress really compresses rather than only
        // wrapping.
        Assert.True(packed.Length < data.Length);
        Assert.Equal(data, GzipHelper.DeCompress(packed));

        List<string> list = new List<string> { "seo", "排名" };
        Assert.Equal(list, SerializeHelper.DeserializeObject<List<string>>(SerializeHelper.SerializeObject(list)));
        // Serializing null gives null rather than a string.
        Assert.Null(SerializeHelper.SerializeObject(null));
    }

    [Fact]
    public void RegistryValuesAreWrittenReadAndDeleted()
    {
        // Mono keeps key names in lower case, so the names here are lower case too.
        string key = @"software\ieopttest" + Guid.NewGuid().ToString("N");
        RegistryHelper.SetRegistryData(Registry.CurrentUser, key + @"\sub", "Name", "value");
        Assert.Equal("value", RegistryHelper.GetRegistryData(Registry.CurrentUser, key + @"\sub", "Name"));
        // A value under a missing key reads as an empty string, without an exception.
        Assert.Equal("", RegistryHelper.GetRegistryData(Registry.CurrentUser, key + @"\missing", "Name"));
        // IsRegistryExist asks whether the third argument names a subkey of the given key.
        Assert.True(RegistryHelper.IsRegistryExist(Registry.CurrentUser, key, "sub"));
        RegistryHelper.DeleteRegist(Registry.CurrentUser, key, "sub");
        Assert.False(RegistryHelper.IsRegistryExist(Registry.CurrentUser, key, "sub"));
        Assert.False(RegistryHelper.IsRegistryExist(Registry.CurrentUser, key + @"\missing", "sub"));
        // SetRegistryData created the GUID-named key and its subkey; with the subkey already
        // deleted, this removes the rest.
        Registry.CurrentUser.DeleteSubKey(key);
    }
}
