/*
 * Declares an exception type for fatal data errors, with the usual three constructors forwarding
 * to Exception.
 */
using System;

namespace ZenreVex.Common
{
    public class DataFatalException : Exception
    {
        public DataFatalException()
        {
        }

        public DataFatalException(string message) : base(message)
        {
        }

        public DataFatalException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
