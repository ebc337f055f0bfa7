using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Timers;
using Gurock.SmartInspect;

namespace Common
{
    /// <summary>
    /// Watches folders (and their sub-folders) for created, changed or renamed files of the given extensions, queues them
    /// and hands the queued files on in one batch (<see cref="FilesChanged"/>) every interval, so that a file written in
    /// many steps is read once.
    /// </summary>
    public class FilesWatcherQueued : IDisposable
    {
        private readonly List<FileSystemWatcher> _watchers = new List<FileSystemWatcher>();
        private readonly HashSet<string> _queue = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Timer _timer;
        private readonly Session _log;
        private readonly string[] _extensions;
        private bool _enabled;

        public event Action<List<string>> FilesChanged;

        public FilesWatcherQueued(IEnumerable<string> folders, int intervalMs, Session log, params string[] extensions)
        {
            _log = log;
            _extensions = extensions;
            _timer = new Timer(Math.Max(intervalMs, 1)) { AutoReset = false };
            _timer.Elapsed += (s, e) => Flush();

            foreach (var folder in folders)
                AddDirectoryToMonitor(folder);
        }

        public bool IsDirectoryMonitored(string directory)
        {
            lock (_watchers)
                return _watchers.Any(x => string.Equals(Path.GetFullPath(x.Path), Path.GetFullPath(directory), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Watches one more folder (one created after the watcher started).</summary>
        public void AddDirectoryToMonitor(string directory)
        {
            var watcher = new FileSystemWatcher(directory) { IncludeSubdirectories = true };
            watcher.Created += (s, e) => Enqueue(e.FullPath);
            watcher.Changed += (s, e) => Enqueue(e.FullPath);
            watcher.Renamed += (s, e) => Enqueue(e.FullPath);
            watcher.Error += (s, e) => _log?.LogException("File watcher error", e.GetException());
            lock (_watchers)
            {
                _watchers.Add(watcher);
                watcher.EnableRaisingEvents = _enabled;
            }
        }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                lock (_watchers)
                    foreach (var watcher in _watchers)
                        watcher.EnableRaisingEvents = value;
                _timer.Enabled = value;
            }
        }

        private void Enqueue(string path)
        {
            if (!_extensions.Any(x => path.EndsWith(x, StringComparison.OrdinalIgnoreCase)))
                return;

            lock (_queue)
                _queue.Add(path);
        }

        private void Flush()
        {
            List<string> files;
            lock (_queue)
            {
                files = _queue.ToList();
                _queue.Clear();
            }

            try
            {
                if (files.Count > 0)
                    FilesChanged?.Invoke(files);
            }
            catch (Exception e)
            {
                _log?.LogException("in FilesWatcherQueued.FilesChanged", e);
            }
            finally
            {
                if (_enabled)
                    _timer.Start();
            }
        }

        public void Dispose()
        {
            _enabled = false;
            _timer.Dispose();
            lock (_watchers)
                foreach (var watcher in _watchers)
                    watcher.Dispose();
        }
    }
}
