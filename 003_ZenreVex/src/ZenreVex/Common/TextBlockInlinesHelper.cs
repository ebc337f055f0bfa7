/*
 * Turns an attached string of inline XAML markup into a TextBlock's content by wrapping it in a
 * Span root, parsing it with XamlReader and replacing the block's inlines with that one Span.
 */
namespace ZenreVex.Common
{
	using System;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Markup;
	using System.Xml;
	using File = System.IO.File;

	public class TextBlockInlinesHelper
	{
		public static readonly DependencyProperty FormattedTextProperty;

		static TextBlockInlinesHelper()
		{
			FormattedTextProperty = DependencyProperty.RegisterAttached("FormattedText", typeof (string), typeof (TextBlockInlinesHelper),
				new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsMeasure, OnFormattedTextChanged));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetFormattedText(DependencyObject textBlock, string value)
		{
			textBlock.SetValue(FormattedTextProperty, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFormattedText(DependencyObject textBlock)
		{
			return (string) textBlock.GetValue(FormattedTextProperty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnFormattedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var textBlock = d as TextBlock;
			if (textBlock == null)
				return;

			// Null becomes empty, which parses to an empty Span and so clears the text.
			var text = (string) e.NewValue ?? string.Empty;

			// For example, "a <Bold>b</Bold>" yields a run "a " and a Bold, with spaces kept,
			// while a bare & or < makes the parse throw.
			text = string.Format("<Span xml:space=\"preserve\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">{0}</Span>", text);

			// Clearing comes before parsing, so if Load throws the TextBlock stays empty.
			textBlock.Inlines.Clear();

			var xmlReader = XmlReader.Create(new StringReader(text));

			try
			{
				var span = (Span) XamlReader.Load(xmlReader);

				textBlock.Inlines.Add(span);
			}
			finally
			{
				xmlReader?.Dispose();
			}
		}
	}
}
