/*
 * Reports a failure while processing a hand, carrying raw history text, the Hand, or both;
 * ToString picks whichever is available for its dump.
 */
using System;
using Common;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Common
{
    public partial class HandProcessingException : Exception
    {
        public Hand Hand;

        public string Hh { get; set; }

        public HandProcessingException()
        {
        }

        public HandProcessingException(string message) : base(message)
        {
        }

        public HandProcessingException(string message, Exception inner) : base(message, inner)
        {
        }

        public override string ToString()
        {
            var dynamicMessage = Hand?.DynamicMessage;
            // An explicit Hh wins; otherwise the hand's DynamicMessage is serialized to JSON, and
            // with neither present string.Format prints it as empty.
            var hh = Hh ?? (dynamicMessage == null ? null : JsonHelper.ToJson(dynamicMessage));
            return string.Format("{0}\r\nHh\r\n{1}\r\n\r\nStackTrace\r\n{2}\r\n\r\nInner\r\n{3}", Message, hh, StackTrace, InnerException);
        }
    }
}
