using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class ReportHandDataFilterViewModel
    {
        public ReportHandDataFilterViewModel(ReportHandDataFilter model, IReportHandDataFilterChangedObserver observer, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
            _observer = observer;
            AvailableRooms = new List<Rooms?> { null }.Concat(RoomsHelper.AllSupportedRooms.Select(x => (Rooms?)x)).ToList();
            PropertyChanged += OnPropertyChanged;
        }
    }
}
