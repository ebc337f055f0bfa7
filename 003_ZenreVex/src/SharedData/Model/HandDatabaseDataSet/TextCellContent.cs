/*
 * Holds a protobuf-serialized text cell with its text, font, color ranges, alignment and an
 * optional link to a popup. The cell reports the filter ids it depends on, following its linked
 * popup one level deep. Three small MultiEntity types each wrap a border, a background string or a
 * font, and each has a Convert call that builds a new wrapper.
 */
using ZenreVex.Common;
using ZenreVex.Model.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.Windows;

namespace ZenreVex.Model
{
    [ProtoInclude(100, typeof(NicknameCellContent))]
    [ProtoInclude(101, typeof(CashWinRateCellContent))]
    [ProtoContract]
    public partial class TextCellContent : ProtoObject, IHasFontOptions, IHasTemplatableFontOptions, IPopupAssignable, IAlignable, IHasFiltersToImport, global::Common.IHasIsDefault
    {
        [ProtoMember(1)]
        public string Text { get; set; }

        [ProtoMember(2)]
        public Templatable<FontOptions> TemplatableFontOptions { get; set; }

        [ProtoMember(3)]
        public List<ColorRange> ColorRanges { get; set; }

        [ProtoMember(4)]
        public int ColorRangesDependancyId { get; set; }

        /// <summary>
        /// IsRequired makes protobuf-net write the alignment even when it equals the enum's default
        /// value.
        /// </summary>
        [ProtoMember(5, IsRequired = true)]
        public HorizontalAlignment HorizontalAlignment { get; set; }

        [ProtoMember(6, IsRequired = true)]
        public VerticalAlignment VerticalAlignment { get; set; }

        [ProtoMember(7)]
        public int AssignedPopupId { get; set; }

        [ProtoMember(8)]
        public bool IsPopupAssigned { get; set; }

        /// <summary>
        /// The getter returns null while no templatable exists; the setter creates one on first use
        /// and stores the value through SetCustomValue.
        /// </summary>
        [CompareIgnore]
        public FontOptions FontOptions
        {
            get
            {
                return TemplatableFontOptions?.Value;
            }
            set
            {
                var f = TemplatableFontOptions ?? (TemplatableFontOptions = new Templatable<FontOptions>());
                f.SetCustomValue(value);
            }
        }
        /// <summary>
        /// This is a lazy iterator, so nothing runs until it is enumerated. For example, with
        /// ColorRangesDependancyId 5 and no assigned popup it yields only 5; a zero or negative id
        /// is skipped.
        /// </summary>
        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            if (ColorRangesDependancyId > 0)
            {
                yield return ColorRangesDependancyId;
            }

            if (IsPopupAssigned && AssignedPopupId != 0 && includeAssignedPopups)
            {
                var assignedPopup = AssignedPopupId.GetEntity<PopupProfile>();
                if (assignedPopup != null)
                {
                    // Passing false stops the popup from expanding its own assigned popups, so
                    // only one level of popups is followed.
                    foreach (var filterId in assignedPopup.Popup.GetFiltersToImport(false))
                    {
                        yield return filterId;
                    }
                }
            }
        }

        public override string ToString()
        {
            return Text;
        }

		/// <summary>
		/// A null or empty Text counts as default; the method is virtual so that subclasses can
		/// replace the rule.
		/// </summary>
		public virtual bool IsDefault()
		{
			return string.IsNullOrEmpty(Text);
		}
	}

	[System.Serializable]
	[ProtoContract]
    public class TemplatedBorder : MultiEntity, global::Common.IConverter<BorderOptions, TemplatedBorder>
    {
        [ProtoMember(1)]
        public BorderOptions BorderOptions;

        /// <summary>
        /// Convert ignores this instance's fields and always returns a new wrapper.
        /// </summary>
        public TemplatedBorder Convert(BorderOptions obj)
        {
            return new TemplatedBorder { BorderOptions = obj };
        }
    }

    [ProtoContract]
    public class TemplatedBackground : MultiEntity, global::Common.IConverter<string, TemplatedBackground>
    {
        [ProtoMember(1)]
        public string Background;

        public TemplatedBackground Convert(string obj)
        {
            return new TemplatedBackground { Background = obj };
        }
    }

    [System.Serializable]
    [ProtoContract]
    public class TemplatedFont : MultiEntity, global::Common.IConverter<FontOptions, TemplatedFont>
    {
        [ProtoMember(1)]
        public FontOptions FontOptions;

        public TemplatedFont Convert(FontOptions obj)
        {
            return new TemplatedFont { FontOptions = obj };
        }
    }

}
