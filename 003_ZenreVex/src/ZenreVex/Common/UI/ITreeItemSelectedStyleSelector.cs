using System.Windows;
using System.Windows.Controls;

namespace ZenreVex.Common
{
	/// <summary>
	/// Selector that selects style depending if ITreeItem is a file or a folder
	/// </summary>
	public class TreeViewStyleSelector : StyleSelector
	{
		public Style FolderItemStyle { get; set; }
		public Style SingleItemStyle { get; set; }

		public override Style SelectStyle(object item, DependencyObject container)
		{
			if (item is FolderTreeItem)
				return FolderItemStyle;

			return SingleItemStyle;
		}  
	}
}
