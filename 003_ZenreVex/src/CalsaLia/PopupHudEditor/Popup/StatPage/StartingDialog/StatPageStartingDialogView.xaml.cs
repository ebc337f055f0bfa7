/*
 * Plays a staged open animation for a popup of add buttons and blocks the toggle button while it
 * runs. Opening first hides every part. Then the root grid widens from half to full width and
 * slides up into place. Last, the close button and caption fade in while five add buttons slide in
 * from the left one after another. Each stage checks that the popup is still open before the next
 * starts, and the isAnimating flag read by the toggle handler is cleared when the last button
 * finishes or the popup closes between stages.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Common;
using ObteTia;

namespace ZenreVex.PopupHudEditor {
    /// <summary>
    /// Interaction logic for StatPageStartingDialogView.xaml
    /// </summary>
    public partial class StatPageStartingDialogView : UserControl {
        private const int width = 150;
        private const int height = 100;

        /// <summary>
        /// True from the start of the open sequence until it ends or is abandoned; while set,
        /// toggle clicks are ignored.
        /// </summary>
        private bool isAnimating;

        public CreateTableCommandParameter CreateTableCommandParameter { get; set; }

        private void Popup_Opened(object sender, EventArgs e) {
            // Hides every part so nothing shows at full opacity before a stage fades it in.
            SetOpacity(0);
        }

        private void SetOpacity(int opacity) {
            CloseButton.Opacity = opacity;
            ButtonAddTable.Opacity = opacity;
            ButtonAddHands.Opacity = opacity;
            ButtonAddTabs.Opacity = opacity;
            ButtonAddPreflopDiagram.Opacity = opacity;
            ButtonAddNotes.Opacity = opacity;

            CreateTextBlock.Opacity = opacity;
            Popup.Opacity = opacity;
        }

        private void AnimateTableButton_Opened(object sender, EventArgs e) {
            isAnimating = true;
            SetOpacity(0);

            // The popup itself becomes visible at once; only its contents are staged.
            Popup.Opacity = 1;

            // Starts the grid lowered by the border's height less 20, so with a 120-pixel border
            // it begins 100 pixels below its resting place.
            var tMove = new TranslateTransform(0, RootBorder.ActualHeight - 20);
            var transformGroup = new TransformGroup();
            transformGroup.Children.Add(tMove);

            // set up an x scale transform
            var scale = new ScaleTransform(0.5, 1) {
                CenterX = RootGrid.ActualWidth / 2
            };
            // Centering the scale at half the width makes the grid widen equally to both sides.
            transformGroup.Children.Add(scale);

            // create a double animation using a custom easing function
            var da = new DoubleAnimation(1, TimeSpan.FromMilliseconds(75)) {
                EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseInOut }
            };

            da.Completed += (s2, e2) => {
                // If the popup closed during the widen stage, stop here and release the toggle.
                if (!Popup.IsOpen) {
                    isAnimating = false;
                    return;
                }

                var da2 = new DoubleAnimation(0, TimeSpan.FromMilliseconds(150)) {
                    EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseInOut }
                };

                da2.Completed += (s3, e3) => {
                    if (!Popup.IsOpen) {
                        isAnimating = false;
                        return;
                    }

                    // The callback sets the final opacity by hand: 1 if the popup is still open,
                    // otherwise 0.
                    CloseButton.AnimateOpacity(1, 75,
                        new ExponentialEase { EasingMode = EasingMode.EaseOut },
                        FillBehavior.Stop,
                        () => CloseButton.Opacity = Popup.IsOpen ? 1 : 0,
                        0
                    );

                    CreateTextBlock.AnimateOpacity(1, 75,
                        new ExponentialEase { EasingMode = EasingMode.EaseOut },
                        FillBehavior.Stop,
                        () => CreateTextBlock.Opacity = Popup.IsOpen ? 1 : 0,
                        0
                    );

                    // Begin times are 100 ms apart and each slide lasts 150 ms, so the notes
                    // button ends 625 ms after the slide-up, about 850 ms after opening.
                    AnimateButton(ButtonAddTable, 150, 75);
                    AnimateButton(ButtonAddTabs, 150, 175);
                    AnimateButton(ButtonAddPreflopDiagram, 150, 275);
                    AnimateButton(ButtonAddHands, 150, 375);

                    // The notes button starts last and ends last, so its fade marks the end of the
                    // whole sequence.
                    var animation = AnimateButton(ButtonAddNotes, 150, 475);
                    animation.Completed += (s4, e4) => {
                        isAnimating = false;
                    };
                };

                tMove.BeginAnimation(TranslateTransform.YProperty, da2);
            };

            scale.BeginAnimation(ScaleTransform.ScaleXProperty, da);

            RootGrid.RenderTransform = transformGroup;
        }

        /// <summary>
        /// Slides the element in from 60 pixels left and fades it from 0 to 1, both lasting delay
        /// ms and starting after beginTime ms. The fade uses FillBehavior.Stop, so its Completed
        /// handler writes the final opacity itself. Returns the fade so callers can hook its end.
        /// </summary>
        private DoubleAnimation AnimateButton(UIElement el, int delay, int beginTime) {
            var tMove = new TranslateTransform();
            // Replaces any earlier render transform on the element.
            el.RenderTransform = tMove;
            var animation2 = new DoubleAnimation(-60, 0, TimeSpan.FromMilliseconds(delay));
            animation2.BeginTime = TimeSpan.FromMilliseconds(beginTime);
            animation2.EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseOut };
            var animation = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(delay), FillBehavior.Stop);
            animation.Completed += (s, e) => el.Opacity = Popup.IsOpen ? 1 : 0;
            animation.BeginTime = TimeSpan.FromMilliseconds(beginTime);
            animation.EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseOut };
            el.BeginAnimation(UIElement.OpacityProperty, animation);

            tMove.BeginAnimation(TranslateTransform.XProperty, animation2);

            return animation;
        }

        private void Button_AddTable(object sender, RoutedEventArgs e) {
            // Clicks during the open sequence are dropped so a toggle cannot cut it short.
            if (isAnimating) {
                return;
            }

            Popup.IsOpen = !Popup.IsOpen;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e) {
            Popup.IsOpen = false;
        }

        public StatPageStartingDialogView() {
            InitializeComponent();
        }

        private void AddTableButton_Click(object sender, RoutedEventArgs e) {
            Popup.IsOpen = false;
        }
    }
}
