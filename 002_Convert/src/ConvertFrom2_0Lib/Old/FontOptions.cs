/*
 * Font settings for size, a foreground string, bold and underline. Each one is a property over a
 * private field, stored as protobuf tags 1 to 4.
 */
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoContract]
    public class FontOptions
    {
        private double fontSize;
        private string foregroundStr;
        private bool isBold;
        private bool isUnderlined;
        /// <summary>
        /// The ProtoMember attributes sit on the properties rather than the fields, so protobuf-net
        /// reads and writes through these getters and setters, and any logic added to an accessor
        /// also runs during serialization.
        /// </summary>
        [ProtoMember(1)]
        public double FontSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.fontSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.fontSize = value; }
        }
        [ProtoMember(2)]
        public string ForegroundStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.foregroundStr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.foregroundStr = value; }
        }
        [ProtoMember(3)]
        public bool IsBold
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.isBold; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isBold = value; }
        }
        [ProtoMember(4)]
        public bool IsUnderlined
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.isUnderlined; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isUnderlined = value; }
        }
    }
}
