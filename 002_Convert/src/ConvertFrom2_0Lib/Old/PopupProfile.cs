/*
 * Profile type that extends ProfileWithPopup with one protobuf member: a PopupProfileOptions
 * object at tag 1, kept in a private field.
 */
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class PopupProfile : ProfileWithPopup
    {
        private PopupProfileOptions options;

        [ProtoMember(1)]
        public PopupProfileOptions Options
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.options; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.options = value; }
        }
    }
}
