/*
 * Subclasses the WPF Selector without adding members, so all selection behavior is inherited.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace ZenreVex
{
	namespace PopupHudEditor
	{
		public class MySelector : Selector
		{
			public MySelector()
			{
			}
		}
	}
}
