using System.Runtime.CompilerServices;
using ZenreVex.DataView.Controls;

namespace ZenreVex.DataView
{
    public partial class HandIdViewPropsBuilder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandIdViewPropsBuilder(int handId)
        {
            _props = new HandIdViewProps
            {
                HandId = handId,
                Options = new HandViewOptions(),
                Context = new HandViewContext()
            };
        }
    }
}
