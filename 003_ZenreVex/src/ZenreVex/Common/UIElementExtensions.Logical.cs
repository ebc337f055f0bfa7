using System.Windows;

namespace ZenreVex.Common
{
	public static partial class UIElementExtensions
	{
		/// <summary>
		/// The nearest element of type T above the element in the logical tree
		/// </summary>
		public static T FindParentLogical<T>(this DependencyObject element) where T : DependencyObject
		{
			DependencyObject parent = LogicalTreeHelper.GetParent(element);
			while (parent != null && !(parent is T))
				parent = LogicalTreeHelper.GetParent(parent);
			return (T)parent;
		}
	}
}
