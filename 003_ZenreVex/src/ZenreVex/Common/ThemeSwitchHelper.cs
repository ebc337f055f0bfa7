using System.Windows;
using Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// Switches the program's theme colors: the brushes of the application's resources that the views look up
    /// (Primary400, Accent400, and the workflow's background and foreground brushes of the light or the dark theme)
    /// </summary>
    public class ThemeSwitchHelper
    {
        public const string PrimaryBrushKey = "Primary400";
        public const string AccentBrushKey = "Accent400";
        public const string WorkflowBackgroundBrushKey = "WorkflowBackgroundBrush";
        public const string WorkflowForegroundBrushKey = "WorkflowForegroundBrush";

        public void SwitchPrimary(string color)
        {
            SetBrush(PrimaryBrushKey, color);
        }

        public void SwitchAccent(string color)
        {
            SetBrush(AccentBrushKey, color);
        }

        public void SwitchWorkflowTheme(bool isLight)
        {
            SetBrush(WorkflowBackgroundBrushKey, isLight ? "#FFFAFAFA" : "#FF303030");
            SetBrush(WorkflowForegroundBrushKey, isLight ? "#DD000000" : "#FFFFFFFF");
        }

        private static void SetBrush(string key, string color)
        {
            if (Application.Current == null || string.IsNullOrWhiteSpace(color))
                return;

            Application.Current.Resources[key] = color.ToBrush();
        }
    }
}
