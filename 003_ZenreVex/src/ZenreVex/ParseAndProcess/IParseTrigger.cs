namespace ZenreVex.ParseAndProcess
{
  /// <summary>
  /// A one-shot check run on each stroke read (see StrokesReader); true once it has fired
  /// </summary>
  public interface IParseTrigger
  {
    bool Check();
  }
}
