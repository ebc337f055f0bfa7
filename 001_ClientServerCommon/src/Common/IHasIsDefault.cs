namespace Common
{
    /// <summary>An object that can tell whether it holds its default values.</summary>
    public interface IHasIsDefault
    {
        bool IsDefault();
    }
}
