// Stand-in for Gurock SmartInspect's SmartInspect class (no registry serves SmartInspect): the logger that the
// sessions write through. It honours the two protocols the program's connection string names: "pipe()" (the
// SmartInspect Console, replaced here by System.Diagnostics.Trace) and "file(filename=...)" (a plain-text log file).
// Other options of the connection string (maxsize, rotate) are not implemented.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Gurock.SmartInspect
{
    public class SmartInspect
    {
        private readonly object _lock = new object();
        private string _connections;
        private bool _toTrace;
        private string _fileName;
        private StreamWriter _file;

        public SmartInspect(string appName)
        {
            AppName = appName;
        }

        public string AppName { get; set; }

        public bool Enabled { get; set; }

        public string Connections
        {
            get => _connections;
            set
            {
                lock (_lock)
                {
                    _connections = value;
                    _file?.Dispose();
                    _file = null;
                    _toTrace = value != null && Regex.IsMatch(value, @"\bpipe\s*\(");
                    Match file = value == null ? Match.Empty : Regex.Match(value, @"\bfile\s*\(([^)]*)\)");
                    Match fileName = Regex.Match(file.Success ? file.Groups[1].Value : "", @"filename\s*=\s*""([^""]*)""");
                    _fileName = fileName.Success ? fileName.Groups[1].Value : null;
                }
            }
        }

        internal void Write(Session session, Level level, string title, string data)
        {
            if (!Enabled)
                return;

            var entry = new StringBuilder();
            entry.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture))
                .Append(" [").Append(level).Append("] ")
                .Append(AppName).Append('/').Append(session.Name)
                .Append(" (thread ").Append(Thread.CurrentThread.ManagedThreadId).Append("): ")
                .Append(title);
            if (data != null)
                entry.AppendLine().Append("    ").Append(data.Replace("\n", "\n    "));
            string text = entry.ToString();

            lock (_lock)
            {
                if (_toTrace)
                    Trace.WriteLine(text);
                if (_fileName != null)
                {
                    if (_file == null)
                        _file = new StreamWriter(new FileStream(_fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), Encoding.UTF8) { AutoFlush = true };
                    _file.WriteLine(text);
                }
            }
        }
    }
}
