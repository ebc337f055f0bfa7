namespace ZenreVex.Config
{
    public partial class RoomOptionsViewModel
    {
        public RoomOptionsViewModel(RoomOptions model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }
    }
}
