/*
 * An attached Paragraph property that, when set on a FlowDocument, replaces the document's blocks
 * with that single paragraph, so bindings can supply the document's content.
 */
using System.Windows;
using System.Windows.Documents;

namespace ZenreVex.Common
{
    public class FlowDocumentHelper
    {
        public static readonly DependencyProperty ParagraphProperty =
            DependencyProperty.RegisterAttached("Paragraph", typeof(Paragraph),
                typeof(FlowDocumentHelper), new PropertyMetadata(null, ParagraphChanged));

        public static Paragraph GetParagraph(DependencyObject obj)
        {
            return (Paragraph)obj.GetValue(ParagraphProperty);
        }

        public static void SetParagraph(DependencyObject obj, Paragraph value)
        {
            obj.SetValue(ParagraphProperty, value);
        }

        private static void ParagraphChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var flowDocument = obj as FlowDocument;

            // Clearing before adding leaves the document holding only the newest paragraph.
            // GetParagraph returns the value that was just set.
            flowDocument.Blocks.Clear();
            flowDocument.Blocks.Add(GetParagraph(obj));
        }
    }
}
