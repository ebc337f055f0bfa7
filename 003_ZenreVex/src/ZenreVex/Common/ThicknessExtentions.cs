/*
 * Converts a WPF Thickness into a SerializableThickness, passing left, top, right and bottom in
 * that order.
 */
using System.Windows;

namespace ZenreVex.Common
{
  public static partial class ThicknessExtentions
  {
    public static SerializableThickness ToSerializableThickness(this Thickness thick)
    {
      return new SerializableThickness(thick.Left, thick.Top, thick.Right, thick.Bottom);
    }
  }
}
