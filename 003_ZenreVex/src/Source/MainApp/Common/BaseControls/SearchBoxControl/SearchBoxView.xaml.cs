/*
 * A search box user control that exposes a watermark string and a switch that, once the control
 * has loaded, moves keyboard focus into its text box.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common.SearchDialog
{
    /// <summary>
    /// SearchBoxView.xaml logic
    /// </summary>
    public partial class SearchBoxView : UserControl
    {
        /// <summary>
        /// Registered as a dependency property so markup can bind or style it; the default applies
        /// until a value is set.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
        "Watermark", typeof(string), typeof(SearchBoxView), new PropertyMetadata("Search filters..."));

        public string Watermark
        {
            get { return GetValue(WatermarkProperty) as string; }
            set { SetValue(WatermarkProperty, value); }
        }

        public static readonly DependencyProperty FocusOnLoadProperty = 
            DependencyProperty.Register("FocusOnLoad", typeof(bool), typeof(SearchBoxView), new PropertyMetadata(false));

        public bool FocusOnLoad
        {
            get { return (bool)GetValue(FocusOnLoadProperty); }
            set { SetValue(FocusOnLoadProperty, value); }
        }

        /// <summary>
        /// Checks the flag only at load, so setting FocusOnLoad later does nothing until the
        /// control loads again.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (FocusOnLoad)
                TextBox.Focus();
        }
    }
}
