namespace Common
{
    /// <summary>
    /// The images the views share, under the name the badge views ask the Workflow for.
    /// </summary>
    public class ImageCache : BitmapCache
    {
    }
}
