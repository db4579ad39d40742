/*
 * Collects search-ranking data for a website by scraping HTML with regular expressions.
 * GetKeywords reads a ranking-statistics page that lists the site's keywords with page, position
 * and index figure. GetKeywodRank queries the search engine for one keyword and checks at most two
 * result pages for the site through GetRank. Along the way it gathers every result entry through
 * GetSeoCreativeInfo and converts a found position into a page and slot at ten per page. All pages
 * come from getHtml, which returns an empty string after three failed attempts, so callers see no
 * matches rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Melrenia.IEOpt.Core
{
    public  class WebSiteHelper
    {
        /// <summary>
        /// Makes up to three attempts with no pause between them. Unlike the one in
        /// KeywordQuotaHelper, it sends no Referer.
        /// </summary>
        private static string getHtml(string url)
        {
            int time = 0;
            while (true)
            {
                string html;
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
                req.Method = "GET";
                req.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 2.0.50727;)";
                req.Timeout = 10000;
                req.ContentType = "application/x-www-form-urlencoded";
                req.Accept = "application/x-ms-application, image/jpeg, application/xaml+xml, image/gif, image/pjpeg, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*";
                req.Headers.Add(HttpRequestHeader.AcceptLanguage, "zh-cn");
                req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                try
                {
                    using (HttpWebResponse webresp = (HttpWebResponse)req.GetResponse())
                    {
                        using (Stream stream = webresp.GetResponseStream())
                        {
                            StreamReader sr = null;
                            if (!string.IsNullOrEmpty(webresp.CharacterSet))
                            {
                                try
                                {
                                    sr = new StreamReader(stream, Encoding.GetEncoding(webresp.CharacterSet));
                                }
                                catch
                                {
                                    sr = new StreamReader(stream, Encoding.Default);
                                }
                            } else
                            {
                                sr = new StreamReader(stream, Encoding.Default);
                            }
                            html = sr.ReadToEnd();

                            sr.Close();
                        }
                    }
                }
                catch (Exception)
                {
                    time++;
                    // After the third failure the method returns an empty string, which every
                    // regex in this class treats as having no matches.
                    if (time < 3)
                    {
                        continue;
                    }

                    return "";
                }
                return html;
            }

        }

        public static List<SeoWordInfo> GetKeywords(string url) 
        {
            List<SeoWordInfo> words = new List<SeoWordInfo>();
            string html = getHtml("http://baidurank.aizhan.com/baidu/"+url+"/");
            // Group 1 is the keyword text, group 3 the optional result page number, group 4 the
            // position on the page and group 5 the index figure from the zhishu link.
            Regex reg = new Regex("<td class=\"blue t_l word\">\\s+<a[^>]*>(.*)</a>\\s+</td>[\\s\\S]*?<span class=\"pos[^<>]*word_record_p\">(\\s+第(\\d{1,3})页<br />)?\\s+第(\\d{1,2})位\\s+</span>[\\s\\S]*?<a[^<>]*class=\"zhishu\"[^<>]*>(\\d{1,10})</a>");
            if (reg.IsMatch(html)) 
            { 
                MatchCollection mcs = reg.Matches(html);
                foreach (Match m in mcs) 
                {
                    SeoWordInfo sw = new SeoWordInfo();
                    sw.Word = m.Groups[1].Value;
                    // When the page group is absent, the keyword is taken to be on page 1. For
                    // example, a row showing only the position 4 gives PageNum 1 and PageIndex 4.
                    sw.PageNum = string.IsNullOrEmpty(m.Groups[3].Value)?1:int.Parse(m.Groups[3].Value);
                    sw.PageIndex = int.Parse(m.Groups[4].Value);
                    sw.Quato = int.Parse(m.Groups[5].Value);

                    words.Add(sw);
                }
            }
            return words;
        }       

        /// <summary>
        /// 获取当前页面中，指定网站的排名顺序
        /// </summary>
        /// <param name="html">待搜索的html</param>
        /// <param name="website">网站域名</param>
        /// <param name="currentPage">当前页面编号</param>
        /// <param name="nextLink">如果当前未存在此网站，获取下一页的url</param>
        /// <returns>如果存在，返回排名，如果不存在，返回0</returns>
        private static  int GetRank(string html, string website, int currentPage,out string nextLink) 
        {
            // Group 1 is the result container's one- or two-digit id, which the method returns as
            // the rank. Group 2 is the shown URL text up to the closing </a> or </span>.
            Regex regex = new Regex("<div[^<>]*class=\"[^\"]*c-container[^\"]*\"[^<>]*id=\"(\\d{1,2})\"[\\s\\S]*?class=\"c-showurl\"[^<>]*>([\\s\\S]*?)(</a>|</span>)");
            if (regex.IsMatch(html))
            {
                MatchCollection mcs = regex.Matches(html);
                foreach (Match m in mcs)
                {
                    string site = RemoveHtml(m.Groups[2].Value);
                    string dm = website;
                    if (website.StartsWith("www."))
                    {
                        dm = website.Replace("www.", "");
                    }
                    if (site.Contains(dm))
                    {
                        nextLink = "";
                        return int.Parse(m.Groups[1].Value);
                    }
                }
            }

            // Pager links whose page label is a single digit. The link for currentPage + 1 is
            // returned with the host prefixed, so the caller can fetch the next page.
            Regex regNext = new Regex("<a href=\"([^\"]*)\"><span[^>]*>[\\s\\S]*?</span><span class=\"pc\">(\\d)</span>");
            if (regNext.IsMatch(html))
            {
                var mcs = regNext.Matches(html);
                foreach (Match m in mcs)
                {
                    // currentPage is 1-based here: GetKeywodRank passes page + 1, so on the first
                    // page this looks for the label 2.
                    if (int.Parse(m.Groups[2].Value) == currentPage + 1)
                    {
                        nextLink = "http://www.baidu.com" + m.Groups[1].Value;
                        return 0;
                    }
                }
            }

            nextLink = "";
            return 0;
        }

        /// <summary>
        /// 移除html的标签
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static string RemoveHtml(string html) 
        {
            // The greedy pattern runs from the first tag to the last one and keeps only what lies
            // between them. The loop repeats until fewer than two tags remain. For example,
            // "<em>x</em>y<em>z</em>" becomes "x</em>y<em>z" and then "xyz".
            Regex regex = new Regex("<[^<>]*>([\\s\\S]*)<[^<>]*>");
            while (regex.IsMatch(html))
            {
                Match m = regex.Match(html);
                html = html.Replace(m.Groups[0].Value, m.Groups[1].Value);
            }
            return html;
        }

        /// <summary>
        /// 打开指定关键词的页面，找到指定网站在此关键词下的位置
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <param name="website">网站域名</param>
        /// <returns>如果未找到，返回100</returns>
        public static SeoWordInfo GetKeywodRank(string keyword,string website, out List<SeoCreativeInfo> creatives)
        {
            List<SeoCreativeInfo> screatives = new List<SeoCreativeInfo>();
            // page is 0 for the first results page and 1 for the second; the loop never goes past
            // the second.
            int page = 0;
            string encodedKeyword = KeywordQuotaHelper.UrlEncode(keyword);
            string url = "http://www.baidu.com/s?ie=utf-8&f=8&rsv_bp=1&tn=monline_4_dg&wd=" + encodedKeyword + "&rn=50&oq=" + encodedKeyword + "&rsv_pq=902b5859000d37a5&rsv_t=8570D8Jp0xas70cnccI3Dq4g0yEBu1OdMgBLl9eyC%2FhUGx4kwcsVw%2BMd9782GWLozUQ%2F&rqlang=cn&rsv_enter=0";
            int rank = 0;
            string html;
            string nextLink;
            int repeatno = 0;
            while (true)
            {
                html = getHtml(url);
                var pageCreatives = GetSeoCreativeInfo(html);
                foreach (var s in pageCreatives)
                {
                    screatives.Add(s);
                }

                // Creatives from this page are added before the rank check, so on a retry they
                // have to be removed again.
                rank = GetRank(html, website, page + 1, out nextLink);

                // With neither a match nor a next-page link, the same url is fetched again after
                // one second. repeatno is never reset, so the ten retries are shared by the whole
                // call. Once they are used up, the result is PageNum 0 and PageIndex 100.
                if (rank == 0 && nextLink == "")
                {
                    if (!string.IsNullOrEmpty(url))
                    {
                        if (repeatno < 10)
                        {
                            repeatno++;
                            // Removes the entries this attempt added, so the refetch does not list
                            // them twice.
                            screatives.RemoveRange(screatives.Count - pageCreatives.Count, pageCreatives.Count);
                            System.Threading.Thread.Sleep(1000);
                            continue;
                        }
                        else
                        {
                            creatives = screatives;
                            return new SeoWordInfo() { PageNum = 0, PageIndex = 100, Word = keyword };
                        }
                    }
                    else
                    {
                        creatives = screatives;
                        return new SeoWordInfo() { PageNum = 0, PageIndex = 100, Word = keyword };
                    }
                }
                // A match ends the search. Otherwise the next-page link becomes the url for the
                // second pass. After the second page the loop stops with rank 0 even when more
                // pages exist.
                if (rank != 0)
                {
                    url = nextLink;
                    break;
                }
                else
                {
                    url = nextLink;
                }
                if (page >= 1)
                {
                    break;
                }
                else
                {
                    page++;
                }
            }

            page = 2;
            creatives = screatives;
            // Not found on the pages checked is reported as PageNum 0 and PageIndex 100, the same
            // result as running out of retries.
            if (rank == 0)
            {
                return new SeoWordInfo() { PageNum = 0, PageIndex = 100, Word = keyword }; 
            }
            else 
            {
                // Converts the rank at ten results per page. Rank 20 gives PageNum 2 and PageIndex
                // 10; rank 23 gives PageNum 3 and PageIndex 3.
                if (rank % 10 == 0)
                {
                    return new SeoWordInfo() { PageNum = rank / 10, PageIndex = 10, Word = keyword };
                }
                else
                {
                    return new SeoWordInfo() { PageNum = rank / 10 + 1, PageIndex = rank % 10, Word = keyword };
                }
            }

        }

        public static List<SeoCreativeInfo> GetSeoCreativeInfo(string html)
         {
             List<SeoCreativeInfo> seoWordCreatives = new List<SeoCreativeInfo>();
             // Uses the same container pattern as GetRank, and so yields one entry for each result
             // that GetRank can match. Each entry keeps the container id and the shown URL text
             // with its tags stripped.
             Regex regex = new Regex("<div[^<>]*class=\"[^\"]*c-container[^\"]*\"[^<>]*id=\"(\\d{1,2})\"[\\s\\S]*?class=\"c-showurl\"[^<>]*>([\\s\\S]*?)(</a>|</span>)");
             if (regex.IsMatch(html))
             {
                 MatchCollection mcs = regex.Matches(html);
                 foreach (Match m in mcs)
                 {
                     string site = RemoveHtml(m.Groups[2].Value);
                     seoWordCreatives.Add(new SeoCreativeInfo { Index = int.Parse(m.Groups[1].Value), Url =  site});                     
                 }
             }
             return seoWordCreatives;
         }
    }
}
