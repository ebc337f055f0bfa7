using System;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Common
{
    public partial class CheckFilterException
    {
        public CheckFilterException(string message, Filter filter, Hand hand, Exception innerException)
            : base(message, innerException)
        {
            this.filter = filter;
            this.hand = hand;
        }
    }
}
