/*
 * Derives from DataFatalException, so any handler catching that base type also catches base-stats
 * loading failures; the constructors only forward.
 */
using System;

namespace ZenreVex.Common
{
    public class LoadingBaseStatsException : DataFatalException
    {
        public LoadingBaseStatsException()
        {
        }

        public LoadingBaseStatsException(string message) : base(message)
        {
        }

        public LoadingBaseStatsException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
