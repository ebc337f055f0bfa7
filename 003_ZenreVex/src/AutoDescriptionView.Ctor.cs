using System.Runtime.CompilerServices;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class AutoDescriptionView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutoDescriptionView(Filter filter, bool autoExpand)
        {
            this.filter = filter;
            this.autoExpand = autoExpand;
        }
    }
}
