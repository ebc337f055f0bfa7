/*
 * Converts between stored note data (document XAML plus hand histories tagged with character
 * offsets) and an editable WPF FlowDocument. Loading parses the XAML and reinserts each parsable
 * hand as a HandView at its saved offset. Saving records each HandView's hand history and offset,
 * removes those containers from the given document, then serializes what remains, so hands are
 * stored apart from the XAML.
 */
namespace ZenreVex.DataView
{
    using Common;
    using DataModel;
    using ParseAndProcess;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Markup;

    public partial class NoteDocumentConverter : global::Common.IConverter<NoteBoxData, FlowDocument>, global::Common.IConverter<FlowDocument, NoteBoxData>
    {
        private readonly string heroName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FlowDocument Convert(NoteBoxData data)
        {
            if (data != null)
            {
                // XamlReader.Parse throws on invalid XAML, so one corrupt note fails the whole
                // load.
                var doc = (FlowDocument)XamlReader.Parse(data.DocumentsXaml);

                foreach (var nh in data.NotedHands)
                {                    
                    var hand = Hand.FromHandHistory(new StringBuilder(nh.Hh), null, null, null, false, false);
                    // A history that yields no Hand is skipped, and its offset is lost.
                    if(hand != null)
                    {
                        AddHandView(doc, nh.OffsetIndex, hand);
                    }
                }
                return doc;
            }
            // A null input gives an empty document rather than null.
            return new FlowDocument();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NoteBoxData Convert(FlowDocument doc)
        {
            NoteBoxData ret = new NoteBoxData();
            // Removals are deferred so the Inlines being enumerated are not changed mid-loop, and
            // so every offset is measured with all hands still in place.
            var handsInlines = new List<Tuple<Paragraph, Inline>>();
            foreach (var par in doc.Blocks.OfType<Paragraph>())
            {
                foreach (var uic in par.Inlines.OfType<InlineUIContainer>())
                {
                    if (uic.Child is HandView)
                    {
                        ret.NotedHands.Add(new NotedHand
                        {
                            Hh = (uic.Child as HandView).Hand.HH.ToString(),
                            OffsetIndex = doc.ContentStart.GetOffsetToPosition(uic.ContentStart),
                        });
                        handsInlines.Add(new Tuple<Paragraph, Inline>(par, uic));
                    }
                }
            }

            foreach (var hi in handsInlines)
            {
                // This changes the caller's document: its hand views are gone after saving.
                hi.Item1.Inlines.Remove(hi.Item2);
            }
            ret.DocumentsXaml = XamlWriter.Save(doc);

            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddHandView(FlowDocument doc, int start, Hand hand)
        {
            // An offset past the end of the content gives null, which falls to the last branch.
            var offsetedPoint = doc.ContentStart.GetPositionAtOffset(start);

            if (offsetedPoint != null && offsetedPoint.Paragraph != null && offsetedPoint.Parent is Inline)
            {
                offsetedPoint.Paragraph.Inlines.InsertAfter(offsetedPoint.Parent as Inline, new InlineUIContainer(new HandView(hand, this.heroName)));
            }
            else if (offsetedPoint != null && offsetedPoint.Paragraph != null)
            {
                // InlineCollection.Add(UIElement) wraps the view in an InlineUIContainer, matching
                // the other branches.
                offsetedPoint.Paragraph.Inlines.Add(new HandView(hand, this.heroName));
            }
            else
            {
                var container = new InlineUIContainer(new HandView(hand, this.heroName));
                GetRootParagraph(doc).Inlines.Add(container);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Paragraph GetRootParagraph(FlowDocument doc)
        {
            // Used when the offset cannot be placed: hands are appended to the first paragraph,
            // which is created when the document has none.
            var par = doc.Blocks.OfType<Paragraph>().FirstOrDefault();
            if (par == null)
            {
                par = new Paragraph();
                doc.Blocks.Add(par);
            }
            return par;
        }
    }
}
