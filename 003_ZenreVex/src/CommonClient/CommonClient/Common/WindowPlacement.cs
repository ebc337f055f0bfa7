/*
 * Converts a window's Win32 placement (its normal position, size and show state) to and from an
 * XML string, so it can be stored and applied again later. GetPlacement reads the placement with
 * GetWindowPlacement and serializes it through the shared XmlSerializer into UTF-8 text.
 * SetPlacement reverses this: it deserializes the text, resets the length, flags and show-state
 * fields, and passes the result to SetWindowPlacement. Both methods share the static serializer
 * and encoding, so a string returned by GetPlacement is the expected input of SetPlacement.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ZenreVex.Common
{
    /// <summary>
    /// Exposes Get/SetWindowPlacement (Win32), allows to persist and restore window's placement (size and position)
    /// </summary>
    public static class WindowPlacement
    {
        private static Encoding encoding = new UTF8Encoding();
        /// <summary>
        /// Built once and reused in both directions; the XML element names follow the
        /// WINDOWPLACEMENT field names, so renaming those fields makes previously stored strings
        /// unreadable.
        /// </summary>
        private static XmlSerializer serializer = new XmlSerializer(typeof(WINDOWPLACEMENT));

        #region Private data
        [DllImport("user32.dll")]
        static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        static extern bool GetWindowPlacement(IntPtr hWnd, out WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);

        [DllImport("user32.dll")]
        static extern bool GetMonitorInfo(IntPtr hMonitor, ref MonitorInfo lpmi);

        /// <summary>
        /// Win32 showCmd values; SetPlacement remaps only the minimized one.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPlacement(IntPtr windowHandle, string placementXml)
        {
            // A null or empty string means nothing was stored, and the window keeps its current
            // placement.
            if (string.IsNullOrEmpty(placementXml))
            {
                return;
            }

            byte[] xmlBytes = encoding.GetBytes(placementXml);

            try
            {
                WINDOWPLACEMENT placement;
                using (var memoryStream = new MemoryStream(xmlBytes))
                {
                    placement = (WINDOWPLACEMENT)serializer.Deserialize(memoryStream);
                }

                // Win32 expects length to equal the struct size, so the value is recomputed rather
                // than taken from the stored XML.
                placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
                // Stored flags are dropped, so only the saved show state and rectangles are
                // applied.
                placement.flags = 0;
                // A window saved while minimized (2) reopens as normal (1), while maximized (3)
                // and other values pass through unchanged.
                placement.showCmd = (placement.showCmd == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : placement.showCmd);
                SetWindowPlacement(windowHandle, ref placement);
            }
            catch (InvalidOperationException)
            {
                // Parsing placement XML failed. Fail silently.
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPlacement(IntPtr windowHandle)
        {
            WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
            MemoryStream memoryStream;
            byte[] xmlBytes;

            // The struct is serialized as read, including length and flags, which SetPlacement
            // overwrites on the way back.
            GetWindowPlacement(windowHandle, out placement);

            using (memoryStream = new MemoryStream())
            {
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {                    
                    serializer.Serialize(xmlTextWriter, placement);
                    xmlBytes = memoryStream.ToArray();
                }
            }            

            return encoding.GetString(xmlBytes);
        }

        #region Private structure
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }
        [StructLayout(LayoutKind.Sequential)]
        private struct MonitorInfo
        {
            public int Size;
            public Rect Monitor;
            public Rect Work;
            public uint Flags;
        }
        [StructLayout(LayoutKind.Sequential)]
        private struct Rect
        {
            public int Left, Top, Right, Bottom;

            public Rect(int left, int top, int right, int bottom)
            {
                this.Left = left;
                this.Top = top;
                this.Right = right;
                this.Bottom = bottom;
            }
        }
        #endregion
    }
}
