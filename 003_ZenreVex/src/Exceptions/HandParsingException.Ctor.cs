using System;

namespace ZenreVex.Common
{
    public partial class HandParsingException
    {
        public HandParsingException(string message, string hh, Exception inner) : base(message, inner)
        {
            Hh = hh;
        }
    }
}
