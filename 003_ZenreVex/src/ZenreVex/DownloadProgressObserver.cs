/*
 * Turns download callbacks into progress figures for display. OnDownloadStarted must run first,
 * because it creates the stopwatch that ElapsedTime and OnDownloadCompleted read. The other
 * callbacks set the total size, add received bytes and stop timing, and Started and Completed fire
 * at the two ends. Percent and megabyte text are worked out from the byte counters on every read.
 */
using Common;
using ZenreVex.Common;
using System;
using System.Diagnostics;

namespace ZenreVex
{
    public class DownloadProgressObserver : IDownloadProgressObserver, IProgressProvider
    {
        public bool IsDownloading;
        public int BytesToDownload;
        public int DownloadedBytes;

        private Stopwatch m_Stopwatch;

        private Action m_CurrentOperationChanged;
        /// <summary>
        /// Started and Completed begin with an empty handler so they can be invoked when nobody has
        /// subscribed.
        /// </summary>
        private Action m_Started = () => { };
        private Action m_Completed = () => { };
        private Action m_Changed;

        public string ProgressDetails => $"{GetMb(DownloadedBytes)}/{GetMb(BytesToDownload)} Mb";
        public string CurrentOperationDescription => "Downloading...";
        public event Action CurrentOperationChanged
        {
            add { m_CurrentOperationChanged += value; }
            remove { m_CurrentOperationChanged -= value; }
        }

        public TimeSpan ElapsedTime => m_Stopwatch.Elapsed;
        /// <summary>
        /// Example: 5,242,880 of 20,971,520 bytes gives 25; a total of zero makes the double
        /// division give NaN or infinity rather than throw.
        /// </summary>
        public double ProgressPercents => DownloadedBytes / (double)BytesToDownload * 100;
        public bool PerformingProgresslessOperation => IsDownloading && GetMb(DownloadedBytes).IsAlmostZero();
        public event Action Started
        {
            add { m_Started += value; }
            remove { m_Started -= value; }
        }

        public event Action Completed
        {
            add { m_Completed += value; }
            remove { m_Completed -= value; }
        }

        public event Action Changed
        {
            add { m_Changed += value; }
            remove { m_Changed -= value; }
        }

        public void OnDownloadStarted()
        {
            IsDownloading = true;
            m_Stopwatch = Stopwatch.StartNew();
            m_Started();
        }

        public void OnDownloadSizeKnown(int bytesToDownloadCount)
        {
            BytesToDownload = bytesToDownloadCount;
        }

        public void OnBytesReceived(int bytesCount)
        {
            // Nothing resets this count, including OnDownloadStarted, so it keeps adding across
            // downloads.
            DownloadedBytes += bytesCount;
        }

        public void OnDownloadCompleted()
        {
            IsDownloading = false;
            m_Stopwatch.Stop();
            m_Completed();
        }

        /// <summary>
        /// Converts bytes to megabytes rounded to two places, e.g. 1,572,864 bytes gives 1.5.
        /// </summary>
        private double GetMb(int a) => Math.Round(a / 1024d / 1024d, 2);
    }
}
