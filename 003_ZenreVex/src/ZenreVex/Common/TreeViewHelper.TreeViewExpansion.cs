using System.Windows.Controls;

namespace ZenreVex.Common
{
	public partial class TreeViewHelper
	{
		private partial class TreeViewExpansion
		{
			internal TreeViewExpansion(TreeView treeView)
			{
				view = treeView;
				view.LayoutUpdated += view_LayoutUpdated;
			}
		}
	}
}
