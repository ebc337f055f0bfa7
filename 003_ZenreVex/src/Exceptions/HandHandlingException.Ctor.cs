using System;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Common
{
    public partial class HandHandlingException
    {
        public HandHandlingException(string message, Hand hand, Exception inner) : base(message, inner)
        {
            Hand = hand;
        }
    }
}
