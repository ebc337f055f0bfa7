/*
 * Exception carrying the Filter and Hand involved in a failure, with a ToString that places
 * message, filter, hand text, stack trace and inner exception details on separate lines.
 */
using System;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Common
{
    public partial class CheckFilterException : Exception
    {
        private Filter filter;
        private Hand hand;
        public Filter Filter { get => filter; set => filter = value; }
        public Hand Hand { get => hand; set => hand = value; }

        public override string ToString()
        {
            // The null-conditional operators leave blank lines when Hand or InnerException is
            // absent instead of throwing.
            return $"{Message}\n{filter}\n{hand?.HH}\n{StackTrace}\n\n{InnerException?.Message}\n{InnerException?.StackTrace}";
        }
    }
}
