/*
 * Pairs a Creative string with an integer Index; a plain data holder.
 */
using System;

namespace Melrenia.IEOpt.Core
{
    public class SeoWordCreative
    {
        public string Creative { get; set; }

        public int Index { get; set; }
    }

        
    
}
