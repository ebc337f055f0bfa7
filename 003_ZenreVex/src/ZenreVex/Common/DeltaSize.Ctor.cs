namespace ZenreVex.Common
{
  public partial class DeltaSize
  {
    public DeltaSize(double x, double y, double width, double height)
    {
      X = x;
      Y = y;
      Width = width;
      Height = height;
    }
  }
}
