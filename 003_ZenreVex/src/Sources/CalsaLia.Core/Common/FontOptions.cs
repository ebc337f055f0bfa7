/*
 * Holds serializable text styling (size, a color string, bold and underline) with a fixed default,
 * copying and tolerant equality. It also exposes an attached Value property that pushes a
 * FontOptionsViewModel onto a TextBlock or TextBox. When Value changes, the handler subscribed for
 * the previous view model is detached through the private Handler property. The new options are
 * then applied once, and a fresh PropertyChanged handler is stored so later edits to the view
 * model reapply them. The four ProtoMember fields are the ones that Clone, CopyFrom and Equals
 * cover.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common;
using ProtoBuf;
using Colors = System.Windows.Media.Colors;
using ListBox = System.Windows.Controls.ListBox;

namespace ZenreVex.Common
{
    [Serializable, ProtoContract]
    public class FontOptions : ICloneable<FontOptions>, IHasDefault<FontOptions>, IHasIsDefault, IEquatable<FontOptions>
    {
        public static readonly DependencyProperty ValueProperty;
        /// <summary>
        /// Per-element slot for the PropertyChanged delegate subscribed by OnValueChanged, kept so
        /// the next change can unsubscribe exactly that delegate; without it the old view model
        /// would keep restyling the element.
        /// </summary>
        private static readonly DependencyProperty HandlerProperty;

        static FontOptions()
        {
            ValueProperty = DependencyProperty.RegisterAttached("Value", typeof(FontOptionsViewModel), typeof(FontOptions), new PropertyMetadata(null, OnValueChanged));
            HandlerProperty = DependencyProperty.RegisterAttached("Handler", typeof(PropertyChangedEventHandler), typeof(FontOptions), new PropertyMetadata(null));
        }

        public static FontOptionsViewModel GetValue(DependencyObject obj)
        {
            return (FontOptionsViewModel)obj.GetValue(ValueProperty);
        }

        public static void SetValue(DependencyObject obj, FontOptionsViewModel value)
        {
            obj.SetValue(ValueProperty, value);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FontOptionsViewModel oldOptions = e.OldValue as FontOptionsViewModel;
            PropertyChangedEventHandler oldHandler = d.GetValue(HandlerProperty) as PropertyChangedEventHandler;
            if (oldOptions != null && oldHandler != null)
                oldOptions.PropertyChanged -= oldHandler;
            // Cleared even when nothing was subscribed, so setting Value to null leaves the
            // element with no stored handler.
            d.ClearValue(HandlerProperty);

            FontOptionsViewModel fontOptions = e.NewValue as FontOptionsViewModel;

            if (fontOptions == null)
                return;

            {
                TextBlock textBlock = d as TextBlock;
                if (textBlock != null)
                {
                    SetFontOptions(fontOptions, textBlock);
                    // The lambda captures this view model and element, so any property change on
                    // the view model reapplies every style setting, not only the one that changed.
                    PropertyChangedEventHandler handler = (s, e1) => SetFontOptions(fontOptions, textBlock);
                    fontOptions.PropertyChanged += handler;
                    d.SetValue(HandlerProperty, handler);
                }

                TextBox textBox = d as TextBox;
                if (textBox != null)
                {
                    textBox.SetFontOptions(fontOptions);
                    PropertyChangedEventHandler handler = (s, e1) => textBox.SetFontOptions(fontOptions);
                    fontOptions.PropertyChanged += handler;
                    d.SetValue(HandlerProperty, handler);
                }
            }
        }

        private static void SetFontOptions(FontOptionsViewModel fontOptions, TextBlock textBlock)
        {
            if (textBlock == null)
                return;

            if (fontOptions == null)
                return;

            textBlock.FontSize = fontOptions.FontSize;
            // A null Foreground falls back to the default color name; BrushConverter parses named
            // colors such as LightGray, or hex strings, into a Brush.
            textBlock.Foreground = (Brush)new BrushConverter().ConvertFromString(fontOptions.Foreground ?? Default.Foreground);
            textBlock.FontWeight = fontOptions.IsBold ? FontWeights.Bold : FontWeights.Normal;
            if (fontOptions.IsUnderlined)
                textBlock.TextDecorations.Add(TextDecorations.Underline);
            else
                textBlock.TextDecorations.Clear();
        }

        /// <summary>
        /// IsRequired makes protobuf-net write the size even when it is zero.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public double FontSize { get; set; }

        [ProtoMember(2)]
        public string Foreground { get; set; }

        [ProtoMember(3)]
        public bool IsBold { get; set; }

        [ProtoMember(4)]
        public bool IsUnderlined { get; set; }

        /// <summary>
        /// Builds a new instance on every read, so callers may mutate the result without changing
        /// later defaults: size 14, LightGray, not bold, not underlined.
        /// </summary>
        public static FontOptions Default
        {
            get
            {
                return new FontOptions
                {
                    FontSize = 14,
                    Foreground = "LightGray",
                    IsBold = false,
                    IsUnderlined = false,
                };
            }
        }

        public FontOptions Clone()
        {
            return new FontOptions
            {
                FontSize = FontSize,
                Foreground = Foreground,
                IsBold = IsBold,
                IsUnderlined = IsUnderlined,
            };
        }

        FontOptions IHasDefault<FontOptions>.Default()
        {
            return Default;
        }

        public bool IsDefault()
        {
            return Default.Equals(this);
        }

        /// <summary>
        /// Sizes count as equal within a tolerance of 1e-06 passed to IsAlmostEqual, while
        /// Foreground uses case-sensitive string equality, so LightGray and lightgray differ.
        /// </summary>
        public bool Equals(FontOptions other)
        {
            return FontSize.IsAlmostEqual(other.FontSize, 1e-06) &&
                Foreground == other.Foreground &&
                IsBold == other.IsBold &&
                IsUnderlined == other.IsUnderlined;
        }

        public void CopyTo(FontOptions other)
        {
            other.CopyFrom(this);
        }

        public void CopyFrom(FontOptions other)
        {
            FontSize = other.FontSize;
            Foreground = other.Foreground;
            IsBold = other.IsBold;
            IsUnderlined = other.IsUnderlined;
        }

        public override string ToString()
        {
            // Null parts vanish in interpolation: LightGray at size 14 and bold gives "LightGray;
            // 14; bold;", and underline appends "underlined;".
            return $"{Foreground}; {FontSize};{(IsBold ? " bold;" : null)}{(IsUnderlined ? "underlined;" : null)}";
        }
    }
}
