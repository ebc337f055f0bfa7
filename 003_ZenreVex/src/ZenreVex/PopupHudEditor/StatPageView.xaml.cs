/*
 * Code-behind for a XAML user control; its constructor only loads the markup, which creates the
 * control's named elements.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace ZenreVex
{
	namespace PopupHudEditor
	{
		public partial class StatPageView : UserControl
		{
			public StatPageView()
			{
				InitializeComponent();
			}
		}
	}
}
