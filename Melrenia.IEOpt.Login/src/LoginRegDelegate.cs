namespace Melrenia.IEOpt.Login
{
    /// <summary>
    /// 线程中更新界面用的委托
    /// </summary>
    public delegate void LoginRegDelegate(string text);
}
