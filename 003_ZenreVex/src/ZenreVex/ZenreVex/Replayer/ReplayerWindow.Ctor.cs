namespace ZenreVex.Replayer
{
    public partial class ReplayerWindow
    {
        /// <summary>The window alone: the caller sets its DataContext and HUD (ReplayerService).</summary>
        public ReplayerWindow(bool fake)
        {
            InitializeComponent();
        }

        public ReplayerWindow(ReplayerViewModel viewModel, bool showHud, bool openNearMouse)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            this.showHud = showHud;
            this.openNearMouse = openNearMouse;
            DataContext = viewModel;
            Loaded += RecalcSize;
            Closing += OnWindowClosing;
        }
    }
}
