using System.Linq;

namespace ZenreVex.Config
{
    public partial class RoomOptionsViewModel
    {
        public RoomOptionsViewModel(RoomOptions model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
            AvailableTimeZones = Enumerable.Range(-12, 27).ToList();
        }
    }
}
