/*
 * Maps null to Visibility.Hidden and any other value to Visible, so hidden elements keep their
 * layout space.
 */
using System;
using System.Globalization;
using Common;
using ObteTia;
using System.Windows;

namespace ZenreVex.Common
{
	public class NullToHiddenConverter : MarkupConverter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == null ? Visibility.Hidden : Visibility.Visible;
		}
	}
}
