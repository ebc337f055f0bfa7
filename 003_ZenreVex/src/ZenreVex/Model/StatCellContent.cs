/*
 * Defines the protobuf-net model classes behind statistic cells, filter and hands containers,
 * preflop diagrams and stats table cells. StatCellContent holds a cell's entity, color ranges,
 * alignment, popup assignment and templatable font options. Fluent helpers set these values and
 * return the same instance. The GetFiltersToImport implementations report the filter ids an object
 * depends on, and StatCellContent also pulls in the filters of its assigned popup.
 * PreflopDiagramSize carries display settings for a diagram and orders itself by Edge.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ZenreVex.Common;
using ZenreVex.Model.Interfaces;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    [ProtoInclude(100, typeof(StatCellContent<Filter>))]
    [ProtoInclude(101, typeof(StatCellContent<ExpressionStat>))]
    public partial class StatCellContent : ProtoObject, IHasFontOptions, IPopupAssignable, IHasFiltersToImport, IHasTemplatableFontOptions, IAlignable, global::Common.IHasIsDefault
    {
        #region Serialized Properties

        [ProtoMember(1)]
        public int EntityId { get; set; }
        [ProtoMember(2)]
        public List<ColorRange> ColorRanges { get; set; }
        [ProtoMember(3)]
        public int ColorRangesDependancyId { get; set; }
        [ProtoMember(4)]
        public bool DoNotShowVsHeroStatInScopes { get; set; }
        [ProtoMember(5)]
        public bool DoNotSubstituteByVsHeroStat { get; set; }
        //Don't use it directly, use FontOptions instead
        [ProtoMember(6)]
        public Templatable<FontOptions> TemplatableFontOptions { get; set; }
        /// <summary>
        /// With IsRequired set, protobuf-net writes the alignment even when it is the enum's zero
        /// value, so that value is stored explicitly.
        /// </summary>
        [ProtoMember(7, IsRequired = true)]
        public HorizontalAlignment HorizontalAlignment { get; set; }
        [ProtoMember(8, IsRequired = true)]
        public VerticalAlignment VerticalAlignment { get; set; }
        
        [ProtoMember(9)]
        public int AssignedPopupId { get; set; }
        [ProtoMember(10)]
        public bool IsPopupAssigned { get; set; }


        #endregion

        public FontOptions FontOptions
        {
            // Returns null while no templatable wrapper exists.
            get => TemplatableFontOptions?.Value;
            set
            {
                // The wrapper is created on first assignment, so setting FontOptions never fails
                // on a freshly deserialized instance that lacks one.
                if (TemplatableFontOptions == null)
                    TemplatableFontOptions = new Templatable<FontOptions>();
                TemplatableFontOptions.SetCustomValue(value);
            }
        }
        


        /// <summary>
        /// Runs as a lazy iterator: the popup lookup happens only when the result is enumerated.
        /// Results are not de-duplicated.
        /// </summary>
        public virtual IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            
            // Zero and negative ids are treated as having no dependency and are skipped.
            if (ColorRangesDependancyId > 0)
                yield return ColorRangesDependancyId;

            if(IsPopupAssigned && AssignedPopupId != 0 && includeAssignedPopups)
            {
                var popup = AssignedPopupId.GetEntity<PopupProfile>();
                if (popup != null)
                {
                    // Passing false makes the popup report only its own filters without following
                    // its assigned popups, so expansion goes just one level deep.
                    foreach (var filterToImport in popup.Popup.GetFiltersToImport(false))
                        yield return filterToImport;
                }
            }

        }

        public StatCellContent WithFontOptions(Templatable<FontOptions> templatableFontOptions)
        {
            TemplatableFontOptions = templatableFontOptions;
            return this;
        }

        public StatCellContent Aligned(HorizontalAlignment horizontal, VerticalAlignment vertical)
        {
            HorizontalAlignment = horizontal;
            VerticalAlignment = vertical;
            return this;
        }

        /// <summary>
        /// A cell counts as default when no entity is bound to it (EntityId 0), whatever its
        /// styling.
        /// </summary>
        public virtual bool IsDefault()
        {
            return EntityId == 0;
        }
    }

    [ProtoContract]
    public class FilterContainer
    {
        [ProtoMember(1)]
        public int FilterId;
    }

    [ProtoContract]
    public class HandsContainer : ProtoObject, IFilterContainer, IHasFiltersToImport
    {

        [ProtoMember(1)]
        public int FilterId { get; set; }

        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            // Yields FilterId unconditionally, including zero, unlike the positive-only check in
            // StatCellContent.
            yield return FilterId;
        }
    }



    [ProtoContract]
    public partial class PreflopDiagramOptions : ProtoObject, IFilterContainer, IHasFiltersToImport
    {
        [ProtoMember(1)]
        public int SizeId;
        [ProtoMember(2)]
        public int FilterId { get; set; }

        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            yield return FilterId;
        }
    }

    public class PreflopDiagramSize : IComparable<PreflopDiagramSize>
    {
        public int Id;
        public double Edge;
        public bool MarginBetwwenCells;
        public bool ShowGridLines;
        public bool ShowCardMarkers;
        public bool ShowCellAbbreviations;
        public double CellAbbrFontSize;
        public FontWeight AbbreviationFontWeight;
        public double HandsCountFontSizeNormal;
        public double HandsCountFontSizeReduced;
        public bool ShowHandsCounts;
        public double CornerRadius;
        public int CompareTo(PreflopDiagramSize other)
        {
            // Sizes sort by Edge ascending. For example, Edge 10 compared with Edge 12 gives a
            // negative result, so 10 comes first. The other fields play no part in the ordering.
            return Edge.CompareTo(other.Edge);
        }
    }


    [ProtoContract]
    public class StatsTableCellOptions
    {
        [ProtoMember(1)]
        public int OnHoverContentId;
        [ProtoMember(2)]
        public List<ColorRange> ColorRanges;
        [ProtoMember(3)]
        public int StatDependancyId;
    }
}
