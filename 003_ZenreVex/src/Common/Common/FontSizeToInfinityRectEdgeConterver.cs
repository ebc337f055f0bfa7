/*
 * Value converter that adds two to a boxed double, such as a font size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Controls.Primitives;
using Common;

namespace ZenreVex.Common
{
	public class FontSizeToInfinityRectEdgeConterver : MarkupConverter
	{

		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A font size of 12 returns 14.
			return (double)value + 2d;
		}
	}
}
