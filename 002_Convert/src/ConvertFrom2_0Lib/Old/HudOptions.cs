/*
 * HUD settings for opacity and a separator string, stored as protobuf tags 1 and 2.
 */
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class HudOptions
    {
        [ProtoMember(1)]
        public double Opacity { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        [ProtoMember(2)]
        public string Separator { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
