namespace ZenreVex.Replayer
{
    public partial class ReplayerWindow
    {
        /// <summary>The window alone: the caller sets its DataContext and HUD (ReplayerService); the window keeps
        /// the hand view's aspect ratio and stops the replay on closing.</summary>
        public ReplayerWindow(bool fake)
        {
            InitializeComponent();
            // the hand view's aspect ratio starts as its replayer profile's width to height (RecalcSize measures it once loaded)
            DataContextChanged += (s, e) =>
            {
                viewModel = e.NewValue as ReplayerViewModel;
                handViewAspectRatio = viewModel.CurrentHand.ReplayerProfile.ReplayerWidthToHeight;
            };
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
