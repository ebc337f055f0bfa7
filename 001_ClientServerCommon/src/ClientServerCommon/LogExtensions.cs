/*
 * Static logging helpers; LogExceptionByLevel forwards an exception to a Session's LogObject at a
 * caller-chosen level with a prefixed title.
 */
using ProtoBuf;
using System;
using Common;
using Gurock.SmartInspect;
using System.Runtime.CompilerServices;


namespace ClientServerCommon
{
    public static class LogExtensions
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void LogPacket(string msg, object packet)
        {
        }



        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void LogExceptionByLevel(this Session ses, string title, Exception ex, Gurock.SmartInspect.Level level)
        {
            // A title of "Save failed" is logged as "EXCEPTION : Save failed".
            ses.LogObject(level, "EXCEPTION : " + title, ex);
        }
    }
}
