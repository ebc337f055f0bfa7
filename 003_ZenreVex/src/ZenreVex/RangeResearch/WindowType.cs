namespace ZenreVex.RangeResearch
{
  /// <summary>Which of the range research windows (light or dark page) a layout change comes from.</summary>
  public enum WindowType
  {
    Light,
    Dark
  }

  public partial class RangeResearchWindow
  {
    private WindowType WindowType => WindowType.Light;
  }

  public partial class RangeResearchWindowDark
  {
    private WindowType WindowType => WindowType.Dark;
  }
}
