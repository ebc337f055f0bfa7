/*
 * Hosts HandView controls inline in a rich text box's flow document and tracks whether the content
 * is empty and whether it was touched. A dropped Hand or a call to InsertHand builds a HandView
 * from Heroname, places it at a text position or in the root paragraph, and clears IsEmpty. Each
 * view's first Loaded widens MinWidth and the page widths to fit it. IsEmpty is a dependency
 * property whose change callback raises IsEmptyChanged, and key events and SetDocument recompute
 * it from the document.
 */
namespace ZenreVex.DataView
{
    using Common;
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;

    public partial class NoteBox : RichTextBox
    {
        public static readonly DependencyProperty IsEmptyProperty;
        public static readonly DependencyProperty HeronameProperty;
        /// <summary>
        /// Set true by the mouse-up, drop and key handlers; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsDirty;
        public event Action<NoteBox> IsEmptyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDataBlockBoxRichTextBoxKeyDown(object sender, KeyEventArgs e)
        {

        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Diagnostics.Debug.WriteLine(System.String)")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        static NoteBox()
        {
            // Defaults to true, so a new box counts as empty until content is inserted or
            // emptiness is recomputed.
            IsEmptyProperty = DependencyProperty.Register("IsEmpty", typeof(bool), typeof(NoteBox), new PropertyMetadata(true, OnIsEmptyPropertyChanged));
            // No metadata, so the default is null; the value is handed to every HandView that
            // InsertHand creates.
            HeronameProperty = DependencyProperty.Register("Heroname", typeof(string), typeof(NoteBox));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoteBoxMouseUp(object sender, MouseButtonEventArgs e)
        {
            IsDirty = true;
        }


        /// <summary>
        /// Reading this can change the document: if no top-level Paragraph exists, an empty one is
        /// appended. For example, a document holding only a List gets a new paragraph after it.
        /// </summary>
        public Paragraph RootPar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var par = Document.Blocks.OfType<Paragraph>().FirstOrDefault();
                if (par == null)
                {
                    par = new Paragraph();
                    Document.Blocks.Add(par);
                }
                return par;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataBlockBoxRichTextBoxDrop(object sender, DragEventArgs e)
        {
            // Only a Hand payload is acted on; any other drag data leaves the box unchanged.
            var data = e.GetDragData<ZenreVex.ParseAndProcess.Hand>();
            if (data != null)
            {
                // GetNextInsertionPosition returns null when no later position exists, and
                // InsertHand then falls back to the root paragraph.
                var pos = GetPositionFromPoint(e.GetPosition(this), true)
                    .GetNextInsertionPosition(LogicalDirection.Forward);
                InsertHand(data, pos);
                IsDirty = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataBlockBoxRichTextBoxDragOver(object sender, DragEventArgs e)
        {
            // Accepting every effect and marking the event handled keeps the drop allowed anywhere
            // over the box.
            e.Effects = DragDropEffects.All;
            e.Handled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertHand(ZenreVex.ParseAndProcess.Hand hand, TextPointer pointer)
        {
            var handView = new HandView(hand, Heroname);
            var run = new Run();

            // When the pointer sits inside an inline, the view goes right after it with no caret
            // move. A pointer in a paragraph outside any inline, or no usable pointer, appends an
            // empty run, a line break and then the view, giving the caret a text spot before it.
            if (pointer != null && pointer.Paragraph != null && pointer.Parent is Inline)
            {
                pointer.Paragraph.Inlines.InsertAfter(pointer.Parent as Inline, new InlineUIContainer(handView));
            }
            else if (pointer != null && pointer.Paragraph != null)
            {
                if ((pointer.Parent is Inline) == false)
                {
                    pointer.Paragraph.Inlines.Add(run);
                    pointer.Paragraph.Inlines.Add(new LineBreak());
                    // InlineCollection.Add with a UIElement wraps it in an InlineUIContainer.
                    pointer.Paragraph.Inlines.Add(handView);

                    this.Focus();
                    this.CaretPosition = run.ContentStart;
                }
            }
            else
            {
                RootPar.Inlines.Add(run);
                RootPar.Inlines.Add(new LineBreak());
                RootPar.Inlines.Add(new InlineUIContainer(handView));

                this.Focus();
                this.CaretPosition = run.ContentStart;
            }

            // Width is adjusted on Loaded rather than here because the view is measured only once
            // it is part of the layout.
            handView.Loaded += OnHandViewLoaded;
            handView.MouseEnter += OnHandViewMouseEnter;

            // The change callback raises IsEmptyChanged only when this flips from true.
            IsEmpty = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHandViewMouseEnter(object sender, MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHandViewLoaded(object sender, RoutedEventArgs e)
        {
            (sender as HandView).Loaded -= OnHandViewLoaded;
            // The handler detaches itself, so each view triggers the width pass once.
            AdjustMinWidthToHandViews();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCaretAfterFirstBlock()
        {
            DispatcherHelper.Invoke(() => Focus(), System.Windows.Threading.DispatcherPriority.Input);
            var par = Document.Blocks.FirstBlock as Paragraph;

            if (par?.Inlines.FirstInline != null)
            {
                // Places the caret after the first inline, such as the empty run InsertHand puts
                // before a view.
                CaretPosition = par.Inlines.FirstInline.ContentEnd;
            }
            else if (par != null)
            {
                CaretPosition = par.ContentStart;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCaretBeforeFirstBlock()
        {
            DispatcherHelper.Invoke(() => Focus(), System.Windows.Threading.DispatcherPriority.Input);

            var par = Document.Blocks.FirstBlock as Paragraph;

            if (par?.Inlines.FirstInline != null)
            {
                // ElementStart lies before the inline itself, so typing lands ahead of it.
                CaretPosition = par.Inlines.FirstInline.ElementStart;
            }
            else if(par != null)
            {
                CaretPosition = par.ContentStart;
            }
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnKeyboardEvent(object sender, KeyEventArgs e)
        {
            // Recomputed on every key event reaching this handler, so deleting content can set it
            // back to true.
            IsEmpty = Document.IsEmpty(2);
            IsDirty = true;
        }
            

        public bool IsEmpty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (bool)GetValue(IsEmptyProperty);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(IsEmptyProperty, value);


            }
        }

        public string Heroname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string)GetValue(HeronameProperty);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetValue(HeronameProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnIsEmptyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                (d as NoteBox).RaiseIsEmptyChanged();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AdjustMinWidthToHandViews()
        {
            // Only views directly in RootPar are measured. An infinite size gives each view's
            // natural width. With MinWidth 100 and a view wanting 240, MinWidth becomes 255, and
            // it never shrinks here.
            foreach (var uic in RootPar.Inlines.OfType<InlineUIContainer>().Where(x => x.Child is HandView))
            {
                var handView = global::Common.LinqExtensions.Cast<ZenreVex.DataView.HandView>(uic.Child);
                handView.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
                this.MinWidth = Math.Max(this.MinWidth, handView.DesiredSize.Width + 15);
            }

            Document.MinPageWidth = this.MinWidth;

            // A NaN PageWidth means automatic width, so it is fixed to MinWidth; an explicit width
            // is only ever raised.
            if (Double.IsNaN(Document.PageWidth))
            {
                Document.PageWidth = this.MinWidth;
            }
            else
            {
                Document.PageWidth = Math.Max(this.MinWidth, Document.PageWidth);
            }

            // Keeps the maximum page width from falling below the minimum just set.
            Document.MaxPageWidth = Math.Max(Document.MaxPageWidth, Document.MinPageWidth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseIsEmptyChanged()
        {
            if (IsEmptyChanged != null)
            {
                IsEmptyChanged(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetIsEmpty()
        {
            // Same test as the key handler, without updating IsEmpty.
            return Document.IsEmpty(2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlowDocument SetDocument(FlowDocument doc)
        {
            Document = doc;
            // Recomputing here lets IsEmptyChanged fire when the new document's emptiness differs
            // from the old one.
            IsEmpty = doc.IsEmpty(2);
            return doc;
        }
    }
}
