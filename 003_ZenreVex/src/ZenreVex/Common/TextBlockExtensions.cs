/*
 * Fluent helpers that copy font settings, foreground and inlines onto WPF TextBlock and Run
 * elements and return the same element, so calls can be chained after creating text from a string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Runtime.CompilerServices;

using Common;
using System;

namespace ZenreVex.Common
{
	public static class TextBlockExtensions
	{
		[MethodImpl( MethodImplOptions.NoInlining )]
		public static TextBlock WithFontOptions(this TextBlock tb, FontOptions font, BrushCache brushCache = null)
		{
			if (true)
			{
				tb.FontSize = font.FontSize;
			}

			// Without an explicit cache, the shared BrushCache.Default supplies the brush for the
			// foreground value.
			tb.Foreground = brushCache is null ? BrushCache.Default.GetBrush(font.Foreground) : brushCache.GetBrush(font.Foreground);
			tb.FontWeight = font.IsBold ? FontWeights.Bold : FontWeights.Normal;
			if (font.IsUnderlined)
			{
				tb.TextDecorations = TextDecorations.Underline;
			}
			else
			{
				// Setting this to null removes an underline left from an earlier call when an
				// element is restyled.
				tb.TextDecorations = null;
			}

			return tb;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static Run WithFontOptions(this Run run, FontOptions font, BrushCache brushCache = null)
		{
			if (true)
			{
				run.FontSize = font.FontSize;
			}

			run.Foreground = brushCache is null ? BrushCache.Default.GetBrush(font.Foreground) : brushCache.GetBrush(font.Foreground);
			run.FontWeight = font.IsBold ? FontWeights.Bold : FontWeights.Normal;

			if (font.IsUnderlined)
			{
				run.TextDecorations = TextDecorations.Underline;
			}
			else
			{
				run.TextDecorations = null;
			}

			return run;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static TextBlock WithFontOptions(this TextBlock tb, FontOptionsViewModel font)
		{
			tb.FontSize = font.FontSize;
			// This overload converts the view model's foreground value directly with ToBrush
			// rather than going through a BrushCache.
			tb.Foreground = font.Foreground.ToBrush();
			tb.FontWeight = font.IsBold ? FontWeights.Bold : FontWeights.Normal;
			if (font.IsUnderlined)
			{
				tb.TextDecorations = TextDecorations.Underline;
			}
			else
			{
				tb.TextDecorations = null;
			}

			return tb;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static Run WithFontOptions(this Run run, FontOptions font)
		{
			run.FontSize = font.FontSize;
			run.Foreground = font.Foreground.ToBrush();
			run.FontWeight = font.IsBold ? FontWeights.Bold : FontWeights.Normal;

			if (font.IsUnderlined)
			{
				run.TextDecorations = TextDecorations.Underline;
			}
			else
			{
				run.TextDecorations = null;
			}

			return run;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static Run WithForegroundOpacity(this Run run, double opacity)
		{
			// An opacity almost equal to 1, or a missing foreground, leaves the run unchanged.
			// Otherwise the current brush is turned into its string form and rebuilt with the
			// given opacity, for example 0.5 for half transparency.
			if (!opacity.IsAlmostEqual(1) && run.Foreground != null)
			{
				run.Foreground = (run.Foreground.ToString()).ToBrush(opacity);
			}

			return run;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TextBlock WithForeground(this TextBlock tb, string foreground)
		{
			// A null colour fails early with ArgumentNullException before it can reach ToBrush.
			if (foreground is null)
				throw new ArgumentNullException(nameof(foreground));

			tb.Foreground = foreground.ToBrush();
			return tb;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static TextBlock ToTextBlock(this string str, FontOptions fontOptions, BrushCache brushCache = null)
		{
			var tb = new TextBlock { Text = str };
			// The cache is passed through, so a null cache falls back to BrushCache.Default just
			// as in WithFontOptions.
			tb.WithFontOptions(fontOptions, brushCache);
			return tb;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static TextBlock WithInlines(this TextBlock textBlock, params Inline[] inlines)
		{
			// Inlines are appended after any that are already present, in the order given.
			inlines.ForEach(x => textBlock.Inlines.Add(x));
			return textBlock;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		public static Run ToRun(this string str, FontOptions fontOptions, BrushCache brushCache = null)
		{
			var tb = new Run { Text = str };
			tb.WithFontOptions(fontOptions, brushCache);
			return tb;
		}
	}
}
