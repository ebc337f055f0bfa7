using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace ObteTia
{
    public class MaterialTabControl : TabControl, IMaterialItemsControl
    {
        public static readonly DependencyProperty SelectionSwitchAnimDurationMsProperty;
        public static readonly DependencyProperty SelectionMarkerBrushProperty;
        public static readonly DependencyProperty IsContentSwitchAnimatedProperty;
        public static readonly DependencyProperty HeaderBackgroundBrushProperty;
        public static readonly DependencyProperty ContentBackgroundBrushProperty;
        public static readonly DependencyProperty HeaderSeparatorBrushProperty;
        public static readonly DependencyProperty HeaderCornerRadiusProperty;
        public static readonly DependencyProperty SelectionMarkerSizeProperty;
        public static readonly DependencyProperty EnableTabCreationAnimationProperty;

        Rectangle selectionMarker;
        private const int DefaultTranslateDurationMs = 150;
        ContentPresenter SelectedContentHost => GetTemplateChild("PART_SelectedContentHost") as ContentPresenter;

        static MaterialTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MaterialTabControl), new FrameworkPropertyMetadata(typeof(MaterialTabControl)));
            SelectionSwitchAnimDurationMsProperty = DependencyProperty.Register(nameof(SelectionSwitchAnimDurationMs), typeof(int), typeof(MaterialTabControl), new PropertyMetadata(300));
            SelectionMarkerBrushProperty = DependencyProperty.Register(nameof(SelectionMarkerBrush), typeof(Brush), typeof(MaterialTabControl), new PropertyMetadata(Brushes.LightGray));
            IsContentSwitchAnimatedProperty = DependencyProperty.Register(nameof(IsContentSwitchAnimated), typeof(bool), typeof(MaterialTabControl), new PropertyMetadata(true));
            HeaderBackgroundBrushProperty = DependencyProperty.Register(nameof(HeaderBackgroundBrush), typeof(Brush), typeof(MaterialTabControl), new PropertyMetadata(null));
            ContentBackgroundBrushProperty = DependencyProperty.Register(nameof(ContentBackgroundBrush), typeof(Brush), typeof(MaterialTabControl), new PropertyMetadata(null));
            HeaderSeparatorBrushProperty = DependencyProperty.Register(nameof(HeaderSeparatorBrush), typeof(Brush), typeof(MaterialTabControl), new PropertyMetadata(null));
            HeaderCornerRadiusProperty = DependencyProperty.Register(nameof(HeaderCornerRadius), typeof(Thickness), typeof(MaterialTabControl), new PropertyMetadata(default(Thickness)));
            SelectionMarkerSizeProperty = DependencyProperty.Register(nameof(SelectionMarkerSize), typeof(double), typeof(MaterialTabControl), new PropertyMetadata(4d));
            EnableTabCreationAnimationProperty = DependencyProperty.Register(nameof(EnableTabCreationAnimation), typeof(bool), typeof(MaterialTabControl), new PropertyMetadata(true));
        }

        /// <summary>
        /// Whether or not to animate MaterialTabItems as they become enabled in the TabControl
        /// 
        /// Defaults to true
        /// </summary>
        public bool EnableTabCreationAnimation
        {
            get { return (bool)GetValue(EnableTabCreationAnimationProperty); }
            set { SetValue(EnableTabCreationAnimationProperty, value); }
        }

        /// <summary>
        /// The vertical thickness of the selection marker when
        /// <seealso cref="P:System.Windows.Controls.TabControl.TabStripPlacement" /> is set to
        /// <see cref="F:System.Windows.Controls.Dock.Top" /> or <see cref="F:System.Windows.Controls.Dock.Bottom" /><br />
        /// or<br />
        /// the horizontal thickness when <seealso cref="TabStripPlacement" /> is set to
        /// <see cref="System.Windows.Controls.Dock.Left" /> or <see cref="F:System.Windows.Controls.Dock.Right" />
        /// </summary>
        public double SelectionMarkerSize
        {
            get => (double)GetValue(SelectionMarkerSizeProperty);
            set => SetValue(SelectionMarkerSizeProperty, value);
        }

        /// <summary>
        /// Time (in milliseconds) taken while switching between tab items
        /// </summary>
        public int SelectionSwitchAnimDurationMs
        {
            get => (int)GetValue(SelectionSwitchAnimDurationMsProperty);
            set => SetValue(SelectionSwitchAnimDurationMsProperty, value);
        }

        /// <summary>
        /// Gets or sets the brush to use for the marker that indicates the currently
        /// selected tab item
        /// </summary>
        public Brush SelectionMarkerBrush
        {
            get => (Brush)GetValue(SelectionMarkerBrushProperty);
            set => SetValue(SelectionMarkerBrushProperty, value);
        }

        /// <summary>
        /// Gets or sets whether or not to animate the content of our <see cref="MaterialTabControl" /> when
        /// our selected item changes
        /// </summary>
        public bool IsContentSwitchAnimated
        {
            get => (bool)GetValue(IsContentSwitchAnimatedProperty);
            set => SetValue(IsContentSwitchAnimatedProperty, value);
        }

        /// <summary>
        /// <para>Gets or sets the brush to use for the tab strip</para><br />
        /// <para>
        /// Corresponds to the <see cref="MaterialTabControl" />'s..<br />
        /// </para>
        /// <para><see cref="P:System.Windows.Controls.TabControl.TabStripPlacement" /> = <b>Top</b>... Background color</para><br />
        /// <para><see cref="P:System.Windows.Controls.TabControl.TabStripPlacement" /> = <b>Right</b>... Right side color</para><br />
        /// <para><see cref="P:System.Windows.Controls.TabControl.TabStripPlacement" /> = <b>Left</b>... Left side color</para><br />
        /// <para><see cref="P:System.Windows.Controls.TabControl.TabStripPlacement" /> = <b>Bottom</b>... Bottom side color</para>
        /// </summary>
        public Brush HeaderBackgroundBrush
        {
            get => (Brush)GetValue(HeaderBackgroundBrushProperty);
            set => SetValue(HeaderBackgroundBrushProperty, value);
        }

        /// <summary>
        /// Gets or sets the brush to use for the tab strip's content
        /// </summary>
        public Brush ContentBackgroundBrush
        {
            get => (Brush)GetValue(ContentBackgroundBrushProperty);
            set => SetValue(ContentBackgroundBrushProperty, value);
        }

        /// <summary>
        /// <para>Gets or sets the brush to use for the thin line that separates the tab strip from its content.</para><br />
        /// <para>
        /// If <seealso cref="P:System.Windows.Controls.TabControl.TabStripPlacement" /> is set to <b>Top</b> or <b>Left</b>,
        /// this determines the color of the
        /// bottom edge of the tab header's.
        /// </para><br />
        /// <para>
        /// Conversely, if <see cref="P:System.Windows.Controls.TabControl.TabStripPlacement" /> is set to <b>Right</b> or
        /// <b>Bottom</b>,
        /// it will determine the color of its the top edge when placed on the left or top sides of the content.
        /// </para>
        /// </summary>
        public Brush HeaderSeparatorBrush
        {
            get => (Brush)GetValue(HeaderSeparatorBrushProperty);
            set => SetValue(HeaderSeparatorBrushProperty, value);
        }

        /// <summary>
        /// Gets or sets the corner radii to use when the tab strip is rendered on the
        /// top or left of the tab content
        /// </summary>
        public Thickness HeaderCornerRadius
        {
            get => (Thickness)GetValue(HeaderCornerRadiusProperty);
            set => SetValue(HeaderCornerRadiusProperty, value);
        }

        /// <inheritdoc />
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Loaded += OnLoaded;
        }

        private void OnLoaded(object _, RoutedEventArgs __)
        {
            SelectionChanged += OnSelectionChanged;
            ApplyMarkerPosition();
        }

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if ((selectionMarker = GetTemplateChild("PART_SelectionMarker") as Rectangle) != null)
            {
                if (TabStripPlacement is Dock.Top or Dock.Bottom)
                    selectionMarker.HorizontalAlignment = HorizontalAlignment.Left;
                if (TabStripPlacement == Dock.Left)
                    selectionMarker.VerticalAlignment = VerticalAlignment.Top;
            }
        }

        /// <inheritdoc />
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            if (object.Equals(item, SelectedItem)) 
                // Used to animate the selection marker if the first item is instantly selected
                GetSelectedTabItem().Loaded += OnSelectedTabItemFirstLoaded;
        }

        private void OnSelectedTabItemFirstLoaded(object sender, RoutedEventArgs e)
        {
            ApplyMarkerPosition();
            (sender as FrameworkElement).Loaded -= OnSelectedTabItemFirstLoaded;
        }

        private int currentTabIndex = 0;

        /// <inheritdoc />
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (IsLoaded && IsContentSwitchAnimated)
            {
                // Account for if the TabControl starts without anything selected at all
                if (currentTabIndex != -1)
                {
                    // Nothing selected any more
                    if (SelectedIndex == -1)
                    {
                        base.OnSelectionChanged(e);
                        currentTabIndex = SelectedIndex;
                        return;
                    }

                    int shiftX = currentTabIndex - SelectedIndex < 0 ? 50 : -50;

                    // Old Content Exit transition
                    SelectedContentHost.AnimateOpacity(75, 1, 0, new ExponentialEase { EasingMode = EasingMode.EaseIn }, FillBehavior.HoldEnd);
                    AnimateTranslateTransformX(SelectedContentHost, 0, -shiftX, () =>
                    {
                        // Don't invoke the default selection changed behaviour immediately
                        // because it is this behaviour that switches the visible content
                        //
                        // Once the content animation is done, bring in the new content
                        base.OnSelectionChanged(e);
                        AnimateTranslateTransformX(SelectedContentHost, 2 * shiftX, 0, null, 150, EasingMode.EaseOut);
                        SelectedContentHost.AnimateOpacity(150, 0, 1, new ExponentialEase { EasingMode = EasingMode.EaseOut }, FillBehavior.HoldEnd);
                    }, 75, EasingMode.EaseOut);

                    // Update the index for the next pass
                    currentTabIndex = SelectedIndex;

                    return;
                }
            }

            base.OnSelectionChanged(e);
            currentTabIndex = SelectedIndex;
        }

        /// <summary>
        /// Aligns the selection marker with the selected tab item
        /// </summary>
        private void ApplyMarkerPosition()
        {
            if (SelectedItem == null)
                return;

            var selectedTabItem = GetSelectedTabItem();

            if (selectedTabItem == null)
                return;

            var bounds = LayoutInformation.GetLayoutSlot(selectedTabItem);
            if (TabStripPlacement is Dock.Top or Dock.Bottom)
            {
                // Bring selection marker in line with selected tab item
                selectionMarker.Margin =
                new Thickness(bounds.Left, 0, 0, 0);
                selectionMarker.Width = bounds.Width;
            }
            else if (TabStripPlacement == Dock.Left)
            {
                selectionMarker.Margin =
                new Thickness(0, bounds.Top, 0, 0);

                selectionMarker.Height = bounds.Height;
            }
        }

        private void OnSelectionChanged(object _, SelectionChangedEventArgs __)
        {
            if ((selectionMarker != null) && (SelectedItem != null))
            {
                var selectedTabItem = GetSelectedTabItem();

                if (selectedTabItem == null)
                    return;

                if (selectedTabItem.IsLoaded)
                {
                    AnimateSelectionMarker(default);
                }
                else
                {
                    selectedTabItem.LayoutTransform = new TranslateTransform(-150, 0);

                    if (!this.GetIsMovingItem())
                    {
                        selectedTabItem.Loaded += (s, e1) =>
                        {
                            AnimateTabItemSize(selectedTabItem, () => AnimateSelectionMarker(default));
                        };
                    }
                    else
                    {
                        // Still move the cursor onwards, but
                        // just don't animate expanding its width
                        selectedTabItem.Loaded += OnSelectionMarkerLoadedIfMoving;
                    }
                }

                return;
            }
        }

        private void OnSelectionMarkerLoadedIfMoving(object _, RoutedEventArgs __)
        {
            AnimateSelectionMarker(default);
        }

        /// <summary>
        /// Causes the selection marker to animate to the location of the currently selected <see cref="TabItem" />
        /// </summary>
        /// <param name="bounds">
        /// The bounds of the tab item to animate the <see cref="SelectionMarkerBrush" /> towards.
        /// 
        /// By default, this method expects <see cref="MaterialTabControl.SelectedItem" /> to be a <see cref="TabItem" />,
        /// but if that isn't the case, you can use this parameter to specify the bounds yourself.
        /// </param>
        public void AnimateSelectionMarker(Rect bounds = default)
        {
            try
            {
                Rect curBounds = bounds == default(Rect) ?
                                 LayoutInformation.GetLayoutSlot(GetSelectedTabItem()) :
                                 bounds;

                void setDefaultMargin(object s, EventArgs e)
                {
                    selectionMarker.Margin = new Thickness(curBounds.Left, 0, 0, 0);
                }

                void setDefaultMargin2(object s, EventArgs e)
                {
                    selectionMarker.Margin = new Thickness(0, curBounds.Top, 0, 0);
                }

                if (TabStripPlacement is Dock.Top or Dock.Bottom)
                {
                    var marginAnimation = new ThicknessAnimation
                    {
                        To = new Thickness(curBounds.Left, 0, 0, 0),
                        Duration = TimeSpan.FromMilliseconds(SelectionSwitchAnimDurationMs),
                        EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseInOut },
                        FillBehavior = FillBehavior.Stop
                    };
                    marginAnimation.Completed += setDefaultMargin;

                    var animation = new DoubleAnimation
                    {
                        To = curBounds.Width,
                        Duration = TimeSpan.FromMilliseconds(SelectionSwitchAnimDurationMs),
                        EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseInOut }
                    };

                    if (double.IsNaN(selectionMarker.Width))
                    {
                        // Start our animation from the left
                        animation.From = 0;
                    }

                    selectionMarker.BeginAnimation(Rectangle.MarginProperty, marginAnimation);

                    if (!double.IsNaN(curBounds.Width))
                        selectionMarker.BeginAnimation(Rectangle.WidthProperty, animation);
                }
                else
                {
                    var animation = new DoubleAnimation
                    {
                        To = curBounds.Height,
                        Duration = TimeSpan.FromMilliseconds(SelectionSwitchAnimDurationMs),
                        EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseInOut }
                    };

                    if (double.IsNaN(selectionMarker.Height))
                    {
                        animation.From = 0;
                    }

                    var marginAnimation = new ThicknessAnimation
                    {
                        To = new Thickness(0, curBounds.Top, 0, 0),
                        Duration = TimeSpan.FromMilliseconds(SelectionSwitchAnimDurationMs),
                        EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseInOut },
                        FillBehavior = FillBehavior.Stop
                    };

                    marginAnimation.Completed += setDefaultMargin2;

                    selectionMarker.BeginAnimation(Rectangle.MarginProperty, marginAnimation);

                    if (!double.IsNaN(curBounds.Height))
                        selectionMarker.BeginAnimation(Rectangle.HeightProperty, animation);
                }
            }
            catch (Exception) { } // Prevent crash   
        }

        /// <summary>
        /// Animates a single <see cref="TabItem" />'s size to and from their original values
        /// </summary>
        /// <param name="item">Tab item to animate</param>
        /// <param name="onCompletedAction">Function to invoke once the animation is complete</param>
        private AnimationTimeline AnimateTabItemSize(TabItem item, Action onCompletedAction = null)
        {
            if (EnableTabCreationAnimation)
            {
                var translate = new TranslateTransform();
                item.RenderTransform = translate;

                void setDefaultSize(object s, EventArgs e)
                {
                    // Free the width to allow for resizing
                    item.MaxWidth = double.PositiveInfinity;

                    if (onCompletedAction != null)
                        onCompletedAction.Invoke();
                }

                void setDefaultSize2(object s, EventArgs e)
                {
                    // Free the height to allow for resizing
                    item.MaxHeight = double.PositiveInfinity;

                    if (onCompletedAction != null)
                        onCompletedAction.Invoke();
                }

                AnimationTimeline animation = null;
                if (TabStripPlacement is Dock.Top or Dock.Bottom)
                {
                    animation = new DoubleAnimation
                    {
                        From = 0,
                        To = item.ActualWidth,
                        Duration = TimeSpan.FromMilliseconds(300),
                        EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseOut },
                        FillBehavior = FillBehavior.Stop
                    };
                    (animation as DoubleAnimation).Completed += setDefaultSize;

                    item.BeginAnimation(TabItem.MaxWidthProperty, animation);
                }
                else if (TabStripPlacement == Dock.Left)
                {
                    animation = new DoubleAnimation
                    {
                        From = 0,
                        To = item.ActualHeight,
                        Duration = TimeSpan.FromMilliseconds(300),
                        EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseOut },
                        FillBehavior = FillBehavior.Stop
                    };
                    (animation as DoubleAnimation).Completed += setDefaultSize2;

                    item.BeginAnimation(TabItem.MaxHeightProperty, animation);
                }

                return animation;
            }

            onCompletedAction?.Invoke();
            return null;
        }

        /// <summary>
        /// Gets the <see cref="TabItem" /> that corresponds to the <see cref="MaterialTabControl.SelectedItem" />.
        /// This is also the value of the ContainerFromItem(SelectedItems) property
        /// </summary>
        /// <returns><seealso cref="MaterialTabControl.SelectedItem" /> as a <see cref="TabItem" /></returns>
        public TabItem GetSelectedTabItem() => ItemContainerGenerator.ContainerFromItem(SelectedItem) as TabItem;

        bool isMovingItem = false;

        /// <summary>
        /// Moves an item from one index to another within the tab control
        /// </summary>
        /// <param name="fromIndex"></param>
        /// <param name="toIndex"></param>
        /// <param name="finalSlotBounds"></param>
        public void MoveItem(int fromIndex, int toIndex, Rect finalSlotBounds)
        {
            isMovingItem = true;

            UIElementExtensions.MoveItem(this, fromIndex, toIndex, finalSlotBounds);

            isMovingItem = false;
        }

        /// <summary>
        /// Transforms the selection marker's position to accomodate when the <see cref="TabItem" />s are
        /// being re-ordered
        /// </summary>
        /// <param name="dx">Amount in <b>pixels</b> to transform the X-axis</param>
        /// <param name="dy">Amount in <b>pixels</b> to transform the Y-axis</param>
        public void ShiftSelectionMarker(double dx, double dy)
        {
            selectionMarker.Margin = new Thickness(selectionMarker.Margin.Left + dx, selectionMarker.Margin.Top + dy, 0, 0);
        }

        public void SetSelectionMarkerMargin(double left, double top)
        {
            selectionMarker.Margin = new Thickness(left, top, 0, 0);
        }

        /// <summary>
        /// Slides an element horizontally from one offset to another
        /// </summary>
        private void AnimateTranslateTransformX(UIElement element, double from, double to, Action onCompleted = null, int durationMs = 0, EasingMode easingMode = EasingMode.EaseInOut)
        {
            var translate = new TranslateTransform(from, 0);
            element.RenderTransform = translate;

            var animation = new DoubleAnimation(to, TimeSpan.FromMilliseconds(durationMs != 0 ? durationMs : DefaultTranslateDurationMs))
            {
                EasingFunction = new ExponentialEase { EasingMode = easingMode }
            };

            if (onCompleted != null)
                animation.Completed += (s, e) => onCompleted.Invoke();

            translate.BeginAnimation(TranslateTransform.XProperty, animation);
        }
    }
}
