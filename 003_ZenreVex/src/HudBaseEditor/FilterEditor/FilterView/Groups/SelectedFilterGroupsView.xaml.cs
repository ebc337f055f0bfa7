/*
 * Code-behind for a WPF user control that registers two bindable dependency properties, a title
 * string and a list of items to add; neither registration supplies metadata, so both hold null
 * until the XAML or a caller sets them.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// Interaction logic for SelectedFilterGroupsView.xaml
    /// </summary>
    public partial class SelectedFilterGroupsView : UserControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(SelectedFilterGroupsView));
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Typed as the non-generic IList, so any list can be bound here.
        /// </summary>
        public static readonly DependencyProperty ItemsToAddProperty = DependencyProperty.Register("ItemsToAdd", typeof(IList), typeof(SelectedFilterGroupsView));
        public IList ItemsToAdd
        {
            get { return (IList)GetValue(ItemsToAddProperty); }
            set { SetValue(ItemsToAddProperty, value); }
        }
    }
}
