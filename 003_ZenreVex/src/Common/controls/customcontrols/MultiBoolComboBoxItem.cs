/*
 * Keeps a combo box item's IsSelected and its two-way bindable Property in step in both
 * directions: changes to Property push into IsSelected, and selection events write back into
 * Property, with a shared flag stopping the echo.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common.Controls.CustomControls
{
    public class MultiBoolComboBoxItem : ComboBoxItem
    {
        public static readonly DependencyProperty PropertyProperty =
            DependencyProperty.Register(nameof(Property),
                typeof(bool),
                typeof(MultiBoolComboBoxItem),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPropertyValueChanged));

        public bool Property
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (bool) GetValue(PropertyProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(PropertyProperty, value); }
        }

        /// <summary>
        /// Static, so every instance shares it; it is true only while the change callback is
        /// setting IsSelected.
        /// </summary>
        private static bool Updating;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnPropertyValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Updating = true;
            var sender = (MultiBoolComboBoxItem) d;
            // Before initialization the value is left for OnInitialized to copy; afterwards
            // IsSelected is set only when it differs.
            if (sender.IsInitialized && sender.IsSelected != (bool) sender.GetValue(PropertyProperty))
                sender.IsSelected = (bool) sender.GetValue(PropertyProperty);
            Updating = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Copying before the handlers are attached keeps this first sync from writing Property
            // back.
            IsSelected = Property;
            Selected += OnItemSelected;
            Unselected += OnItemUnselected;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnItemSelected(object sender, RoutedEventArgs e)
        {
            // Skipped while the callback drives IsSelected, so a Property change does not re-enter
            // the setter through its own selection event.
            if (!Updating)
                Property = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnItemUnselected(object sender, RoutedEventArgs e)
        {
            if (!Updating)
                Property = false;
        }
    }
}
