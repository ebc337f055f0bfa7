namespace ZenreVex.Replayer
{
    public partial class ReplayerWindow
    {
        /// <summary>The window alone: the caller sets its DataContext and HUD (ReplayerService); the window sizes
        /// itself once loaded and stops the replay on closing.</summary>
        public ReplayerWindow(bool fake)
        {
            InitializeComponent();
            DataContextChanged += (s, e) => viewModel = e.NewValue as ReplayerViewModel;
            Loaded += RecalcSize;
            Closing += OnWindowClosing;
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
