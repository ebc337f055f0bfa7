/*
 * Lets the user drag a thumb to resize the sessions window's left column, then saves the final
 * width to the shared sessions config when the drag ends.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Common;
using ZenreVex.Database;
using ObteTia;

namespace ZenreVex.DataView
{
    public partial class SessionWindow : MaterialWindow
    {
        private void SplitterThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Clamps at MinWidth, so with MinWidth 100, MaxWidth 150 and a change of -80 the width
            // becomes 100.
            FirstColumn.MaxWidth = Math.Max(FirstColumn.MinWidth, FirstColumn.MaxWidth + e.HorizontalChange);
        }

        private void SplitterThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            ConfigSessions.I.LeftPanelWidth = FirstColumn.MaxWidth;
            ConfigSessions.I.Save();
        }
    }
}
