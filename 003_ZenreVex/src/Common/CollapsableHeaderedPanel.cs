/*
 * Shows a header and a content area that collapses sideways to the width of an arrow element, then
 * widens back, animating the panel width, the content opacity and the arrow's rotation.
 * OnApplyTemplate finds the template parts, and the Loaded handler then sets the arrow's rotation
 * and the starting width from IsCollapsed without any animation. After loading, each change of
 * IsCollapsed runs AnimateCollapsing. Only the LeftToRight and RightToLeft directions animate, and
 * MaxWidth serves as the expanded width.
 */
namespace ZenreVex.Common
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    using global::Common;

    public class CollapsableHeaderedPanel: HeaderedContentControl
    {
        #region Constants and Fields

        /// <summary>
        /// Template part names passed to GetTemplateChild; the fields below hold whatever the
        /// template supplies under these names.
        /// </summary>
        private const string PART_DownArrow = "PART_DownArrow";

        private const string PART_Content = "PART_Content";

        /// <summary>
        /// The part that fades out; its Width is pinned while collapsing and reset to auto after
        /// expanding.
        /// </summary>
        private FrameworkElement content;

        private FrameworkElement downArrow;

        /// <summary>
        /// Created in DownArrow_Loaded, so RotateTo relies on the panel having loaded first.
        /// </summary>
        private RotateTransform downArrowTransform;

        /// <summary>
        /// Defaults to expanded; changes after loading start the collapse or expand animation.
        /// </summary>
        public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register(
            "IsCollapsed",
            typeof(bool),
            typeof(CollapsableHeaderedPanel),
            new PropertyMetadata(false, OnIsCollapsedChanged));

        /// <summary>
        /// Picks the arrow angles in GetAngle; any other value makes AnimateCollapsing skip the
        /// width animation and makes GetAngle throw.
        /// </summary>
        public static readonly DependencyProperty CollapsingDirectionProperty =
            DependencyProperty.Register(
                "CollapsingDirection",
                typeof(CollapsingDirections),
                typeof(CollapsableHeaderedPanel),
                new PropertyMetadata(CollapsingDirections.RightToLeft));

        /// <summary>
        /// One duration in milliseconds, shared by the width, opacity and arrow rotation
        /// animations.
        /// </summary>
        public static readonly DependencyProperty AnimationDurationMsProperty = DependencyProperty.Register(
            "AnimationDurationMs",
            typeof(int),
            typeof(CollapsableHeaderedPanel),
            new PropertyMetadata(300));

        public static readonly DependencyProperty SwitchIsCollapsedCommandProperty =
            DependencyProperty.Register(
                "SwitchIsCollapsedCommand",
                typeof(ICommand),
                typeof(CollapsableHeaderedPanel),
                new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderBackgroundProperty = DependencyProperty.Register(
            "HeaderBackground",
            typeof(Brush),
            typeof(CollapsableHeaderedPanel),
            new PropertyMetadata(null));

        public static readonly DependencyProperty HeaderHeightProperty = DependencyProperty.Register(
            "HeaderHeight",
            typeof(double),
            typeof(CollapsableHeaderedPanel),
            new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty IsCollapseDialogVisibleProperty = DependencyProperty.Register(
            "IsCollapseDialogVisible",
            typeof(bool),
            typeof(CollapsableHeaderedPanel),
            new PropertyMetadata(true));

        #endregion

        #region Public Properties

        public bool IsCollapsed
        {
            get
            {
                return (bool)this.GetValue(IsCollapsedProperty);
            }

            set
            {
                this.SetValue(IsCollapsedProperty, value);
            }
        }

        public CollapsingDirections CollapsingDirection
        {
            get
            {
                return (CollapsingDirections)this.GetValue(CollapsingDirectionProperty);
            }

            set
            {
                this.SetValue(CollapsingDirectionProperty, value);
            }
        }

        public int AnimationDurationMs
        {
            get
            {
                return (int)this.GetValue(AnimationDurationMsProperty);
            }

            set
            {
                this.SetValue(AnimationDurationMsProperty, value);
            }
        }

        public ICommand SwitchIsCollapsedCommand
        {
            get
            {
                return (ICommand)this.GetValue(SwitchIsCollapsedCommandProperty);
            }

            set
            {
                this.SetValue(SwitchIsCollapsedCommandProperty, value);
            }
        }

        public Brush HeaderBackground
        {
            get
            {
                return (Brush)this.GetValue(HeaderBackgroundProperty);
            }

            set
            {
                this.SetValue(HeaderBackgroundProperty, value);
            }
        }

        public double HeaderHeight
        {
            get
            {
                return (double)this.GetValue(HeaderHeightProperty);
            }

            set
            {
                this.SetValue(HeaderHeightProperty, value);
            }
        }

        public bool IsCollapseDialogVisible
        {
            get
            {
                return (bool)this.GetValue(IsCollapseDialogVisibleProperty);
            }

            set
            {
                this.SetValue(IsCollapseDialogVisibleProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Before loading, nothing is animated; DownArrow_Loaded later applies the current state
        /// directly.
        /// </summary>
        private static void OnIsCollapsedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as CollapsableHeaderedPanel;
            if (panel.IsLoaded)
            {
                panel.AnimateCollapsing((bool)e.NewValue);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.content = this.GetTemplateChild(PART_Content) as FrameworkElement;
            this.downArrow = this.GetTemplateChild(PART_DownArrow) as FrameworkElement;
            // The arrow's size is only known after layout, so the rotation centre and starting
            // width are set in the Loaded handler.
            this.Loaded += this.DownArrow_Loaded;
        }

        /// <summary>
        /// Collapsing narrows the panel to the arrow width while fading the content out; expanding
        /// widens it to MaxWidth while fading the content in. Each path hands AnimateDouble an
        /// action that rotates the arrow and fixes the final widths as local values.
        /// </summary>
        public void AnimateCollapsing(bool shouldBecomeCollapsed)
        {
            if (shouldBecomeCollapsed)
            {
                if (this.CollapsingDirection != CollapsingDirections.LeftToRight
                    && this.CollapsingDirection != CollapsingDirections.RightToLeft)
                {
                    return;
                }

                // Fixing the content at its current width keeps it from reflowing as the panel
                // narrows around it.
                this.content.Width = this.content.ActualWidth;
                Action action2 = delegate
                    {
                        this.RotateTo(true);
                        // Stores the current actual width as the panel's local Width value.
                        this.Width = this.ActualWidth;
                        this.content.Visibility = Visibility.Collapsed;
                    };
                // The target is the arrow width plus 2; for example, a 16-wide arrow leaves an
                // 18-wide panel. HoldEnd keeps that width once the animation ends.
                this.AnimateDouble(
                    WidthProperty,
                    this.ActualWidth,
                    this.downArrow.ActualWidth + 2,
                    this.AnimationDurationMs,
                    action2,
                    new ExponentialEase { EasingMode = EasingMode.EaseInOut },
                    FillBehavior.HoldEnd,
                    0);
                this.content.AnimateOpacity(
                    0,
                    this.AnimationDurationMs,
                    new ExponentialEase { EasingMode = EasingMode.EaseIn },
                    FillBehavior.HoldEnd,
                    null,
                    0);
                return;
            }

            // The content is shown at full MaxWidth before the direction check, so even for an
            // unsupported direction it becomes visible again, though the panel width is not
            // animated.
            this.content.Visibility = Visibility.Visible;
            this.content.Width = this.MaxWidth;

            if (this.CollapsingDirection != CollapsingDirections.LeftToRight
                && this.CollapsingDirection != CollapsingDirections.RightToLeft)
            {
                return;
            }

            // MaxWidth is captured before animating. Because this width animation uses
            // FillBehavior.Stop, the action writes the final Width and MaxWidth as local values
            // and sets the content width back to NaN so it sizes with the panel again.
            double maxWidthBuf = this.MaxWidth;
            Action action = delegate
                {
                    this.RotateTo(false);
                    this.MaxWidth = maxWidthBuf;
                    this.Width = maxWidthBuf;
                    this.content.Width = double.NaN;
                };

            this.AnimateDouble(
                WidthProperty,
                this.ActualWidth,
                this.MaxWidth,
                this.AnimationDurationMs,
                action,
                new ExponentialEase { EasingMode = EasingMode.EaseInOut },
                FillBehavior.Stop,
                0);
            this.content.AnimateOpacity(
                1,
                this.AnimationDurationMs,
                new ExponentialEase { EasingMode = EasingMode.EaseOut },
                FillBehavior.HoldEnd,
                null,
                0);
        }

        /// <summary>
        /// RightToLeft uses 270 when collapsed and 90 when expanded, and LeftToRight uses the
        /// reverse. DownArrow_Loaded also calls this, so loading with any other direction throws
        /// NotSupportedException.
        /// </summary>
        private double GetAngle(bool shouldBecomeCollapsed)
        {
            if (this.CollapsingDirection == CollapsingDirections.RightToLeft)
            {
                return shouldBecomeCollapsed ? 270 : 90;
            }

            if (this.CollapsingDirection == CollapsingDirections.LeftToRight)
            {
                return shouldBecomeCollapsed ? 90 : 270;
            }

            throw new NotSupportedException();
        }

        private void RotateTo(bool shouldBecomeCollapsed)
        {
            // Only the target angle is given, so the rotation runs from the arrow's current angle.
            var da = new DoubleAnimation(
                this.GetAngle(shouldBecomeCollapsed),
                TimeSpan.FromMilliseconds(this.AnimationDurationMs))
                {
                    EasingFunction =
                        new ExponentialEase
                            {
                                EasingMode = EasingMode.EaseInOut
                            }
                };

            this.downArrowTransform.BeginAnimation(RotateTransform.AngleProperty, da);
        }

        private void DownArrow_Loaded(object sender, RoutedEventArgs e)
        {
            // Rotates about the arrow's centre; for example, a 16 by 20 arrow turns about (8, 10).
            this.downArrowTransform = new RotateTransform(
                this.GetAngle(this.IsCollapsed),
                this.downArrow.ActualWidth / 2,
                this.downArrow.ActualHeight / 2);
            this.downArrow.RenderTransform = this.downArrowTransform;
            // A panel that starts collapsed gets an invisible content area and exactly the arrow's
            // width, without the extra 2 that the collapse animation adds.
            if (this.IsCollapsed)
            {
                this.content.Opacity = 0;
                this.Width = this.downArrow.ActualWidth;
                return;
            }

            // A panel that starts expanded takes MaxWidth, the same width an expand animation ends
            // at.
            this.Width = this.MaxWidth;
        }

        #endregion
    }
}
