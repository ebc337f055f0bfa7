/*
 * Copies a font settings object onto a WPF TextBox, with one overload for the options model and
 * one for its view model. Both overloads set size, color, weight and underline the same way.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

using Common;

namespace ZenreVex.Common
{
	public static class TextBoxExtensions
	{
		[MethodImpl( MethodImplOptions.NoInlining )]
		public static void SetFontOptions(this TextBox tb, FontOptions font)
		{
			if (true)
			{
				tb.FontSize = font.FontSize;
			}

			tb.Foreground = font.Foreground.ToBrush();
			// The caret reuses the foreground brush so it matches the text color.
			tb.CaretBrush = tb.Foreground;
			tb.FontWeight = font.IsBold ? FontWeights.Bold : FontWeights.Normal;

			if (font.IsUnderlined)
			{
				tb.TextDecorations = TextDecorations.Underline;
			}
			else
			{
				// Setting null clears any underline left by an earlier call.
				tb.TextDecorations = null;
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static void SetFontOptions(this TextBox tb, FontOptionsViewModel font)
		{
			tb.FontSize = font.FontSize;

			tb.Foreground = font.Foreground.ToBrush();
			tb.CaretBrush = tb.Foreground;
			tb.FontWeight = font.IsBold ? FontWeights.Bold : FontWeights.Normal;

			if (font.IsUnderlined)
			{
				tb.TextDecorations = TextDecorations.Underline;
			}
			else
			{
				tb.TextDecorations = null;
			}
		}
	}

}
