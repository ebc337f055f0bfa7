using System.Windows;

namespace ZenreVex.Common
{
  public static class ThicknessHelper
  {
    /// <summary>A thickness of 1 on each side that is set, 0 on the others.</summary>
    public static Thickness Create(bool left, bool top, bool right, bool bottom)
    {
      return new Thickness(left ? 1 : 0, top ? 1 : 0, right ? 1 : 0, bottom ? 1 : 0);
    }
  }
}
