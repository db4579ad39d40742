/*
 * Callback the caller implements, receiving the ProxyValidateManager once its validation run has
 * finished.
 */
using Melrenia.IEOpt.Core;

namespace Melrenia.IEOpt.Common
{
    /// <summary>
    /// 代理验证完成，由调用方实现
    /// </summary>
    public interface IProxyValidateComplateHandler
    {
        void OnProxyValidateComplate(ProxyValidateManager manager);
    }
}
