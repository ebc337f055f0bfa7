using System.Linq;
using System.Windows.Documents;

namespace ZenreVex.Common
{
  public static class FlowDocumentExtensions
  {
    /// <summary>
    /// Returns false if any paragraph contains an embedded UI element
    /// or a run with non-whitespace text; otherwise true.
    /// </summary>
    /// <param name="doc">Текстовый документ.</param>
    public static bool IsEmpty(this FlowDocument doc, int maxSymbolsToBeEmpty = 2)
    {
      // Only top-level paragraphs are inspected, so other block types are ignored. A document with
      // no paragraphs counts as empty.
      foreach (var run in doc.Blocks.OfType<Paragraph>())
      {
        if (run.Inlines.OfType<InlineUIContainer>().Any() || run.Inlines.OfType<Run>().Any(x => !string.IsNullOrWhiteSpace(x.Text)))
        {
          return false;
        }
      }
      return true;
    }
  }
}
