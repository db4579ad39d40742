/*
 * One search result: the displayed site text and its position id, filled by
 * WebSiteHelper.GetSeoCreativeInfo.
 */
namespace Melrenia.IEOpt.Core
{
    public class SeoCreativeInfo
    {
        public string Url { get; set; }

        public int Index { get; set; }
    }
}
