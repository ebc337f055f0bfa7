namespace Common
{
    /// <summary>A view model that can be switched into editing.</summary>
    public interface IHasEditableMode
    {
        bool IsInEditMode { get; set; }
    }
}
