/*
 * Shows a centered text cell for a filter statistic in the popup HUD editor. When it initializes,
 * it copies its font options and horizontal and vertical alignment from the data context through
 * one-way bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ZenreVex.Common;
using ZenreVex.Model;
using Common;

namespace ZenreVex.PopupHudEditor
{
    public class FilterCellContentViewManual : TextBlock
    {
        /// <summary>
        /// Casts the DataContext lazily and caches it; a failed cast leaves the cache null, so the
        /// cast is tried again on every later access.
        /// </summary>
        private StatCellContentViewModel<Filter> ViewModel => _viewModelCache
            ?? (_viewModelCache = DataContext as StatCellContentViewModel<Filter>);

        private StatCellContentViewModel<Filter> _viewModelCache;
        private StatCellContentViewModel<Filter> viewModelCache;

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            this.AlignToCenter();

            Text = "99";

            // Source is set to the DataContext present at initialization, so these bindings keep
            // that object even if the DataContext changes later.
            this.SetBinding(FontOptions.ValueProperty, new Binding("FontOptions.Value") { Mode = BindingMode.OneWay, Source = DataContext });
            this.SetBinding(HorizontalAlignmentProperty, new Binding("HorizontalAlignment") { Mode = BindingMode.OneWay, Source = DataContext });
            this.SetBinding(VerticalAlignmentProperty, new Binding("VerticalAlignment") { Mode = BindingMode.OneWay, Source = DataContext });
        }
    }
}
