using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

using Common;

namespace ZenreVex.Common
{
	/// <summary>
	/// Converter specifically to sort a list of ITreeItem.
	/// </summary>
	public class TreeItemSortConverter : MarkupConverter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return new ListCollectionView(value as System.Collections.IList) { CustomSort = new TreeItemsSortComparer() };
		}
	}

	/// <summary>
	/// Simple comparer class specifically for ITreeItem.
	/// </summary>
	public class TreeItemsSortComparer : System.Collections.IComparer, IComparer<ITreeItem>
	{
		public int Compare(object x, object y)
		{
			// this will cause to sort to show FolderTreeItem's first.

			if (x is FolderTreeItem && y is FolderTreeItem)
				return string.Compare(x.Cast<FolderTreeItem>().FolderName, y.Cast<FolderTreeItem>().FolderName, StringComparison.OrdinalIgnoreCase);

			if (!(x is FolderTreeItem) && !(y is FolderTreeItem))
				return string.Compare(x.Cast<ITreeItem>().GetPartialPath(), y.Cast<ITreeItem>().GetPartialPath(), StringComparison.OrdinalIgnoreCase);

			if (x is FolderTreeItem)
				return -1;

			return 1;

		}

		// For LINQ's OrderBy
		public int Compare(ITreeItem x, ITreeItem y)
		{
			return Compare((object)x, (object)y);
		}
	}
}
