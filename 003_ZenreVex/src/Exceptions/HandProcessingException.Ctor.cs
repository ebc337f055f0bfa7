using System;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Common
{
    public partial class HandProcessingException
    {
        /// <summary>The hand whose processing failed (its history goes into ToString) and the error that stopped it.</summary>
        public HandProcessingException(Hand hand, Exception inner) : base(inner.Message, inner)
        {
            Hand = hand;
            Hh = hand?.HHString;
        }
    }
}
