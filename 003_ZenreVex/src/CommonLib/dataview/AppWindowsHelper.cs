using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Common
{
    public static class AppWindowsHelper
    {
        public static IEnumerable<Window> FindWindows(Func<Window, bool> predicate)
        {
            if (Application.Current == null)
                return Enumerable.Empty<Window>();

            return Application.Current.Windows.OfType<Window>().Where(predicate).ToList();
        }

        public static Window FindWindow(Func<Window, bool> predicate)
        {
            return FindWindows(predicate).FirstOrDefault();
        }

        public static void CloseWindows(Func<Window, bool> predicate)
        {
            foreach (Window window in FindWindows(predicate))
                window.Close();
        }

        public static void CloseWindowsOfType<T>() where T : Window
        {
            CloseWindows(x => x is T);
        }
    }
}
