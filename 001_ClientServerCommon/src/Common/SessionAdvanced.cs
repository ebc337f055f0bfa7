using System;
using System.Collections.Generic;
using Gurock.SmartInspect;
using Microsoft.ApplicationInsights;

namespace Common
{
    /// <summary>
    /// A log session that also reports errors to telemetry, and can log an error only the first time it happens
    /// (the "Unique" calls: one entry per key, the key being the title where none is given).
    /// </summary>
    public class SessionAdvanced : Session
    {
        private readonly TelemetryClient _telemetry;
        private readonly HashSet<string> _loggedKeys = new HashSet<string>();

        public SessionAdvanced(SmartInspect parent, string name, TelemetryClient telemetry) : base(parent, name)
        {
            _telemetry = telemetry;
        }

        public new void LogException(string title, Exception ex)
        {
            base.LogException(title, ex);
            TrackException(title, ex);
        }

        public void LogExceptionUnique(string title, Exception ex, string key = null, Level level = Level.Error)
        {
            if (!FirstTime(key ?? title + "|" + ex?.GetType().FullName))
                return;

            if (level == Level.Error)
                LogException(title, ex);
            else
                LogString(level, title, ex?.ToString() ?? "<null>");
        }

        public void LogErrorUnqiue(string message, string key = null, Level level = Level.Error)
        {
            if (!FirstTime(key ?? message))
                return;

            if (level == Level.Error)
                LogError(message);
            else
                LogString(level, message, null);
        }

        private bool FirstTime(string key)
        {
            lock (_loggedKeys)
                return _loggedKeys.Add(key ?? string.Empty);
        }

        private void TrackException(string title, Exception ex)
        {
            if (_telemetry == null || ex == null)
                return;

            _telemetry.TrackException(ex, new Dictionary<string, string> { { "Session", Name }, { "Title", title } });
        }
    }
}
