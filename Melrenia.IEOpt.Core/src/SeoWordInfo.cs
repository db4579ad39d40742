/*
 * A keyword with its result page, its position on that page and a Quato figure, built by
 * WebSiteHelper.
 */
namespace Melrenia.IEOpt.Core
{
    public class SeoWordInfo
    {
        public string Word { get; set; }

        public int PageNum { get; set; }

        public int Quato { get; set; }

        public int PageIndex { get; set; }
    }
}
