/*
 * Lists the hands behind a statistics cell in a HandListView capped at _maxSize. GetRootView fills
 * the list once, either from preflop diagram data when _didPreflopFold is set or from deduplicated
 * postflop hand ids. Afterwards, OnFilterStatDataChanged queues the last hand id of the current
 * stat data in _handsIds and sets RequiresUpdate. UpdateRootView then loads the queued hands from
 * the database, skips any already listed, inserts them at the top and empties the queue.
 * UpdateRootView expects the HandListView from GetRootView, whose DataContext is a
 * HandViewsLazyCollection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

using Common;

using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;

#nullable enable

namespace ZenreVex.DataView;

public partial class HandsContainerViewLogical : FrameworkElementLogical
{
    private readonly StatisticsViewData _statData;
    private readonly StatisticsViewContext _ctx;
    private readonly Size _maxSize;
    private readonly Filter? _filter;
    private readonly bool _didPreflopFold;
    private readonly bool? _weMeet;
    private readonly List<int> _handsIds = new List<int>();
    private const int MAX_HANDS_TO_SHOW = 500;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFilterStatDataChanged()
    {
        if (_filter == null)
            return;

        // Only the last entry of the matching diagram list is taken; a null anywhere in the chain
        // leaves handId null, and nothing is queued.
        var handId = _filter.IsPreflopFilter()
            ? _statData.StatData?.PreflopDiagramData?.PreflopCellDatas?.Last().HandId
            : _statData.StatData?.PostflopDiagramData?.HandsIds?.Last().HandId;

        if (handId == null)
            return;

        _handsIds.Add(handId.Value);
        RequiresUpdate = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override FrameworkElement UpdateRootView(FrameworkElement rootView)
    {
        var handList = (HandViewsLazyCollection)((HandListView)rootView).DataContext;

        // Ids whose hand is already in the list are filtered out before the database load, so a
        // hand is not shown twice.
        using var enumerator =
            _handsIds.Where(x => !handList.Any(y => y.Hand.IdInDatabase == x)).ToHandsFromDatabase(true, true).GetEnumerator();

        while (enumerator.MoveNext())
        {
            var hand = enumerator.Current;

            // A postflop hand gets the group of the last postflop entry with its id; a preflop
            // hand gets no group.
            var group = !_filter.IsPreflopFilter()
                ? _statData.StatData?.PostflopDiagramData.HandsIds
                    ?.Last(x => x.HandId == hand.IdInDatabase).FilterGroupId.Cast<int>().GetEntity<FilterGroup>()
                : null;

            // Each hand is inserted at index 0, so with several queued hands the one enumerated
            // last ends up on top.
            handList.Insert(0, new HandViewProps
            {
                Hand = hand,
                PlayerInFocus = _statData.Nickname,
                Group = group
            }.WithReplayerHandListProvider(handList));
        }

        // Clearing after the inserts stops the same ids from being processed on the next update.
        _handsIds.Clear();

        return (HandListView)rootView;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override FrameworkElement GetRootView()
    {
        HandListView? handListView = null;

        if (_statData.StatData != null && _filter != null)
        {
            // The preflop source returns all hand ids filtered by _weMeet and needs the player and
            // note groups for each entry.
            if (_didPreflopFold && _statData.StatData.PreflopDiagramData != null)
            {
                var ids = _statData.StatData?.PreflopDiagramData.GetHandsIdsAll(_weMeet);
                handListView = HandListView.Create(HandIdViewProps.FromHandIds(ids, x => x
                    .Player(_statData.Player.Nickname)
                    .NoteGroups(_ctx.NoteGroups)));
            }
            else if (!_didPreflopFold && _statData.StatData.PostflopDiagramData?.HandsIds != null)
            {
                // DistinctBy keyed on HandId keeps a single entry per hand, even when it appears
                // under several filter groups.
                handListView = HandListView.Create(
                    _statData.StatData.PostflopDiagramData.HandsIds.DistinctBy(x => x.HandId, x => x.HandId)
                        .Select(ToDataModel).ToList());
            }
        }

        // Without stat data, a filter or the chosen diagram data, an empty list view is used; the
        // size caps are applied in every case.
        var view = this.SetProperties(handListView ?? new HandListView());
        view.MaxWidth = _maxSize.Width;
        view.MaxHeight = _maxSize.Height;
        return view;

        HandIdViewProps ToDataModel(PostflopCellHandData x)
        {
            // The stored FilterGroupId is converted to its long form before the FilterGroup entity
            // is looked up.
            return new HandIdViewPropsBuilder(x.HandId)
                .Player(_statData.Nickname)
                .Group(IdExtentions.GetFilterGroupLongId(x.FilterGroupId).GetEntity<FilterGroup>())
                .NoteGroups(_ctx.NoteGroups)
                .Build();
        }
    }
}
