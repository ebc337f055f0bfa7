/*
 * Reorders tabs by moving an item within the ItemsSource list; if ItemsSource is not an IList,
 * nothing happens.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using ObteTia;

namespace ZenreVex.Common
{
    public class ChromeTabControl : MaterialTabControl
    {
        public void MoveTab(int fromIndex, int toIndex)
        {
            if (Items.Count == 0)
                return;

            if (fromIndex == toIndex)
                return;

            var list = ItemsSource as IList;
            if (list == null)
                return;

            var fromItem = list[fromIndex];
            // Insert takes the index after the removal, so moving 0 to 2 in [A,B,C] gives [B,C,A].
            list.RemoveAt(fromIndex);
            list.Insert(toIndex, fromItem);
        }
    }
}
