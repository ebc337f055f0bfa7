/*
 * Adds slide-and-fade animations to a WPF Expander and Popup. MaterialExpander finds its content,
 * header and clipping border in OnApplyTemplate and gives the header a rotation once the header
 * has loaded. On each Expanded or Collapsed event it slides the content vertically, fades it,
 * animates the clipping border's height and turns the header, but only after the control itself
 * has loaded. MaterialPopup slides its child down when it opens. When IsOpen turns false it slides
 * the child back up and fades it, then removes the transform.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ObteTia
{
    /// <summary>
    /// Expander with mode animation
    /// </summary>
    public class MaterialExpander : Expander
    {
        /// <summary>
        /// Property <see cref="ExpanderArrowBrush"/> indicates <see cref="Brush"/> for arrow 
        /// </summary>
        public static readonly DependencyProperty ExpanderArrowBrushProperty =
            DependencyProperty.Register("ExpanderArrowBrush", typeof(Brush), typeof(MaterialExpander),
                new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// Property <see cref="ClippingBorderPadding"/> indicates <see cref="Thickness"/> for Clipping  Border sides
        /// </summary>
        public static readonly DependencyProperty ClippingBorderPaddingProperty =
            DependencyProperty.Register("ClippingBorderPadding", typeof(Thickness), typeof(MaterialExpander),
                new PropertyMetadata(new Thickness()));

        /// <summary>
        /// Property <see cref="ArrowDock"/> indicates <see cref="Dock"/> for arrow 
        /// </summary>
        public static readonly DependencyProperty ArrowDockProperty =
           DependencyProperty.Register("ArrowDock", typeof(Dock), typeof(MaterialExpander),
               new PropertyMetadata(Dock.Right));
       /// <summary>
       /// The property <see cref="ExpanderArrowBrush"/> indicates <see cref="Brush"/> for  expander arrow
       /// </summary>
        public Brush ExpanderArrowBrush
        {
            get => (Brush)GetValue(ExpanderArrowBrushProperty);
            set => SetValue(ExpanderArrowBrushProperty, value);
        }
        /// <summary>
        /// The property <see cref="ClippingBorderPadding"/> indicates <see cref="Thickness"/> for  Clipping Border 
        /// </summary>
        public Thickness ClippingBorderPadding
        {
            get => (Thickness)GetValue(ClippingBorderPaddingProperty);
            set => SetValue(ClippingBorderPaddingProperty, value);
        }
        /// <summary>
        /// The property <see cref="ArrowDock"/> indicates <see cref="Dock"/> for  expander arrow
        /// </summary>
        public Dock ArrowDock
        {
            get => (Dock)GetValue(ArrowDockProperty);
            set => SetValue(ArrowDockProperty, value);
        }

       
        /// <summary>
        /// Template part names looked up in OnApplyTemplate.
        /// </summary>
        string ContentElementName = "PART_Content";
        string HeaderElementName = "PART_Header";
        string ExpanderArrowName = "ArrowPath";
        string ClippingBorderName = "ClippingBorder";



        /// <summary>
        /// host, Header and ClippingBorder are set in OnApplyTemplate and are null when the
        /// template has no part of that name and type; billboard is set only once the header has
        /// loaded.
        /// </summary>
        FrameworkElement host;
        FrameworkElement Header;
        RotateTransform billboard;
        RowDefinition rowDefinition;
        Border ClippingBorder;
        /// <summary>
        /// Shared length of the slide, fade, height and rotation animations of the expander.
        /// </summary>
        int EasingDurationMs = 250;

        static MaterialExpander()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MaterialExpander), new FrameworkPropertyMetadata(typeof(MaterialExpander)));
        }

        public MaterialExpander()
        {
            Expanded += MaterialExpander_Expanded;
            Collapsed += MaterialExpander_Collapsed;
            Loaded += MaterialExpander_Loaded;
        }

        private void MaterialExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            // A toggle before the control has loaded, such as IsExpanded set in markup, skips
            // animating; Loaded then sets the border's visibility directly.
            if (!IsLoaded) return;
            // A fresh transform at 0 replaces the one left by an earlier toggle, so the slide
            // always starts from the resting position.
            var transform = new TranslateTransform(0, 0);
            host.RenderTransform = transform;
            // Only a target is given, so it animates from the current Y of 0; content 120 px tall
            // ends at -120 and moves up behind the shrinking border.
            var slideAnimation = new DoubleAnimation(-host.ActualHeight, TimeSpan.FromMilliseconds(EasingDurationMs))
            {
                EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseIn }
            };
            transform.BeginAnimation(TranslateTransform.YProperty, slideAnimation);
            UIElementExtensions.AnimateOpacity(host, EasingDurationMs, 1, 0,
                new ExponentialEase() { EasingMode = EasingMode.EaseIn }, FillBehavior.HoldEnd);

            // The default HoldEnd keeps Height pinned at 0 after the run, and the completion
            // handler then collapses the border.
            var heightAnimation = new DoubleAnimation(ClippingBorder.ActualHeight, 0, TimeSpan.FromMilliseconds(EasingDurationMs))
            {
                EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseIn }
            };
            // Subscribed before BeginAnimation so the handler is attached when the clock starts.
            heightAnimation.Completed += CollapseAnimation_Completed;
            ClippingBorder.BeginAnimation(FrameworkElement.HeightProperty, heightAnimation);

            // Turns the header back from -180 to its resting angle of 0.
            var rotateAnimation = new DoubleAnimation(0, TimeSpan.FromMilliseconds(EasingDurationMs))
            {
                EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseInOut }
            };
            billboard.BeginAnimation(RotateTransform.AngleProperty, rotateAnimation);
            // Marking the routed event handled stops it from bubbling further.
            e.Handled = true;
        }

        private void MaterialExpander_Expanded(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded) return;
            // Undoes the collapse set by the last collapse completion or by Loaded.
            ClippingBorder.Visibility = Visibility.Visible;
            // Measuring with unlimited space yields the content's natural height in DesiredSize,
            // even while the border's Height is still held at 0 by the last collapse.
            host.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            var transform = new TranslateTransform();
            host.RenderTransform = transform;
            // With a desired height of 120, the content slides from -120 to 0 while it fades in.
            var slideAnimation = new DoubleAnimation(-host.DesiredSize.Height, 0, TimeSpan.FromMilliseconds(EasingDurationMs))
            {
                EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseOut }
            };
            transform.BeginAnimation(TranslateTransform.YProperty, slideAnimation);
            UIElementExtensions.AnimateOpacity(host, EasingDurationMs, 0, 1,
                new ExponentialEase() { EasingMode = EasingMode.EaseOut }, FillBehavior.HoldEnd);

            // FillBehavior.Stop drops the animated value when the run ends. The completion handler
            // then sets Height to NaN so the border sizes to its content instead of keeping a
            // fixed height.
            var heightAnimation = new DoubleAnimation(0, host.DesiredSize.Height, TimeSpan.FromMilliseconds(EasingDurationMs))
            {
                FillBehavior = FillBehavior.Stop
            };
            heightAnimation.Completed += ExpandAnimation_Completed;
            ClippingBorder.BeginAnimation(FrameworkElement.HeightProperty, heightAnimation);

            // Turns the header a half turn, the angle Header_Loaded also uses for an already
            // expanded control.
            var rotateAnimation = new DoubleAnimation(-180, TimeSpan.FromMilliseconds(EasingDurationMs))
            {
                EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseInOut }
            };
            billboard.BeginAnimation(RotateTransform.AngleProperty, rotateAnimation);
            e.Handled = true;
        }

        /// <summary>
        /// The part lookups run each time a template is applied, so the fields follow the current
        /// template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The as casts give null for a part of the wrong type, as well as for a missing part.
            host = GetTemplateChild(ContentElementName) as FrameworkElement;
            Header = GetTemplateChild(HeaderElementName) as FrameworkElement;
            ClippingBorder = GetTemplateChild(ClippingBorderName) as Border;
            if (Header != null)
            {
                // The header's size is known only after it loads, so the rotation centre is worked
                // out then.
                Header.Loaded += Header_Loaded;
            }
        }
        /// <summary>
        /// Left empty without calling the base implementation.
        /// </summary>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void Header_Loaded(object sender, RoutedEventArgs e)
        {
            // Rotation about the header's centre: a 200 by 40 header turns about (100, 20). It
            // starts at -180 when already expanded, matching the angle the expand animation ends
            // on.
            billboard = new RotateTransform(IsExpanded == true ? -180 : 0, Header.ActualWidth / 2, Header.ActualHeight / 2);
            Header.RenderTransform = billboard;
        }


        /// <summary>
        /// Left empty without calling the base implementation, like the bubbling override above.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void MaterialExpander_Loaded(object sender, RoutedEventArgs e)
        {
            // Without a ClippingBorder part there is nothing to show or hide.
            if (ClippingBorder == null) return;
            if (IsExpanded)
                ClippingBorder.Visibility = Visibility.Visible;
            else
                ClippingBorder.Visibility = Visibility.Collapsed;
        }

        private void CollapseAnimation_Completed(object sender, EventArgs e)
        {
            // Hides the border only after the height reaches 0, so the shrink stays visible while
            // it runs.
            ClippingBorder.Visibility = Visibility.Collapsed;
        }

        private void ExpandAnimation_Completed(object sender, EventArgs e)
        {
            // NaN is WPF's automatic size, so the border follows later changes in content height.
            ClippingBorder.Height = double.NaN;
        }
    }
    /// <summary>
    /// Popup With Animation
    /// </summary>
    public class MaterialPopup : Popup
    {
        /// <summary>
        /// Replaced by a new instance in startAnimation on every opening; startCloseAnimation
        /// animates whichever instance is current then.
        /// </summary>
        TranslateTransform TransformHost;
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Child.RenderTransform = TransformHost;
            // Each Opened event starts the slide-in.
            Opened += Risen_Completed;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == IsOpenProperty)
            {
                // Only a change to false starts the close animation, because opening is handled
                // through the Opened event.
                var fromOpen = (bool)e.NewValue;
                if (!fromOpen)
                    startCloseAnimation();
            }
            // The base call runs after the close animation has been started.
            base.OnPropertyChanged(e);
        }
        void startAnimation()
        {
            // Clicks are blocked while the child is moving and restored in the completion handler.
            Child.IsHitTestVisible = false;
            TransformHost = new TranslateTransform();
            Child.RenderTransform = TransformHost;

            // A 300 px child starts at -300 and reaches 0 in 100 ms. FillBehavior.Stop then drops
            // Y back to the transform's own value of 0, so the child does not jump.
            var da = new DoubleAnimation()
            {
                From = -(Child as FrameworkElement).ActualHeight,
                To = 0,
                EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseOut },
                Duration = new Duration(TimeSpan.FromMilliseconds(100)),
                FillBehavior = FillBehavior.Stop

            };
            da.Completed += (ssa, sse) => Child.IsHitTestVisible = true;
            TransformHost.BeginAnimation(TranslateTransform.YProperty, da);
        }


        void startCloseAnimation()
        {
            DoubleAnimation da = new DoubleAnimation()
            {
                From = (0),
                To = -(Child as FrameworkElement).ActualHeight,
                EasingFunction = new ExponentialEase() { EasingMode = EasingMode.EaseIn },
                Duration = new Duration(TimeSpan.FromMilliseconds(100))
            };
            // Clears the child's transform once the slide-up ends.
            da.Completed += style_da_completed;
            TransformHost.BeginAnimation(TranslateTransform.YProperty, da);
            // The fade lasts 150 ms, longer than the 100 ms slide.
            UIElementExtensions.AnimateOpacity(Child, 150, 1, 0,
                new ExponentialEase() { EasingMode = EasingMode.EaseIn }, FillBehavior.Stop);
        }

        private void Risen_Completed(object sender, EventArgs e)
        {
            startAnimation();
        }
        private void style_da_completed(object sender, EventArgs e)
        {
            // The child may have been removed by the time the animation ends.
            if(Child != null)
                Child.RenderTransform = null;
        }
    }
}
