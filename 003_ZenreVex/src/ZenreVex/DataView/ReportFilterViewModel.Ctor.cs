using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public partial class ReportFilterViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportFilterViewModel(ReportFilter model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }
    }
}
