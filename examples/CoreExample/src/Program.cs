// Example: mono CoreExample.exe KEYWORD SITE PROXY... (ip:port each)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melrenia.IEOpt.Common;
using Melrenia.IEOpt.Core;

/// <summary>
/// One instance serves as all three callbacks the validation manager needs, printing each to the
/// console.
/// </summary>
class Program : IMsgShowHandler, IProxyHandler, IProxyValidateComplateHandler
{
    /// <summary>
    /// Set by the completion callback; Main blocks on it so the process stays alive until
    /// validation reports completion.
    /// </summary>
    static readonly ManualResetEvent done = new ManualResetEvent(false);

    public void MsgShow(string msg) { Console.WriteLine(msg); }
    public void RemoveProxy(string proxy) { Console.WriteLine("removed " + proxy); }
    public void OnProxyValidateComplate(ProxyValidateManager manager) { Console.WriteLine("validation complete"); done.Set(); }

    static void Main(string[] args)
    {
        Console.WriteLine("quota: " + KeywordQuotaHelper.GetQuota(args[0]));
        List<SeoCreativeInfo> creatives;
        // args[0] is the keyword and args[1] the site; the out list receives the numbered result
        // entries with their URLs.
        SeoWordInfo rank = WebSiteHelper.GetKeywodRank(args[0], args[1], out creatives);
        Console.WriteLine("rank: page " + rank.PageNum + ", place " + rank.PageIndex);
        foreach (SeoCreativeInfo c in creatives) Console.WriteLine("  " + c.Index + " " + c.Url);
        foreach (SeoWordInfo w in WebSiteHelper.GetKeywords(args[1])) Console.WriteLine("keyword: " + w.Word + " page " + w.PageNum + ", place " + w.PageIndex + ", index " + w.Quato);

        Program handler = new Program();
        ProxyValidateManager manager = new ProxyValidateManager(handler, handler);
        // Every argument after the first two is a proxy written as "ip:port".
        manager.LoadValidateTask(args.Skip(2).ToArray());
        manager.Start(handler);
        done.WaitOne();
    }
}
