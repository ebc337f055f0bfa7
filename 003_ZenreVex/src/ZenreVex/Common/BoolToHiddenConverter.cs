/*
 * Maps a boolean binding value to WPF visibility: true shows the element, false hides it.
 */
using Common;
namespace ZenreVex.Common
{
	using System;
	using System.Globalization;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using ObteTia;

	public class BoolToHiddenConverter : MarkupConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Hidden still reserves layout space, unlike Collapsed; unboxing a null or non-bool
			// value throws.
			return (bool) value == true ? Visibility.Visible : Visibility.Hidden;
		}
	}
}
