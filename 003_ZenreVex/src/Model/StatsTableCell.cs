/*
 * Describes one cell of a stats table grid: its position and span, background, border, padding,
 * alignment, display options and a content object of varying type, all serialized with
 * protobuf-net under fixed member tags. Most members test Content against content interfaces and
 * delegate to it, so how the cell behaves depends on the content it holds. SetStat and SetFilter
 * swap the content for stat content while carrying over font and alignment settings. The import
 * and display-filter enumerators merge ids from DisplayOptions and Content for callers that gather
 * a cell's dependencies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Model.Interfaces;
using JetBrains.Annotations;
using ProtoBuf;

namespace ZenreVex.Model
{
	[ProtoContract]
	public partial class StatsTableCell : IHasIsDefault, IHasFiltersToImport, IHasDisplayFilters, IHasRequiredStatsToImport
	{
		/// <summary>
		/// Protobuf tag numbers identify each field in stored data, so changing an existing tag
		/// stops previously saved cells from reading back correctly.
		/// </summary>
		[ProtoMember(1)]
		public int Row;

		[ProtoMember(2)]
		public int Column;

		[ProtoMember(3)]
		public int RowSpan;

		[ProtoMember(4)]
		public int ColumnSpan;

		[ProtoMember(5)]
		public Templatable<CellBackground> Background;

		[ProtoMember(6)]
		public SerializableThickness BorderThickness;

		[ProtoMember(8)]
		public ProtoObject Content;

		[ProtoMember(11)]
		public Templatable<BorderOptions> Border;

		[ProtoMember(13)]
		public DisplayOptions DisplayOptions;

		[ProtoMember(14)]
		public SerializableThickness Padding;

		[ProtoMember(15)]
		public HorizontalAlignment HorizontalAlignment;

		[ProtoMember(16)]
		public VerticalAlignment VerticalAlignment;

		[ProtoMember(17)]
		public bool IsDisplayOptionsHidden;

		public static StatsTableCell Default = new StatsTableCell();

		public TextCellContent TextContent => Content as TextCellContent;

		public bool IsTextual => Content is TextCellContent;

		/// <summary>
		/// Gives 0 when the content cannot hold a popup or has none assigned, so 0 means no popup.
		/// </summary>
		public int AssignedPopupId => Content is IPopupAssignable popupAssignable && popupAssignable.IsPopupAssigned ? popupAssignable.AssignedPopupId : 0;

		/// <summary>
		/// Content that is a filter container wins; otherwise multi-entity filter content supplies
		/// its entity id, and any other content gives null.
		/// </summary>
		public int? ContentFilterId => Content is IFilterContainer filterContainer ? filterContainer.FilterId : (Content as IMultiEntityContainer<Filter>)?.EntityId;

		public int? ContentExpressionStatId => (Content as IMultiEntityContainer<ExpressionStat>)?.EntityId;

		public bool ContainsValidFilter
		{
			get
			{
				var filterId = ContentFilterId;
				// A null id makes the comparison false instead of throwing, so cells without
				// filter content report false.
				return filterId?.IsValidEntityId<Filter>() == true;
			}
		}

		public bool ContainsValidExpressionStat
		{
			get
			{
				var filterId = ContentExpressionStatId;
				return filterId?.IsValidEntityId<ExpressionStat>() == true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StatsTableCell SetFilter(int filterId)
		{
			return SetStat<Filter>(filterId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StatsTableCell SetStat<T>(int statId)
			where T : MultiEntity
		{
			// The old content is kept so its alignment can be copied after Content is replaced
			// below; font options are likewise read from Content before that assignment.
			var tmpObject = Content;

			var cellContent = new StatCellContent<T>(statId)
				.WithFontOptions((Content as IHasTemplatableFontOptions)?.TemplatableFontOptions);

			if (tmpObject is IAlignable alignable)
			{
				cellContent.Aligned(alignable.HorizontalAlignment, alignable.VerticalAlignment);
			}

			Content = cellContent;

			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RequiresBorder()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDefault()
		{
			// A background alone marks the cell as customized, while the border counts only when
			// both a non-default thickness and border options are set.
			if (Background != null || (!BorderThickness.IsDefault() && Border != null))
			{
				return false;
			}

			if (Content == null)
			{
				return true;
			}

			// Content that cannot report its own default state counts as non-default.
			return Content is IHasIsDefault hasIsDefault && hasIsDefault.IsDefault();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsContentDefault()
		{
			return (Content == null) || ((Content is IHasIsDefault hasIsDefault) && hasIsDefault.IsDefault());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DisplayOptions GetOrCreateDisplayOptions()
		{
			// The options are created on first use and stored on the cell, so later calls return
			// and edit the same instance.
			if (DisplayOptions == null)
			{
				DisplayOptions = new DisplayOptions();
			}

			return DisplayOptions;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return $"{Column},{Row},{ColumnSpan},{RowSpan},{Content}";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<int> GetDisplayFiltersIds()
		{
			// The iterator runs lazily, so DisplayOptions is read when enumeration starts, not
			// when the method is called.
			if (DisplayOptions != null)
			{
				foreach (var id in DisplayOptions.GetDisplayFiltersIds())
				{
					yield return id;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
		{
			// Display-option ids come first, then content ids; ids found in both places are
			// yielded twice.
			if (DisplayOptions != null)
			{
				foreach (var id in DisplayOptions.GetFiltersToImport(includeAssignedPopups))
				{
					yield return id;
				}
			}

			if (Content is IHasFiltersToImport hasFiltersToImport)
			{
				foreach (var id in hasFiltersToImport.GetFiltersToImport(includeAssignedPopups))
				{
					yield return id;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Intersects([NotNull] StatsTableCell cell)
		{
			return Intersects(cell.Column, cell.Row, cell.ColumnSpan, cell.RowSpan);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Intersects(int column, int row, int columnSpan = 1, int rowSpan = 1)
		{
			// For a single position, the point is checked against the cell's inclusive range. For
			// a cell at column 2 with ColumnSpan 3, columns 2 to 4 match, and column 5 fails
			// because 5 > 2 + 3 - 1.
			if (columnSpan == 1 && rowSpan == 1)
			{
				if (Column > column)
				{
					return false;
				}

				if (column > Column + ColumnSpan - 1)
				{
					return false;
				}

				if (Row > row)
				{
					return false;
				}

				return row <= Row + RowSpan - 1;
			}

			// Spanned queries compare the two areas as rectangles through OverlayedBy, with column
			// as X and row as Y.
			return new Rect(column, row, columnSpan, rowSpan).OverlayedBy(new Rect(Column, Row, ColumnSpan, RowSpan));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetFontOptionsTemplate([NotNull] Template<FontOptions> template)
		{
			if (template == null)
			{
				throw new ArgumentNullException(nameof(template));
			}

			// Content without templatable font options is left unchanged, so for such cells the
			// call does nothing after the null check.
			if (Content is IHasTemplatableFontOptions contentWithFont)
			{
				contentWithFont.TemplatableFontOptions = new Templatable<FontOptions>(template.Id);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetBackgroundTemplate([NotNull] Template<CellBackground> template)
		{
			if (template == null)
			{
				throw new ArgumentNullException(nameof(template));
			}

			// Only the template id is stored, so the cell refers to the template rather than
			// copying its values.
			Background = new Templatable<CellBackground>(template.Id);
		}

		public FontOptions FontOptions => (Content as IHasFontOptions)?.FontOptions;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<RequiredStats> GetRequiredStatsToImport()
		{
			// Content without required stats gives an empty sequence rather than null.
			return Content is IHasRequiredStatsToImport hasRequiredStatsToImport ? hasRequiredStatsToImport.GetRequiredStatsToImport() : Enumerable.Empty<RequiredStats>();
		}
	}
}
