/*
 * Draws a growing, fading ink circle over an area when the left mouse button is pressed and fades
 * it out when the button is released. OnInitialized builds the visuals once: a transparent,
 * clipping Border holding an invisible Ellipse whose scale and translate transforms are animated
 * later. It then attaches the press and release handlers to one of three sources: a named element,
 * the templated parent, or the control itself. On a press, the pointer position and the control's
 * actual size give the circle's starting size, and the circle scales up while its opacity drops.
 * On a release, the opacity animation is replaced by a fade to zero.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace ObteTia
{
    public class InkEffectControl : Decorator
    {
        /// <summary>
        /// Created in OnInitialized, so the handlers need initialization to have run before any
        /// mouse event arrives.
        /// </summary>
        Ellipse InkEllipse;
        TranslateTransform InkTransform;
        ScaleTransform ScaleTransform;
        /// <summary>
        /// Sits between the decorator and the ellipse and clips it, so an enlarged circle never
        /// paints outside the control's bounds.
        /// </summary>
        Border DecoratedChild = new Border();

        public static readonly DependencyProperty EnableInkEffectProperty = DependencyProperty.Register(
            "EnableInkEffect", typeof (bool), typeof (InkEffectControl), new PropertyMetadata(true));
        public bool EnableInkEffect
        {
            get { return (bool) GetValue(EnableInkEffectProperty); }
            set { SetValue(EnableInkEffectProperty, value); }
        }

        public static readonly DependencyProperty MouseEventsProviderNameProperty = DependencyProperty.Register(
            "MouseEventsProviderName", typeof (string), typeof (InkEffectControl), new PropertyMetadata(null));
        public string MouseEventsProviderName
        {
            get { return (string) GetValue(MouseEventsProviderNameProperty); }
            set { SetValue(MouseEventsProviderNameProperty, value); }
        }

        /// <summary>
        /// This is inherited down the tree, so setting it false on an ancestor turns the effect off
        /// for every InkEffectControl below it. It is read only once, during initialization.
        /// </summary>
        public static readonly DependencyProperty AllowInkEffectProperty = DependencyProperty.RegisterAttached(
            "AllowInkEffect", typeof (bool), typeof (InkEffectControl), new FrameworkPropertyMetadata(true){Inherits = true});
        public static bool GetAllowInkEffect(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowInkEffectProperty);
        }
        public static void SetAllowInkEffect(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowInkEffectProperty, value);
        }

        public static readonly DependencyProperty InkBrushProperty = DependencyProperty.Register(
            "InkBrush", typeof (Brush), typeof (InkEffectControl), new PropertyMetadata(Brushes.Black));
        public Brush InkBrush
        {
            get { return (Brush) GetValue(InkBrushProperty); }
            set { SetValue(InkBrushProperty, value); }
        }

        public static readonly DependencyProperty InitialInkSizeProperty = DependencyProperty.Register(
            "InitialInkSize", typeof (double), typeof (InkEffectControl), new PropertyMetadata(0.0));
        public double InitialInkSize
        {
            get { return (double) GetValue(InitialInkSizeProperty); }
            set { SetValue(InitialInkSizeProperty, value); }
        }

        public static readonly DependencyProperty AnimationScaleProperty = DependencyProperty.Register(
            "AnimationScale", typeof (double), typeof (InkEffectControl), new PropertyMetadata(20.0));
        public double AnimationScale
        {
            get { return (double) GetValue(AnimationScaleProperty); }
            set { SetValue(AnimationScaleProperty, value); }
        }

        public static readonly DependencyProperty AnimationDurationMsProperty = DependencyProperty.Register(
            "AnimationDurationMs", typeof (int), typeof (InkEffectControl), new PropertyMetadata(100));
        public int AnimationDurationMs
        {
            get { return (int) GetValue(AnimationDurationMsProperty); }
            set { SetValue(AnimationDurationMsProperty, value); }
        }

        /// <summary>
        /// Only used when InitialInkSize is effectively zero and IsShownOnWholeControl is false.
        /// </summary>
        public static readonly DependencyProperty MaxInkSpaceRatioProperty = DependencyProperty.Register(
            "MaxInkSpaceRatio", typeof (double), typeof (InkEffectControl), new PropertyMetadata(0.9));
        public double MaxInkSpaceRatio
        {
            get { return (double) GetValue(MaxInkSpaceRatioProperty); }
            set { SetValue(MaxInkSpaceRatioProperty, value); }
        }

        public static readonly DependencyProperty IsShownOnWholeControlProperty = DependencyProperty.Register(
            "IsShownOnWholeControl", typeof (bool), typeof (InkEffectControl), new PropertyMetadata(false));
        public bool IsShownOnWholeControl
        {
            get { return (bool) GetValue(IsShownOnWholeControlProperty); }
            set { SetValue(IsShownOnWholeControlProperty, value); }
        }
        
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // The overlay lets clicks pass to the content beneath it. Only the last branch below,
            // where the control listens to its own events, turns hit testing back on.
            IsHitTestVisible = false;
            InkEllipse = new Ellipse
            {
                Opacity = 0,
                Fill = InkBrush,
            };
            
            InkEllipse.HorizontalAlignment = HorizontalAlignment.Left;
            InkEllipse.VerticalAlignment = VerticalAlignment.Top;
            
            ScaleTransform = new ScaleTransform();
            InkTransform = new TranslateTransform();
            var transformGroup = new TransformGroup();
            transformGroup.Children.Add(ScaleTransform);
            transformGroup.Children.Add(InkTransform);
            
            InkEllipse.RenderTransform = transformGroup;
            // With the origin at the centre, scaling grows the ellipse around its own middle. The
            // translate, which is applied after the scale, then moves the ellipse by the pointer
            // offset from the top-left corner.
            InkEllipse.RenderTransformOrigin = new Point(0.5, 0.5);
            
            DecoratedChild.Background = Brushes.Transparent;
            DecoratedChild.ClipToBounds = true;
            Child = DecoratedChild;
            DecoratedChild.Child = InkEllipse;

            // When disallowed, the visuals still exist but no handler is attached, so the ellipse
            // stays at opacity 0.
            if (!GetAllowInkEffect(this))
            {
                return;
            }

            if (MouseEventsProviderName != null)
            {
                // FindName searches this element's name scope. If the name is set but nothing
                // matches, initialization fails with an ArgumentException.
                var targetElement = this.FindName(MouseEventsProviderName) as UIElement;
                if (targetElement == null)
                {
                    throw new ArgumentException($"Can't find element with name \"{MouseEventsProviderName}\"");
                }
                
                targetElement.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDownHandler;
                targetElement.PreviewMouseLeftButtonUp += PreviewMouseLeftButtonUpHandler;
            }
            else if (TemplatedParent != null)
            {
                // TemplatedParent is only a DependencyObject. The handlers are attached only when
                // it is also a UIElement; otherwise no handler is attached at all.
                if (TemplatedParent is UIElement)
                {
                    (TemplatedParent as UIElement).PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDownHandler;
                    (TemplatedParent as UIElement).PreviewMouseLeftButtonUp += PreviewMouseLeftButtonUpHandler;
                }
            }
            else
            {
                IsHitTestVisible = true;
                PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDownHandler;
                PreviewMouseLeftButtonUp += PreviewMouseLeftButtonUpHandler;
            }
        }
        

        void PreviewMouseLeftButtonDownHandler(object sender, RoutedEventArgs e)
        {
            if (!EnableInkEffect)
            {
                return;
            }

            var originalSource = e.OriginalSource as UIElement;
            if (originalSource == null)
            {
                return;
            }
            
            // Presses are ignored when either helper returns true for the sender with a Popup stop
            // condition.
            if (originalSource.ContainsLogicalParentUntil(sender as UIElement, x => x is Popup) ||
                originalSource.ContainsParentUntil(sender as UIElement, x => x is Popup))
            {
                return;
            }

            // The position is relative to this control, so it can be used directly as the
            // translate offset.
            var absolutePosition = Mouse.GetPosition(this);
            InkTransform.X = absolutePosition.X;
            InkTransform.Y = absolutePosition.Y;

            double maxSizeToSet = InitialInkSize;
            // An InitialInkSize below 0.01, which includes the default of 0, means the size is
            // computed from the control's actual dimensions.
            if (maxSizeToSet < 0.01)
            {
                if (IsShownOnWholeControl)
                {
                    // Example for a 200×100 control, a click at (150,50) and AnimationScale 20:
                    // half of the larger side is 100; the pointer's distance from the centre is 0
                    // vertically and 50 horizontally, so the larger is 50; 10% of 200 is 20. The
                    // radius is 170 and the size is 340/20 = 17, so after scaling the diameter
                    // reaches 340.
                    var radius = Math.Max(ActualHeight, ActualWidth) / 2
                        + Math.Max(Math.Abs(ActualHeight / 2 - absolutePosition.Y), Math.Abs(ActualWidth / 2 - absolutePosition.X))
                        + Math.Max(ActualHeight, ActualWidth) * 0.1;
                    maxSizeToSet = radius * 2 / AnimationScale;
                }
                else
                {
                    // For the same 200×100 control with the default ratio of 0.9 and scale of 20:
                    // 200 × 0.9 / 20 = 9, so the circle ends 180 wide.
                    maxSizeToSet = Math.Round(Math.Max(ActualHeight, ActualWidth) * MaxInkSpaceRatio / AnimationScale);
                }
            }

            // The starting size is capped by the actual width and height, so on a thin control the
            // ellipse can start out oval.
            InkEllipse.Width = Math.Min(ActualWidth, maxSizeToSet);
            InkEllipse.Height = Math.Min(ActualHeight, maxSizeToSet);
            // One animation instance drives both axes, so the ellipse grows uniformly from its
            // starting size to AnimationScale times that size.
            var scaleAnimation = new DoubleAnimation(1.0, AnimationScale, TimeSpan.FromMilliseconds(AnimationDurationMs));
            ScaleTransform.BeginAnimation(ScaleTransform.ScaleXProperty, scaleAnimation);
            ScaleTransform.BeginAnimation(ScaleTransform.ScaleYProperty, scaleAnimation);
            // By default the animation holds its end value, so the ink stays half visible until
            // the release handler replaces this animation.
            var opacityAnimation = new DoubleAnimation(1.0, 0.5, TimeSpan.FromMilliseconds(AnimationDurationMs));
            InkEllipse.BeginAnimation(OpacityProperty, opacityAnimation);
        }

        void PreviewMouseLeftButtonUpHandler(object sender, RoutedEventArgs e)
        {
            // Without a From value, the fade starts from whatever opacity is current at release.
            // It lasts 1.5 times the press duration, for example 150 ms for the default 100. The
            // scale keeps its held final value.
            var opacityAnimation = new DoubleAnimation
            {
                To = 0.0,
                Duration = TimeSpan.FromMilliseconds(AnimationDurationMs * 1.5)
            };
            
            InkEllipse.BeginAnimation(OpacityProperty, opacityAnimation);
        }
    }
}
