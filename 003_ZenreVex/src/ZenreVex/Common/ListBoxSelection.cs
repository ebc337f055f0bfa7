using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
    /// <summary>
    /// Set on a list box that shows a ListViewModel's items: the items selected in the list box are the list view
    /// model's SelectedItems, those its RemoveSelectionCommand removes.
    /// </summary>
    public static class ListBoxSelection
    {
        public static readonly DependencyProperty ListViewModelProperty = DependencyProperty.RegisterAttached(
            "ListViewModel", typeof(object), typeof(ListBoxSelection), new PropertyMetadata(null, OnListViewModelChanged));

        public static object GetListViewModel(DependencyObject element) => element.GetValue(ListViewModelProperty);

        public static void SetListViewModel(DependencyObject element, object value) => element.SetValue(ListViewModelProperty, value);

        private static void OnListViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue == null)
                ((ListBox)d).SelectionChanged += OnSelectionChanged;
            else if (e.NewValue == null)
                ((ListBox)d).SelectionChanged -= OnSelectionChanged;
        }

        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listBox = (ListBox)sender;
            ((dynamic)GetListViewModel(listBox)).SelectedItems = listBox.SelectedItems;
        }
    }
}
