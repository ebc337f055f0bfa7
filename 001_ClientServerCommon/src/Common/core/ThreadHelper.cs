using System.Threading;

namespace Common
{
    public static class ThreadHelper
    {
        /// <summary>True on a single-threaded apartment thread (the UI's), where long work must not run.</summary>
        public static bool IsSTAThread()
        {
            return Thread.CurrentThread.GetApartmentState() == ApartmentState.STA;
        }
    }
}
