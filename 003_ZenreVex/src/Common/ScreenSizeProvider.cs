using System.Windows;

namespace Common
{
    /// <summary>
    /// The size of the primary screen
    /// </summary>
    public static class ScreenSizeProvider
    {
        public static Size GetScreenSize()
        {
            return new Size(SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);
        }
    }
}
