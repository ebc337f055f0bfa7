/*
 * Shows one table cell's text inside a border and switches between a read-only text block and an
 * editable text box, following the view model's IsInEditMode flag. The view model comes from
 * DataContext and is cached. OnInitialized picks the first child and subscribes to the view
 * model's PropertyChanged, which then drives edit-mode switches and alignment. Editing ends when
 * the text box loses focus or when Return or Escape is pressed; InitText then copies the typed
 * text back into the view model. CellStyle is a protobuf-serialized set of font, alignment and
 * background settings for a cell.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ProtoBuf;

namespace ZenreVex.PopupHudEditor
{
    public class TextCellContentViewManual : Border
    {
        /// <summary>
        /// Filled lazily from DataContext by ViewModel and replaced in OnPropertyChanged when a new
        /// view model arrives.
        /// </summary>
        private TextCellContentViewModel viewModel;
        private StatsTableCellViewModel cellViewModel;

        private TextCellContentViewModel ViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as TextCellContentViewModel;
                }

                return viewModel;
            }
        }

        private StatsTableCellViewModel CellViewModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (cellViewModel == null)
                {
                    // Reads the DataContext of this border's grandparent in the visual tree, so it
                    // depends on how the cell template nests this control.
                    cellViewModel = (VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(this) as FrameworkElement) as FrameworkElement).DataContext as StatsTableCellViewModel;
                }

                return cellViewModel;
            }
        }

        private TextBox textBox;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnInitialized(EventArgs e1)
        {
            {
                base.OnInitialized(e1);

                // Detaching on unload stops the view model's event from holding a reference to
                // this control.
                Unloaded += UnloadedHandler;

                // A non-null background keeps the whole border hit-testable, even when Child is
                // null because the text is empty.
                Background = Brushes.Transparent;
                if (!ViewModel.IsInEditMode)
                {
                    InitText();
                }
                else
                {
                    InitCellContentControl();
                }

                ViewModel.PropertyChanged += ViewModelPropertyChangedHandler;
                VerticalAlignment = ViewModel.VerticalAlignment;
                HorizontalAlignment = ViewModel.HorizontalAlignment;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshContent()
        {
            if (ViewModel.IsInEditMode)
            {
                InitCellContentControl();
            }
            else
            {
                InitText();
            }

            // Subscribes to the new view model; OnPropertyChanged has already detached the old
            // one.
            ViewModel.PropertyChanged += ViewModelPropertyChangedHandler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            {
                base.OnPropertyChanged(e);

                // Only a swap from one view model to another is handled here; the first assignment
                // is picked up in OnInitialized.
                if (e.Property == DataContextProperty && e.NewValue != e.OldValue &&
                    e.OldValue is TextCellContentViewModel && e.NewValue is TextCellContentViewModel)
                {
                    (e.OldValue as TextCellContentViewModel).PropertyChanged -= ViewModelPropertyChangedHandler;
                    viewModel = e.NewValue as TextCellContentViewModel;
                    RefreshContent();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ViewModelPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.IsInEditMode))
            {
                SwitchEditMode(ViewModel.IsInEditMode);
            }
            else if (e.PropertyName == nameof(ViewModel.VerticalAlignment))
            {
                VerticalAlignment = ViewModel.VerticalAlignment;
            }
            else if (e.PropertyName == nameof(ViewModel.HorizontalAlignment))
            {
                HorizontalAlignment = ViewModel.HorizontalAlignment;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnloadedHandler(object sender, RoutedEventArgs e)
        {
            ViewModel.PropertyChanged -= ViewModelPropertyChangedHandler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SwitchEditMode(bool isInEditMode)
        {
            if (isInEditMode)
            {
                InitCellContentControl();
            }
            else
            {
                InitText();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitCellContentControl()
        {
            TextBoxNoMenu tb;

            tb = StyleTextBox();
            Child = tb;

            // Focus and caret placement wait for Loaded, because the text box cannot take focus
            // before it is in the visual tree.
            tb.Loaded += TextBoxLoadedHandler;
            // Losing focus ends edit mode, which raises PropertyChanged and makes SwitchEditMode
            // call InitText.
            tb.LostFocus += TextBoxLostFocusHandler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitText()
        {
            TextBox tb = Child as TextBox;

            if (tb != null)
            {
                // When leaving edit mode, the edited text is saved to the view model before the
                // emptiness check.
                ViewModel.Text = tb.Text;
            }

            // Text that is empty or only whitespace leaves the cell with no child at all.
            if (string.IsNullOrWhiteSpace(ViewModel.Text))
            {
                Child = null;
                return;
            }

            TextBlock tb0 = new TextBlock();

            // The path is relative to the inherited DataContext, so the font follows the view
            // model's FontOptions.
            tb0.SetBinding(FontOptions.ValueProperty, "FontOptions.Value");
            tb0.SetBinding(TextBlock.TextProperty, new Binding(nameof(ViewModel.Text)) { Mode = BindingMode.OneWay });
            Child = tb0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBoxLoadedHandler(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;

            tb.Focus();
            // A non-null buffer holds characters that StyleTextBox already appended. For example,
            // Text "Ab" with buffer "c" gives "Abc" with the caret at 3. Clearing the buffer stops
            // it from being appended again on the next edit.
            if (ViewModel.EditableCharBuf != null)
            {
                tb.CaretIndex = tb.Text.Length;
                ViewModel.EditableCharBuf = null;
            }
            else if (tb.GetCharacterIndexFromPoint(Mouse.GetPosition(tb), true) >= 0)
            {
                tb.CaretIndex = tb.GetCharacterIndexFromPoint(Mouse.GetPosition(tb), true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBoxLostFocusHandler(object sender, RoutedEventArgs args)
        {
            // The handler removes itself, so a discarded text box cannot end a later edit.
            ViewModel.IsInEditMode = false;
            ((TextBox)sender).LostFocus -= TextBoxLostFocusHandler;
        }

        public TextCellContentViewManual()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ZenreVex.Common.TextBoxNoMenu StyleTextBox()
        {
            var tb = new ZenreVex.Common.TextBoxNoMenu()
            {
                Background = Brushes.Transparent,
                Padding = new Thickness(),
                BorderThickness = new Thickness(),
                Text = ViewModel.Text + ViewModel.EditableCharBuf,
                TextWrapping = TextWrapping.WrapWithOverflow,
            };
            tb.SetBinding(FontOptions.ValueProperty, "FontOptions.Value");
            tb.PreviewKeyDown += TextBoxTextBoxPreviewKeyDownHandler;
            tb.KeyDown += TextBoxKeyDownHandler;
            return tb;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBoxTextBoxPreviewKeyDownHandler(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;

            // An arrow key with the caret at the end moves keyboard focus to an enclosing keyboard
            // scope. The focus loss then ends editing.
            if (global::Common.KeyExtensions.IsArrow(e.Key) && tb.CaretIndex == tb.Text.Length)
            {
                // Takes the first focusable element among those that FindParentsWithDataContext
                // returns for IKeyboardScope.
                UIElement scope = ZenreVex.Common.UIElementExtensions.FindParentsWithDataContext<IKeyboardScope>(tb).FirstOrDefault(x => x.Focusable);
                if (scope != null)
                {
                    Keyboard.Focus(scope);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBoxKeyDownHandler(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;

            // Ctrl+Return appends a line break at the end of the text, wherever the caret is, and
            // returns before the Return handling that would end the edit.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Return)
            {
                tb.Text += "\n";
                tb.CaretIndex = tb.Text.Length + 1;
                return;
            }

            // Keys other than Escape and Return are left to the text box.
            if (e.Key != Key.Escape && e.Key != Key.Return)
            {
                return;
            }

            // Moving focus to the scope ends editing through the LostFocus handler.
            UIElement scope = ZenreVex.Common.UIElementExtensions.FindParentsWithDataContext<IKeyboardScope>(tb).FirstOrDefault(x => x.Focusable);
            if (scope != null)
            {
                Keyboard.Focus(scope);
                return;
            }

            // With no focusable scope found, edit mode is ended directly.
            ViewModel.IsInEditMode = false;
        }
    }

    /// <summary>
    /// The ProtoMember numbers identify the fields in serialized data, so each number must stay
    /// tied to the same field for stored styles to read back correctly.
    /// </summary>
    [ProtoContract]
    public class CellStyle
    {
        [ProtoMember(1)]
        public Templatable<FontOptions> FontOptions;

        /// <summary>
        /// A new instance starts centered both vertically and horizontally.
        /// </summary>
        [ProtoMember(2)]
        public VerticalAlignment VerticalAlignment = VerticalAlignment.Center;

        [ProtoMember(3)]
        public HorizontalAlignment HorizontalAlignment = HorizontalAlignment.Center;

        [ProtoMember(4)]
        public Templatable<CellBackground> Background;
    }
}
