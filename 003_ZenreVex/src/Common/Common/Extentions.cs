/*
 * Declares an empty Selectable class in the ZenreVex.Common namespace.
 */
using System.Windows;

namespace ZenreVex.Common
{
  public class Selectable
  {
  }
}
