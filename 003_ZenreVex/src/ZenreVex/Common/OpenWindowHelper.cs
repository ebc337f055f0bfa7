using System;
using System.Linq;
using System.Windows;

namespace ZenreVex.Common
{
    public static class OpenWindowHelper
    {
        /// <summary>
        /// Activates the open window of type T, or creates and shows one when none is open
        /// </summary>
        public static T OpenWindowOrActivate<T>(Func<T> createWindow) where T : Window
        {
            T window = Application.Current.Windows.OfType<T>().FirstOrDefault();
            if (window == null)
            {
                window = createWindow();
                window.Show();
            }
            else
            {
                if (window.WindowState == WindowState.Minimized)
                    window.WindowState = WindowState.Normal;
                window.Activate();
            }

            return window;
        }
    }
}
