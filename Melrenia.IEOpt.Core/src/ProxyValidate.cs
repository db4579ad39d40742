/*
 * Holds one proxy string and its validation state, which ProxyValidateManager's worker threads
 * share.
 */
using Melrenia.IEOpt.Common;

namespace Melrenia.IEOpt.Core
{
    public class ProxyValidate
    {
        public string IpProxy { get; set; }
        public ProxyValidateStateEnum State { get; set; }
    }
}
