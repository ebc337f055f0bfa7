/*
 * Hosts the replayer view model in a window and optionally attaches a HUD controller to the native
 * window handle. When the window is laid out, it records the hand view's aspect ratio and the
 * space around it. From then on, any resize forces the other dimension so the hand view keeps that
 * ratio. Closing the window stops replayer navigation.
 */
namespace ZenreVex.Replayer
{
    using Common;
    using global::Common;
    using Config;
    using Hud;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;

    /// <summary>
    /// Interaction logic for ReplayerWindow.xaml
    /// </summary>
    public partial class ReplayerWindow
    {
        /// <summary>
        /// Comes from props.Options.ShowHud in Create and decides whether RecalcSize builds a
        /// HudController.
        /// </summary>
        private readonly bool showHud;

        private ReplayerViewModel viewModel;
        private bool openNearMouse;
        private double handViewAspectRatio;
        private double sizeDiffVert;
        private double sizeDiffHoriz;

        /// <summary>
        /// Stays null unless showHud is set; created in RecalcSize and disposed in CloseWindow.
        /// </summary>
        public ReplayerHudController HudController;

        public static ReplayerWindow Create(ReplayerViewProps props, bool openNearMouse = true)
        {
            return new ReplayerWindow(
                new ReplayerViewModel(props),
                props.Options.ShowHud,
                openNearMouse);
        }

        private void OnWindowClosing(object sender, EventArgs e)
        {
            viewModel?.OnReplayerClosed();
        }

        private void OnSelfClose(object sender, EventArgs e)
        {
            CloseWindow();
        }

        private void CloseWindow()
        {
            // Unlike OnWindowClosing, this path also disposes the HUD controller.
            viewModel.OnReplayerClosed();
            HudController?.Dispose();
        }

        /// <summary>
        /// Пересчитывает текущий размер окна, низу и лево-право для центрирования
        /// </summary>
        private void RecalcSize(object sender, RoutedEventArgs e)
        {
            if (TestEnvironment.IsInUnittest)
            {
                return;
            }

            if (this.openNearMouse)
            {
                // переносим окно к курсору мыши
                this.MoveCenterToMouse();
            }

            // заполняем начальные значения для ресайза
            this.handViewAspectRatio = this.HandView.ActualWidth / this.HandView.ActualHeight;
            // Height of everything around the hand view. For example, a 700-high window with a
            // 600-high hand view gives 100.
            this.sizeDiffVert = this.ActualHeight - this.HandView.ActualHeight;
            // Half of the width left after the hand view and hand list. A 1000-wide window with a
            // 700-wide hand view and a 200-wide list gives 50 per side.
            this.sizeDiffHoriz = (this.ActualWidth - this.HandView.ActualWidth - this.HandList.ActualWidth) / 2;

            if (this.showHud)
            {
                // Needs the native window handle, so the window must already have one when this
                // runs.
                this.HudController = new ReplayerHudController(
                    new WindowInteropHelper(this).Handle, viewModel, null);
                // The HUD starts on the hand already shown, using that hand's preferred-seat
                // nickname.
                this.HudController.OnHandStarted(this.viewModel.CurrentHand.Hand, this.viewModel.CurrentHand.NicknameOnPrefferedSeat);
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            if (sizeInfo.HeightChanged)
            {
                // When the height changes, the width is derived from it. With a ratio of 7/6,
                // vertical chrome 100, side margin 50 and list width 200, a new height of 820
                // gives a width of (720 × 7/6) + 100 + 200 = 1140.
                this.Width = (sizeInfo.NewSize.Height - this.sizeDiffVert) * this.handViewAspectRatio +
                    this.sizeDiffHoriz * 2 + HandList.ActualWidth;
            }
            else
            {
                // When only the width changes, the height is derived instead by the inverse
                // calculation, so a width of 1140 gives a height of 820.
                this.Height = this.sizeDiffVert +
                    (sizeInfo.NewSize.Width - this.sizeDiffHoriz * 2 - HandList.ActualWidth) / this.handViewAspectRatio;
            }
        }
    }
}
