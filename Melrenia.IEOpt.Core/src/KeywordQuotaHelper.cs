/*
 * Looks up a volume figure for a keyword by fetching a keyword-statistics page over HTTP and
 * reading the first number from its result table. GetQuota calls getHtml, which builds the request
 * URL with UrlEncode and retries failed requests, then matches a regex against the returned HTML.
 * A failed fetch or a failed parse yields the default 50 rather than an exception. WebSiteHelper
 * also uses UrlEncode to build search URLs.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Melrenia.IEOpt.Core
{
    public class KeywordQuotaHelper
    {
        public static string UrlEncode(string str)
        {
            StringBuilder sb = new StringBuilder();
            byte[] utf8Bytes = Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < utf8Bytes.Length; i++)
            {
                // Every UTF-8 byte is percent-encoded as two lowercase hex digits, letters and
                // digits included; for example "ab" becomes "%61%62".
                sb.Append("%" + utf8Bytes[i].ToString("x2"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// Makes at most three attempts. time counts failures, and after the third failure the
        /// method returns an empty string, which GetQuota turns into 50 because the regex then
        /// finds no match.
        /// </summary>
        private static string getHtml(string keyword)
        {
            int time = 0;
            while (true)
            {
                string html;
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create("http://ci.aizhan.com/" + UrlEncode(keyword) + "/");
                req.Method = "GET";
                req.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 2.0.50727;)";
                req.Timeout = 10000;
                req.ContentType = "application/x-www-form-urlencoded";
                req.Accept = "application/x-ms-application, image/jpeg, application/xaml+xml, image/gif, image/pjpeg, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*";
                req.Headers.Add(HttpRequestHeader.AcceptLanguage, "zh-cn");
                req.Referer = "http://ci.aizhan.com/" + UrlEncode(keyword) + "/";
                req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                try
                {
                    using (HttpWebResponse webresp = (HttpWebResponse)req.GetResponse())
                    {
                        using (Stream stream = webresp.GetResponseStream())
                        {
                            StreamReader sr = null;
                            // Decodes with the charset the response declares when
                            // Encoding.GetEncoding recognises it, and otherwise falls back to
                            // Encoding.Default.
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
                            }
                            else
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
                    if (time < 3)
                    {
                        // Waits two seconds before the next attempt; the loop builds a fresh
                        // request on each pass.
                        System.Threading.Thread.Sleep(2000);
                        continue;
                    }

                    return "";
                }
                return html;
            }

        }

        public static int GetQuota(string keyword)
        {
            string html = getHtml(keyword);
            // Group 1 holds the keyword link text and group 2 the figure from the right-aligned
            // cell. The optional leading '<' lets the pattern also match a cell whose value starts
            // with that character.
            Regex regex = new Regex("<td class=\"blue t_l\"><a[^>]*>(.*?)</a></td>[^<>]*<td align=\"right\">(<?\\d{1,10})</td>");
            if (regex.IsMatch(html))
            {
                MatchCollection mcs = regex.Matches(html);
                string str = mcs[0].Groups[2].Value;
                // Only the first match is used. A value that contains '<', or one that
                // int.TryParse rejects (such as a 10-digit number above int.MaxValue), gives 50;
                // "1234" gives 1234.
                if (!string.IsNullOrEmpty(str) && str.Contains("<"))
                {
                    return 50;
                }
                int num;
                if(int.TryParse(str,out num))
                {
                    return num;
                }else
                {
                    return 50;
                }
            }
            return 50;
        }
    }
}
