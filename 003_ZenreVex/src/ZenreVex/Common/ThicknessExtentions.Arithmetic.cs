using System.Windows;

namespace ZenreVex.Common
{
  public static partial class ThicknessExtentions
  {
    public static Thickness Shift(this Thickness thick, Thickness delta)
    {
      return thick.Shift(delta.Left, delta.Top, delta.Right, delta.Bottom);
    }

    public static Thickness Shift(this Thickness thick, double left, double top, double right, double bottom)
    {
      return new Thickness(thick.Left + left, thick.Top + top, thick.Right + right, thick.Bottom + bottom);
    }

    public static Thickness Multiply(this Thickness thick, double factor)
    {
      return new Thickness(thick.Left * factor, thick.Top * factor, thick.Right * factor, thick.Bottom * factor);
    }

    public static Thickness Divide(this Thickness thick, double left, double top, double right, double bottom)
    {
      return new Thickness(thick.Left / left, thick.Top / top, thick.Right / right, thick.Bottom / bottom);
    }

    /// <summary>No side is negative.</summary>
    public static bool IsPositive(this Thickness thick)
    {
      return thick.Left >= 0 && thick.Top >= 0 && thick.Right >= 0 && thick.Bottom >= 0;
    }

    /// <summary>All sides are zero, as default(Thickness).</summary>
    public static bool IsDefault(this Thickness thick)
    {
      return thick.Left == 0 && thick.Top == 0 && thick.Right == 0 && thick.Bottom == 0;
    }
  }
}
