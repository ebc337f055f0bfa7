/*
 * Builds copies of hud editor cells, page items and filter containers in which every referenced
 * Filter is replaced by a new saved Filter derived from it, using the criteria or custom template
 * chosen in a MassCloneDialogResult. Cell cloning runs through CloneCells, which copies each cell,
 * swaps its filter id for a clone from CloneFilter and rebases the copies into a new StatsTable of
 * just the selected area. CloneFilter remembers source-to-clone id pairs in clonedFilters, so a
 * filter shared by several cells is cloned once per helper. The clone is built either by
 * CloneByCriteria or by CloneByCustomFilter, which overlays a template through
 * ImposeActionOnFilter and ImposeAction. SetDisplayOptions writes the same dialog criteria into
 * cell display options.
 */
using Common;
using Common.ObjectCopier;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Helper class cloning objects for mass clone operation in hud editor.
    /// </summary>
    public partial class MassCloneHelper
    {
        /// <summary>
        /// All ten position flags combined. A dialog position of zero or equal to this value means
        /// no position restriction, so neither filters nor display options are changed for it.
        /// </summary>
        private const Positions AnyPosition = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 |
            Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;

        /// <summary>
        /// Pairs of (source filter id, cloned filter id) recorded by CloneFilter. Lookups treat a
        /// missing pair as id 0, and later requests for the same source reuse the recorded clone.
        /// </summary>
        private List<Tuple<int, int>> clonedFilters;
        /// <summary>
        /// Filter repository that CloneFilter searches for same-named filters when overwriting is
        /// requested.
        /// </summary>
        private Repository<Filter> filterSource;

        /// <summary>
        /// Clones selected cells by creating cell copies and place them in free area.
        /// </summary>
        public void CloneSelectedCellsInserted(StatsTableViewModel vm, MassCloneDialogResult dialogResult)
        {
            // Cloned table is rebased to start at row 0 and column 0, so its RowCount equals the
            // height of the selection's bounding box.
            StatsTable newStatsTable = CloneCells(vm.SelectedCells.Select(x => x.GetModel()).ToList(), dialogResult);

            // First row below the lowest selected cell; e.g. cells covering rows 2–3 (Row 2,
            // RowSpan 2) give 4, so the copies go directly under the selection.
            int rowFrom = vm.SelectedCells.Max(x => x.Row + x.RowSpan);

            // One new row is inserted at rowFrom per cloned row, opening a free band for the
            // copies before any cell is placed.
            for (int rowOffset = 0; rowOffset < newStatsTable.RowCount; rowOffset++)
                vm.AddRow(rowFrom);

            // Copies keep the selection's left edge, so column offsets inside the clone are
            // shifted by the smallest selected column.
            int colTo = vm.SelectedCells.Min(x => x.Column);

            foreach (StatsTableCell cell in newStatsTable.Cells)
            {
                cell.Column += colTo;
                cell.Row += rowFrom;

                // The view model is created for the already shifted model cell. The trailing false
                // is passed straight to the view model constructor.
                vm.ReplaceCell(new StatsTableCellViewModel(vm, cell, vm.UndoRedoManager, false));
            }
        }

        public StatPageItemViewModel CloneSelectedCellsSeparate(StatPageItemViewModel vm, MassCloneDialogResult dialogResult)
        {
            if (vm == null)
                throw new ArgumentNullException(nameof(vm));

            if (dialogResult == null)
                throw new ArgumentNullException(nameof(dialogResult));

            // Display conditions are not applied per cell here (false). They are applied once to
            // the page item below instead.
            StatsTable statsTable = CloneCells(vm.Content.Cast<StatsTableViewModel>().SelectedCells.Select(x => x.GetModel()).ToList(), dialogResult, false);
            StatPageItem cell = vm.GetModel().CloneByProto();
            cell.Content = statsTable;

            // The copied page item keeps its width and height but is moved to the origin.
            cell.Bounds = new Rect(0, 0, cell.Bounds.Width, cell.Bounds.Height);

            // Both flags are required, matching the per-cell condition in CloneCells.
            if (dialogResult.ApplyDisplayConditions && dialogResult.CloneByParameters)
                SetDisplayOptions(cell.GetOrCreateDisplayOptions(), dialogResult);

            // The new view model shares the source's undo manager and parent.
            return StatPageItemViewModelFactory.GetViewModel(cell, vm.UndoRedoManager, vm.Parent);
        }

        /// <summary>
        /// Clone <see cref="IFilterContainer"/> by creating new <see cref="Filter"/> that base on
        /// <see cref="Filter"/> in original object.
        /// </summary>
        public T Clone<T>(T obj, MassCloneDialogResult dialogRes) where T : IFilterContainer
        {
            if (dialogRes == null)
                throw new ArgumentNullException(nameof(dialogRes));

            // The filter id is only replaced when it resolves to an existing Filter; otherwise the
            // copy keeps the original id.
            T cell = obj.CloneByProto();

            Filter filter = cell.FilterId.GetEntity<Filter>();

            if (filter != null)
                cell.FilterId = CloneFilter(filter, dialogRes).Id;

            return cell;
        }

        /// <summary>
        /// Clone <see cref="StatsTableCell"/>s that has <see cref="Filter"/> to new one and returns clones.
        /// </summary>
        /// <param name="cellsToClone"><see cref="StatsTableCell"/>s that will be cloned.</param>
        /// <param name="dialogRes">Filter cloning parameters.</param>
        /// <param name="applyDisplayOptions">Apply cloning parameters for the display conditions.</param>
        /// <returns>New <see cref="StatsTable"/> where cells also have <see cref="StatsTableCell.Content"/> as clones.</returns>
        public StatsTable CloneCells(List<StatsTableCell> cellsToClone, MassCloneDialogResult dialogRes, bool applyDisplayOptions = true)
        {
            if (dialogRes == null)
                throw new ArgumentNullException(nameof(dialogRes));

            // Bounding box of the selection, with exclusive right and bottom edges. E.g. cells at
            // column 2 (span 1) and column 4 (span 2) give colFrom 2 and colTo 6, so the new table
            // is 4 columns wide.
            int colFrom = int.MaxValue;
            int colTo = 0;
            int rowFrom = int.MaxValue;
            int rowTo = 0;

            foreach (var cell in cellsToClone)
            {
                if (cell.Column < colFrom)
                    colFrom = cell.Column;

                if (cell.Column + cell.ColumnSpan > colTo)
                    colTo = cell.Column + cell.ColumnSpan;

                if (cell.Row < rowFrom)
                    rowFrom = cell.Row;

                if (cell.Row + cell.RowSpan > rowTo)
                    rowTo = cell.Row + cell.RowSpan;
            }

            // Width and height passed to the table are the bounding box's span in columns and
            // rows.
            StatsTable cloned = new StatsTable(colTo - colFrom, rowTo - rowFrom);

            foreach (var cell in cellsToClone)
            {
                // Each cell is cloned in its own try block. A failing cell is logged as a warning
                // and the rest are still cloned, so the returned table may lack some cells.
                try
                {
                    var clone = cell.CloneByProto();

                    // The id is read from the clone's content when it is an IFilterContainer,
                    // otherwise from the original cell's content when it is an
                    // IMultiEntityContainer.
                    int? filterId = (clone.Content as IFilterContainer)?.FilterId ?? (cell.Content as IMultiEntityContainer)?.EntityId;

                    if (filterId != null)
                    {
                        Filter filterToClone = filterId.Value.GetEntity<Filter>();

                        if (filterToClone != null)
                        {
                            // Goes through CloneFilter so cells sharing one source filter end up
                            // pointing at the same clone.
                            int clonedFilterId = CloneFilter(filterToClone, dialogRes).Id;

                            // The cloned id is written back through whichever container interface
                            // the content implements. Content matching neither keeps its old
                            // reference.
                            if (clone.Content is IFilterContainer)
                                clone.Content.Cast<IFilterContainer>().FilterId = clonedFilterId;
                            else if (clone.Content is IMultiEntityContainer<Filter>)
                                clone.Content.Cast<IMultiEntityContainer<Filter>>().EntityId = clonedFilterId;
                        }
                    }

                    // Rebased against the bounding box so the top-left selected cell lands at row
                    // 0, column 0 of the new table.
                    clone.Row -= rowFrom;
                    clone.Column -= colFrom;

                    cloned.ReplaceCell(clone);

                    // Display options are applied after the cell is placed.
                    if (applyDisplayOptions && dialogRes.ApplyDisplayConditions && dialogRes.CloneByParameters)
                        SetDisplayOptions(clone.GetOrCreateDisplayOptions(), dialogRes);
                }
                catch (Exception exc)
                {
                    LogSessions.Editor.LogExceptionUnique("in MassCloneHelper.CloneCells", exc, null, Level.Warning);
                }
            }

            return cloned;
        }

        /// <summary>
        /// Returned <paramref name="displayOptions"/> are modified by parameters in <paramref name="dialogRes"/>.
        /// </summary>
        public DisplayOptions SetDisplayOptions(DisplayOptions displayOptions, MassCloneDialogResult dialogRes)
        {
            // Each block only writes a value when the dialog's value differs from its unrestricted
            // default. Existing display options are otherwise left untouched.
            if (!dialogRes.PlayersCount.IsFrom2To10)
            {
                // Copies of the dialog ranges are stored, so later edits to the dialog do not
                // change these options.
                displayOptions.InitialPlayersRange = dialogRes.PlayersCount.Clone();
            }

            // The dialog's villain position is written to HerosPosition below, while the player
            // position goes to Position.
            if (dialogRes.PlayerPosition > 0 && dialogRes.PlayerPosition != AnyPosition)
                displayOptions.Position = dialogRes.PlayerPosition;

            if (dialogRes.VillainPosition > 0 && dialogRes.VillainPosition != AnyPosition)
                displayOptions.HerosPosition = dialogRes.VillainPosition;

            if (!dialogRes.EffStackOnFirstActionRange.IsZeroToInf)
            {
                // IsEffStackAmongVpiped selects which pair of fields gets the range and its
                // big-blind flag; the other pair is left as it was.
                if (dialogRes.IsEffStackAmongVpiped)
                {
                    displayOptions.EffStackOnFirstActionAmongVpipedRange = dialogRes.EffStackOnFirstActionRange.Clone();
                    displayOptions.IsEffStackOnFirstActionAmongVpipedInBB = dialogRes.IsStacksizeInBB;
                }
                else
                {
                    displayOptions.EffStackOnFirstActionRange = dialogRes.EffStackOnFirstActionRange.Clone();
                    displayOptions.IsEffStackOnFirstActionInBB = dialogRes.IsStacksizeInBB;
                }
            }

            return displayOptions;
        }

        /// <summary>
        /// Clone filter into cell's <see cref="IFilterContainer"/>.
        /// </summary>
        public Filter CloneFilter(Filter filter, MassCloneDialogResult dialogRes)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));

            // Returns 0 when this source filter has not been cloned yet by this helper.
            int filterId = clonedFilters.FirstOrDefault(x => x.Item1 == filter.Id)?.Item2 ?? 0;

            Tuple<int, int> sourceClon;

            // A source already cloned earlier returns the stored clone, so repeated calls create
            // no duplicates.
            if (filterId != 0)
                return filterId.GetFilter();

            // The new name comes from dialogRes.GetNewFilterName applied to the source filter's
            // name, in both branches.
            var clon = dialogRes.CloneByCustomFilter ? 
                CloneByCustomFilter(filter, dialogRes.CustomFilter, dialogRes.GetNewFilterName(filter.Name)) : 
                CloneByCriteria(filter, dialogRes.PlayerPosition, dialogRes.VillainPosition, dialogRes.EffStackOnFirstActionRange, dialogRes.IsStacksizeInBB, dialogRes.IsEffStackAmongVpiped, dialogRes.PlayersCount, dialogRes.GetNewFilterName(filter.Name));
            // The pair is recorded before saving, so later calls within the same operation find
            // this clone.
            clonedFilters.Add(new Tuple<int, int>(filter.Id, clon.Id));
            clon.SaveEntity();

            if (dialogRes.OverwriteExistingFiltersWithSameName)
            {
                // Every other filter in the repository with the clone's name is a target. The list
                // is materialised first because Overwrite changes the repository being enumerated.
                foreach (Filter filterInRep in filterSource.ListObjects.Where(x => x.Name == clon.Name && !(clon == x)).ToList())
                {
                    // When a match is found, the recorded pair is redirected to the overwritten
                    // filter's id. Later lookups for this source then return that id instead of
                    // the saved clone's id.
                    if ((sourceClon = clonedFilters.FirstOrDefault(x => x.Item2 == clon.Id)) != null)
                    {
                        clonedFilters.Remove(sourceClon);
                        clonedFilters.Add(new Tuple<int, int>(sourceClon.Item1, filterInRep.Id));
                    }

                    filterSource.Overwrite(clon, filterInRep);
                }
            }

            return clon;
        }

        /// <summary>
        /// Create clone of <paramref name="filterToClone"/> with new parameters.
        /// </summary>
        /// <param name="filterToClone">Source filter.</param>
        /// <param name="playerPosition">Hero position. All positions combined mean any position.</param> 
        /// <param name="villainPosition">Villain (opposing player) position. All positions combined mean any position.</param>
        /// <param name="playerEffStacksize">Zero to infinity means any stacksize of player.</param>
        /// <param name="isEffStackInBB">Is stacksize display option in big blinds.</param>
        /// <param name="isEffStackAmongVpiped">Effective stacksize is counted among playing opponents.</param>
        /// <param name="playersCount">Players count in filter, 2 to 10 means any player count.</param>
        /// <param name="newFilterName">New filter name.</param>
        public Filter CloneByCriteria(Filter filterToClone, Positions playerPosition, Positions villainPosition, Range playerEffStacksize, bool isEffStackInBB, bool isEffStackAmongVpiped, Range playersCount, string newFilterName)
        {
            if (filterToClone == null)
                throw new ArgumentNullException(nameof(filterToClone));

            // The copy is made through the workflow's Filter factory under the new name. The third
            // argument false is passed through unchanged.
            var filterClone = Workflow.Get<Factory<Filter>>().CloneObject(newFilterName, filterToClone, false);

            if (playerPosition > 0 && playerPosition != AnyPosition)
            {
                // The hero position restriction is stored as a hand option holding the flags as a
                // number.
                filterClone.HandOptions.AddOrSet<HandOptionParameters, double>(HandOptionParameters.PlayersPosition, (int)playerPosition);

                // Hero preflop actions are widened to all positions, so only the hand option above
                // restricts where the hero sits.
                filterClone.GetAllActions(Streets.Preflop).Where(x => x.IsPlayersAction).
                    ForEach(x => x.Positions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 |
                        Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB);
            }

            if (villainPosition > 0 && villainPosition != AnyPosition)
            {
                // Every non-hero preflop action is restricted to the chosen villain position.
                filterClone.GetAllActions(Streets.Preflop).Where(x => !x.IsPlayersAction).
                    ForEach(x => x.Positions = villainPosition);
            }

            if (!playerEffStacksize.IsZeroToInf)
            {
                // Bounds are written only to the hero's first actions. The NotNull call drops null
                // entries before the loop.
                foreach (var action in filterClone.GetFirstActions(x => x.IsPlayersAction).NotNull())
                {
                    // Parameter key is chosen by two flags: among-VPIPed or not, and big blinds or
                    // the M variant. An infinite upper bound or a left bound near zero leaves that
                    // side unset. E.g. range 0–20 in BB writes only EffStacksizeInBBRight = 20.
                    if (!double.IsPositiveInfinity(playerEffStacksize.Right))
                        action.Pars.AddOrSet(isEffStackAmongVpiped ?
                            (isEffStackInBB ? ActionParameters.EffStacksizeAmongVpipedInBBRight : ActionParameters.EffStacksizeAmongVpipedInMRight) :
                            (isEffStackInBB ? ActionParameters.EffStacksizeInBBRight : ActionParameters.EffStacksizeInMRight), playerEffStacksize.Right);

                    if (!playerEffStacksize.Left.IsAlmostZero(0.00001))
                        action.Pars.AddOrSet(isEffStackAmongVpiped ?
                            (isEffStackInBB ? ActionParameters.EffStacksizeAmongVpipedInBBLeft : ActionParameters.EffStacksizeAmongVpipedInMLeft) :
                            (isEffStackInBB ? ActionParameters.EffStacksizeInBBLeft : ActionParameters.EffStacksizeInMLeft), playerEffStacksize.Left);
                }
            }

            // Only the bounds that differ from 2 and 10 are written. E.g. range 3–6 sets
            // PlayersInHandLeft 3 and PlayersInHandRight 6, while range 2–6 sets only the right
            // bound 6.
            if (!playersCount.IsFrom2To10)
            {
                if (!playersCount.Left.IsAlmostEqual(2, 0.000001))
                    filterClone.HandOptions.AddOrSet<HandOptionParameters, double>(HandOptionParameters.PlayersInHandLeft, playersCount.Left.RoundDeviation());

                if (playersCount.Right < 9.999999)
                    filterClone.HandOptions.AddOrSet<HandOptionParameters, double>(HandOptionParameters.PlayersInHandRight, playersCount.Right.RoundDeviation());
            }

            return filterClone;
        }

        private Filter CloneByCustomFilter(Filter filterToClone, Filter template, string newFilterName)
        {
            if (filterToClone == null)
                throw new ArgumentNullException(nameof(filterToClone));

            if (template == null)
                throw new ArgumentNullException(nameof(template));

            // Unlike CloneByCriteria, the factory is called without the third argument. The
            // template is then laid over the copy.
            var filtr = Workflow.Get<Factory<Filter>>().CloneObject(newFilterName, filterToClone);
            ImposeActionOnFilter(filtr, template);

            return filtr;
        }

        /// <summary>
        /// Replace all matched actions in <paramref name="filter"/> with <paramref name="template"/> ones.
        /// </summary>
        public Filter ImposeActionOnFilter(Filter filter, Filter template)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));

            if (template == null)
                throw new ArgumentNullException(nameof(template));

            // Works on a proto copy of the template, so rows and actions moved into the filter are
            // not objects of the caller's template.
            template = new ObjectCopierProto().Clone(template);

            foreach (StreetFilterOptions street in template.Streets)
            {
                if (street.ActionRows.Count > 0)
                {
                    var rws = street.ActionRows;
                    var rws2 = filter.GetOrCreateStreetOptions(street.Street).ActionRows;

                    // Rows are matched by index. An existing row at the same index gets its
                    // actions overlaid, and template rows beyond the filter's row count are
                    // appended whole.
                    foreach (ActionRow rw in rws)
                    {
                        int index = rws.IndexOf(rw);

                        if (rws2.Count > index)
                        {
                            ImposeAction(rw.Actions, rws2.ElementAt(index).Actions);
                        }
                        else
                        {
                            rws2.Add(rw);
                        }
                    }
                }

                // Street details are checked even for streets whose template has no action rows,
                // and non-default details replace the filter's details.
                if (street.StreetDetails != null && !street.StreetDetails.IsDefault())
                    filter.GetOrCreateStreetOptions(street.Street).StreetDetails = street.StreetDetails;
            }

            // Hand options are merged key by key with template values winning. Keys the template
            // lacks stay as they are.
            if (!template.IsHandOptionsDefault())
                template.HandOptions.ForEach(x => filter.HandOptions.AddOrSet(x.Key, x.Value));

            if (!template.HandStregth.IsDefalut())
                filter.HandStregth = template.HandStregth;

            return filter;
        }

        /// <summary>
        /// Replace all matched actions in <paramref name="actionsInFilter"/> with <paramref name="actionsTemplate"/> ones.
        /// </summary>
        public void ImposeAction(List<ActionInFilter> actionsTemplate, List<ActionInFilter> actionsInFilter)
        {
            // Actions are matched by index. E.g. a template of 3 actions over a filter row of 2
            // replaces both existing actions and appends the third, while filter actions beyond
            // the template's count are kept.
            foreach (ActionInFilter action in actionsTemplate)
            {
                var index = actionsTemplate.IndexOf(action);

                if (actionsInFilter.Count > index)
                {
                    actionsInFilter.RemoveAt(index);
                    actionsInFilter.Insert(index, action);
                }
                else
                {
                    actionsInFilter.Add(action);
                }
            }
        }
    }
}
