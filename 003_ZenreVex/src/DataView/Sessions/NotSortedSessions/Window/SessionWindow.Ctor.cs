namespace ZenreVex.DataView
{
    public partial class SessionWindow
    {
        public SessionWindow()
        {
            InitializeComponent();

            // the left panel's width the splitter saved (SplitterThumb_DragDelta keeps the width in MaxWidth)
            FirstColumn.MaxWidth = System.Math.Max(FirstColumn.MinWidth, ConfigSessions.I.LeftPanelWidth);
        }
    }
}
