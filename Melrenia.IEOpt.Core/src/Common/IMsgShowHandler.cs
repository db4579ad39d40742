/*
 * Callback through which core code hands a message to the caller for display.
 */
namespace Melrenia.IEOpt.Common
{
    /// <summary>
    /// 显示消息，由调用方实现
    /// </summary>
    public interface IMsgShowHandler
    {
        void MsgShow(string msg);
    }
}
