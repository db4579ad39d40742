/*
 * Holds one proxy's address and port, and judges it usable when an HTTP GET through it returns
 * status 200 within five-second timeouts.
 */
using System;
using System.Net;

namespace Melrenia.IEOpt.Common
{
    public class IpProxy
    {
        public string Ip { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// 解析代理列表中的一项 "ip:port"
        /// </summary>
        public static IpProxy ParseStr(string str)
        {
            string[] parts = str.Trim().Split(':');
            return new IpProxy { Ip = parts[0], Port = int.Parse(parts[1]) };
        }

        /// <summary>
        /// 通过代理发送请求，在超时前得到应答则可用
        /// </summary>
        public static bool ValidateUseable(IpProxy proxy)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://www.baidu.com/");
                req.Proxy = new WebProxy(proxy.Ip, proxy.Port);
                req.Timeout = 5000;
                req.ReadWriteTimeout = 5000;
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                {
                    return resp.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                // Timeouts, refused connections and error statuses, which GetResponse raises as
                // WebException, all give false instead of an exception.
                return false;
            }
        }
    }
}
