/*
 * Toggles a popup of add buttons and plays a staged opening animation for it: the root grid widens
 * from half width while sliding up from near the bottom of the border, then the close button and
 * caption fade in and ten buttons rise and fade in one after another. The `closing` flag blocks
 * the toggle click while this sequence runs. It is cleared when the popup turns out to be closed
 * at a checkpoint, or when the last button's animation completes. When the mouse leaves, the
 * popup, caption and close button are hidden through opacity alone.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Common;

namespace ZenreVex.FilterEditor
{
    public partial class FilterActionAddButton : UserControl
    {
        private const int popupHalfWidth = 100;
        private const int popupHalfHeight = 50;
        private bool closing = false;

        /// <summary>
        /// Only opacity changes here, and Popup.IsOpen is left as it is, so the popup stays open
        /// but shows nothing until it is opened again.
        /// </summary>
        private void OnPreviewMouseLeave(object sender, EventArgs e)
        {
            ChangeVisibilityButtonsAndText(0);
        }

        private void ChangeVisibilityButtonsAndText(int opacity)
        {
            Popup.Opacity = opacity;
            CreateTextBlock.Opacity = opacity;
            CloseButton.Opacity = opacity;

            foreach (FrameworkElement element in AddButtonsGrid.Children)
            {
                element.Opacity = 0;
            }
        }

        /// <summary>
        /// Moves the element from 0 to -20 px on Y and fades it from 0 to 1, both after the given
        /// delay. With FillBehavior.Stop the animated opacity is dropped on completion, and the
        /// handler then sets it to 1 only if the popup is still open. It returns the opacity
        /// animation so the caller can hook its Completed event.
        /// </summary>
        private DoubleAnimation AnimateButton(UIElement el, int duration, int delay)
        {
            TranslateTransform translate = new TranslateTransform();
            // A fresh transform is assigned on every call, so each opening starts the rise from 0
            // again.
            el.RenderTransform = translate;

            DoubleAnimation translateAnimation = new DoubleAnimation(0, -20, TimeSpan.FromMilliseconds(duration));
            translateAnimation.BeginTime = TimeSpan.FromMilliseconds(delay);
            translateAnimation.EasingFunction = new ExponentialEase()
            {
                EasingMode = EasingMode.EaseOut,
            };
            translate.BeginAnimation(TranslateTransform.YProperty, translateAnimation);

            DoubleAnimation opacityAnimation = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(duration), FillBehavior.Stop) ;
            opacityAnimation.Completed += delegate (object s, EventArgs e)
            {
                el.Opacity = Popup.IsOpen ? 1 : 0;
            };
            opacityAnimation.BeginTime = TimeSpan.FromMilliseconds(delay);
            translateAnimation.EasingFunction = new ExponentialEase()
            {
                EasingMode = EasingMode.EaseOut
            };
            el.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);

            return opacityAnimation;
        }

        private void OnClicked(object sender, RoutedEventArgs e)
        {
            // Clicks that arrive while the opening sequence runs are ignored, so the popup cannot
            // be toggled mid-animation.
            if (!closing)
                Popup.IsOpen = !Popup.IsOpen;
        }

        private void CloseButtonOnClicked(object sender, RoutedEventArgs e)
        {
            Popup.IsOpen = false;
        }

        private void OnPopupCloseClicked(object sender, RoutedEventArgs e)
        {
            Popup.IsOpen = false;
        }

        private void OnDropDownOpened(object sender, System.EventArgs e)
        {
            // This is set before any animation starts, and every path below that ends the sequence
            // resets it.
            closing = true;

            ChangeVisibilityButtonsAndText(0);
            Popup.Opacity = 1;

            // The starting pose has the grid shifted down by the border height minus 20 and
            // squeezed to half width around its centre. The two animations below bring these
            // values back to 0 and 1.
            var tMove = new TranslateTransform(0, RootBorder.ActualHeight - 20);

            TransformGroup transform = new TransformGroup();
            transform.Children.Add(tMove);
            ScaleTransform st = new ScaleTransform(0.5, 1) { CenterX = RootGrid.ActualWidth / 2 };
            transform.Children.Add(st);
            RootGrid.RenderTransform = transform;

            // No From value is given, so ScaleX runs from its current 0.5 to 1 over 50 ms.
            DoubleAnimation animation = new DoubleAnimation(1, TimeSpan.FromMilliseconds(50));
            animation.EasingFunction = new ExponentialEase()
            {
                EasingMode = EasingMode.EaseInOut,
            };

            animation.Completed += delegate (object s2, System.EventArgs e2)
            {
                // If the popup was closed during the first 50 ms, the chain stops here and the
                // flag is released.
                if (Popup.IsOpen)
                {
                    // The second stage slides the Y offset to 0 over 100 ms and only starts after
                    // the widening has finished.
                    DoubleAnimation animationMove = new DoubleAnimation(0, TimeSpan.FromMilliseconds(100));

                    animationMove.EasingFunction = new ExponentialEase()
                    {
                        EasingMode = EasingMode.EaseInOut,
                    };

                    animationMove.Completed += delegate (object s3, System.EventArgs e3)
                    {
                        if (!Popup.IsOpen)
                        {
                            closing = false;
                            return;
                        }

                        // These local functions are handed to AnimateOpacity and set the final
                        // opacity from the popup state at that moment.
                        void VisibilityAction()
                        {
                            CloseButton.Opacity = Popup.IsOpen ? 1 : 0;
                        }
                        void TextVisibilityAction()
                        {
                            CreateTextBlock.Opacity = Popup.IsOpen ? 1 : 0;
                        }

                        CloseButton.AnimateOpacity(1, 50, new ExponentialEase() { EasingMode = EasingMode.EaseOut }, FillBehavior.Stop, VisibilityAction, 0);
                        CreateTextBlock.AnimateOpacity(1, 50, new ExponentialEase() { EasingMode = EasingMode.EaseOut }, FillBehavior.Stop, TextVisibilityAction, 0);

                        // Button delays step by 50 ms, from 50 to 500, so with a 100 ms duration
                        // the whole cascade ends 600 ms after this point.
                        AnimateButton(AddButton1, 100, 50);
                        AnimateButton(AddButton2, 100, 100);
                        AnimateButton(AddButton3, 100, 150);
                        AnimateButton(AddButton4, 100, 200);
                        AnimateButton(AddButton5, 100, 250);

                        AnimateButton(AddButton6, 100, 300);
                        AnimateButton(AddButton7, 100, 350);
                        AnimateButton(AddButton8, 100, 400);
                        AnimateButton(AddButton9, 100, 450);
                        // AddButton10 starts last and has the same duration as the others, so its
                        // completion marks the end of the cascade.
                        var buttonsAnimation = AnimateButton(AddButton10, 100, 500);

                        buttonsAnimation.Completed += delegate (object s4, System.EventArgs e4)
                        {
                            closing = false;
                        };
                    };

                    tMove.BeginAnimation(TranslateTransform.YProperty, animationMove);
                }
                else
                    closing = false;
            };

            st.BeginAnimation(ScaleTransform.ScaleXProperty, animation);
        }
    }
}
