using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public partial class ReportHandDataActionFilterViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportHandDataActionFilterViewModel(ReportHandDataActionFilter model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }
    }
}
