/*
 * Callback the caller implements to drop a proxy string that failed validation.
 */
namespace Melrenia.IEOpt.Common
{
    /// <summary>
    /// 移除无效代理，由调用方实现
    /// </summary>
    public interface IProxyHandler
    {
        void RemoveProxy(string proxy);
    }
}
