using System;
using System.Diagnostics;
using Gurock.SmartInspect;

namespace Common.Helpers
{
    public static class UrlHelper
    {
        /// <summary>Opens the address in the user's browser; a failure is logged to the session given, not thrown.</summary>
        public static void OpenUrl(string url, Session log = null)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                log?.LogWarning("UrlHelper.OpenUrl: no address to open");
                return;
            }

            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                (log ?? Logger.Main).LogException("in UrlHelper.OpenUrl " + url, ex);
            }
        }
    }
}
