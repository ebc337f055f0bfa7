using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;
using ZenreVex.Model;

namespace ZenreVex.DataView
{
    public partial class PostflopDiagramLargeView
    {
        /// <summary>
        /// The diagram large: a row per filter group with hands (its abbreviation, a bar of its share, hands count
        /// and percent), the group's row highlighted, then the given hands below.
        /// </summary>
        public PostflopDiagramLargeView(PostflopDiagramDataProxy diagramData, IFocusedPlayerProvider focusedPlayerProvider, List<NoteGroup> noteGroups,
            StatisticsViewContext context, IEnumerable<HandViewProps> hands, int filterId)
        {
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(LargeColWidth) });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var filter = filterId == 0 ? null : filterId.GetEntity<Filter>();
            int row = 0;
            if (filter != null)
            {
                RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                this.AddChild(new TextBlock { Text = filter.Name }.WithFontOptions(Fonts), 0, row, 2, 3);
                row++;
            }

            var groups = diagramData?.ListCellDataProxies?.Where(x => x.HitedHandsCount > 0).ToList() ?? new List<PostflopDiagramCellDataProxy>();
            var handsList = hands?.ToList() ?? new List<HandViewProps>();
            var shownGroupIds = new HashSet<int>(handsList.Where(x => x.Group != null).Select(x => x.Group.Id));

            foreach (var group in groups)
            {
                RowDefinitions.Add(new RowDefinition { Height = new GridLength(LargeRowHeight + 4) });
                double share = diagramData.TotalHands == 0 ? 0 : (double)group.HitedHandsCount / diagramData.TotalHands;

                if (shownGroupIds.Count > 0 && shownGroupIds.Contains(group.FilterGroupId))
                    this.AddChild(new Border { Background = NormalHighlight }, 0, row, 0, 3);

                this.AddChild(new TextBlock { Text = group.FilterGroup?.Abbreviation }.WithFontOptions(Fonts).AlignLeftCenter(), 0, row, 2);
                this.AddChild(new Border
                {
                    Width = LargeColWidth * share,
                    Height = LargeRowHeight,
                    Background = BrushCache.Default.GetBrush(group.FilterGroup?.Color ?? "Gray")
                }.AlignLeftCenter(), 1, row, 2);
                this.AddChild(new TextBlock
                {
                    Text = group.HitedHandsCount.ToString(CultureInfo.InvariantCulture) + " (" + ((int)System.Math.Round(share * 100)).ToString(CultureInfo.InvariantCulture) + "%)"
                }.WithFontOptions(Fonts).AlignLeftCenter(), 2, row, 2);
                row++;
            }

            if (handsList.Count == 0)
                return;

            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            this.AddChild(HandListView.Create(handsList).RestrictHeight(), 0, row, 0, 3).WithMargin(0, 8, 0, 0);
        }
    }
}
