/*
 * Serializable cell content that counts hands for one filter, referenced by id, with font and
 * alignment settings. The font is stored inside a Templatable wrapper. The plain FontOptions
 * property reads and writes through that wrapper, so callers do not have to handle it. ToString
 * resolves the filter id to a name each time it is called.
 */
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class HandsCounterCellContent : ProtoObject, IFilterContainer, IHasFontOptions, IHasTemplatableFontOptions, IAlignable
    {
        [ProtoMember(1)]
        public int FilterId { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }
        [ProtoMember(2)]
        public Templatable<FontOptions> TemplatableFontOptions { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// IsRequired makes protobuf-net write the alignment even when it equals the enum's default
        /// value, so a stored alignment is never skipped.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public System.Windows.HorizontalAlignment HorizontalAlignment { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }
        [ProtoMember(4, IsRequired = true)]
        public System.Windows.VerticalAlignment VerticalAlignment { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Gives "HC:" followed by the filter name, or "HC:not found" when GetEntity returns
            // null for the id.
            return "HC:" + (MultyEntityExtensions.GetEntity<Filter>(this.FilterId)?.Name ?? "not found");
        }

        public FontOptions FontOptions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Returns null when no wrapper has been set yet, instead of throwing.
                return this.TemplatableFontOptions?.Value;
            }
            // The setter creates the wrapper on first use and then stores the value through
            // SetCustomValue.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                (this.TemplatableFontOptions ?? (this.TemplatableFontOptions = new Templatable<FontOptions>())).SetCustomValue(value);
            }
        }
    }
}
