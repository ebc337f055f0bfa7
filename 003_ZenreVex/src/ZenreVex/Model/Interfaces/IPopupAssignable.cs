namespace ZenreVex.Model.Interfaces
{
    /// <summary>
    /// A cell content that may open an assigned popup.
    /// </summary>
    public interface IPopupAssignable
    {
        bool IsPopupAssigned { get; set; }

        int AssignedPopupId { get; set; }
    }
}
