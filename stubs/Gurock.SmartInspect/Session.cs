// Stand-in for Gurock SmartInspect's Session (no registry serves SmartInspect): a named log channel. Every call
// writes one entry, at the level given (Message where none is given), through its SmartInspect parent while the
// session is Active and the parent Enabled. Only the calls the program makes are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Gurock.SmartInspect
{
    public class Session
    {
        private readonly Dictionary<string, long> _counters = new Dictionary<string, long>();

        public Session(SmartInspect parent, string name)
        {
            Parent = parent;
            Name = name;
            Active = true;
        }

        public SmartInspect Parent { get; }

        public string Name { get; set; }

        public bool Active { get; set; }

        /// <summary>Whether an entry logged now would be written (the session active, its parent enabled).</summary>
        public bool IsOn() => Active && Parent != null && Parent.Enabled;

        private void Send(Level level, string title, string data = null)
        {
            if (Active && Parent != null)
                Parent.Write(this, level, title, data);
        }

        public void LogMessage(string title) => Send(Level.Message, title);

        public void LogMessage(string title, params object[] args) => Send(Level.Message, string.Format(title, args));

        public void LogVerbose(string title) => Send(Level.Verbose, title);

        public void LogWarning(string title) => Send(Level.Warning, title);

        public void LogError(string title) => Send(Level.Error, title);

        public void LogString(string name, string value) => LogString(Level.Message, name, value);

        public void LogString(Level level, string name, string value) => Send(level, name, value ?? "<null>");

        public void LogInt(string name, int value) => Send(Level.Message, name + " = " + value.ToString(CultureInfo.InvariantCulture));

        public void LogObjectValue(string name, object value) => Send(Level.Message, name + " = " + Format(value));

        public void LogObject(string title, object instance) => LogObject(Level.Message, title, instance);

        public void LogObject(Level level, string title, object instance) => Send(level, title, Inspect(instance));

        public void LogException(string title, Exception ex) => Send(Level.Error, title, ex?.ToString() ?? "<null>");

        public void LogStackTrace(string title, StackTrace stackTrace) => Send(Level.Message, title, stackTrace?.ToString());

        public void LogDictionary(Level level, string title, IDictionary dictionary)
        {
            var text = new StringBuilder();
            if (dictionary != null)
                foreach (DictionaryEntry entry in dictionary)
                    text.Append(Format(entry.Key)).Append(" = ").Append(Format(entry.Value)).AppendLine();
            Send(level, title, text.ToString().TrimEnd());
        }

        public void LogCustomContext(string title, LogEntryType entryType, ViewerContext context) =>
            Send(Level.Message, title + " (" + entryType + ")", context?.ViewerData);

        public void LogSystem()
        {
            var text = new StringBuilder()
                .AppendLine("Operating system = " + RuntimeInformation.OSDescription)
                .AppendLine("Architecture = " + RuntimeInformation.OSArchitecture)
                .AppendLine("Framework = " + RuntimeInformation.FrameworkDescription)
                .AppendLine("64-bit process = " + Environment.Is64BitProcess)
                .AppendLine("Machine name = " + Environment.MachineName)
                .AppendLine("User name = " + Environment.UserName)
                .AppendLine("Processor count = " + Environment.ProcessorCount)
                .AppendLine("Current directory = " + Environment.CurrentDirectory)
                .Append("Culture = " + CultureInfo.CurrentCulture.Name);
            Send(Level.Message, "System information", text.ToString());
        }

        public void EnterMethod(string methodName) => Send(Level.Message, "Enter method: " + methodName);

        public void LeaveMethod(string methodName) => Send(Level.Message, "Leave method: " + methodName);

        public void EnterThread(string threadName) => Send(Level.Message, "Enter thread: " + threadName);

        public void LeaveThread(string threadName) => Send(Level.Message, "Leave thread: " + threadName);

        public void IncCounter(string name)
        {
            long value;
            lock (_counters)
            {
                _counters.TryGetValue(name, out value);
                _counters[name] = ++value;
            }
            Send(Level.Message, "Counter " + name + " = " + value.ToString(CultureInfo.InvariantCulture));
        }

        public void WatchInt(string name, int value) => WatchInt(Level.Message, name, value);

        public void WatchInt(Level level, string name, int value) => Send(level, "Watch " + name + " = " + value.ToString(CultureInfo.InvariantCulture));

        public void WatchDouble(string name, double value) => Send(Level.Message, "Watch " + name + " = " + value.ToString(CultureInfo.InvariantCulture));

        public void WatchString(string name, string value) => Send(Level.Message, "Watch " + name + " = " + (value ?? "<null>"));

        /// <summary>Clears the viewer: written as a marker entry, as a log file keeps what came before.</summary>
        public void ClearAll() => Send(Level.Message, "ClearAll");

        internal static string Format(object value) =>
            value == null ? "<null>" : Convert.ToString(value, CultureInfo.InvariantCulture);

        /// <summary>The object's public fields and readable properties, one "name = value" line each.</summary>
        private static string Inspect(object instance)
        {
            if (instance == null || instance is string || instance.GetType().IsPrimitive || instance is Enum || instance is Exception)
                return Format(instance);

            var text = new StringBuilder(instance.GetType().FullName);
            foreach (FieldInfo field in instance.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                text.AppendLine().Append(field.Name).Append(" = ").Append(Format(field.GetValue(instance)));
            foreach (PropertyInfo property in instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                string value;
                try
                {
                    value = Format(property.GetValue(instance));
                }
                catch (Exception ex)
                {
                    value = "<" + (ex.InnerException ?? ex).GetType().Name + ">";
                }
                text.AppendLine().Append(property.Name).Append(" = ").Append(value);
            }
            return text.ToString();
        }
    }
}
