/*
 * Names the stages a proxy validation run moves through: not yet started, running, finished.
 */
namespace Melrenia.IEOpt.Common
{
    public enum ProxyValidateStateEnum
    {
        没开始,
        正在执行,
        完成
    }
}
