/*
 * Maps an action filter model to bindable state for a view and back again. SetModel builds one
 * selectable row for each entry in the helper catalogs and marks a row selected when the model
 * already holds that value; it then copies the street, player-count and last-action values.
 * GetModel writes the selected rows and those values back into the model it is given. SetModel
 * must run before GetModel, because the row lists are null until it does. ToFilterCells lazily
 * yields one titled cell for each active part of a filter, and each cell carries a delegate that
 * resets just that part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public partial class ReportHandDataActionFilterViewModel : ViewModelBase<ReportHandDataActionFilter>
    {
        #region Filters List

        /// <summary>
        /// A new list is built on every read, so a caller that changes it leaves later reads
        /// untouched; the elements are nullable to match AllInStreet and LastStreet.
        /// </summary>
        public List<Streets?> AvailableStreets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => new List<Streets?> {Streets.Preflop, Streets.Flop, Streets.Turn, Streets.River};
        }

        /// <summary>
        /// Like AvailableStreets, a new three-entry list is built on every read.
        /// </summary>
        public List<PlayersCountOnFlop?> AvailablePlayerCounts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => new List<PlayersCountOnFlop?>
            {
                Poker.PlayersCountOnFlop.Two, Poker.PlayersCountOnFlop.Three, Poker.PlayersCountOnFlop.FourOrMore
            };
        }

        private Streets? allInStreet;

        /// <summary>
        /// Null means the street is not constrained; once GetModel writes null back, ToFilterCells
        /// yields no cell for it.
        /// </summary>
        public Streets? AllInStreet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => allInStreet;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                allInStreet = value;
                // This raises a notification on every assignment, including one that repeats the
                // current value; the same holds for every setter in this class.
                RaisePropertyChanged();
            }
        }
        
        private Streets? lastStreet;

        public Streets? LastStreet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => lastStreet;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lastStreet = value;
                RaisePropertyChanged();
            }
        }

        private PlayersCountOnFlop? playersCountOnFlop;

        public PlayersCountOnFlop? PlayersCountOnFlop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => playersCountOnFlop;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                playersCountOnFlop = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Action Rows And Facing

        /// <summary>
        /// Null until SetModel runs, so GetModel and any binding that reads it before then gets
        /// null.
        /// </summary>
        private List<PreflopActionRowViewModel> preflopActionRows;

        public List<PreflopActionRowViewModel> PreflopActionRows
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => preflopActionRows;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                preflopActionRows = value;
                RaisePropertyChanged();
            }
        }


        private List<PostflopActionRowViewModel> flopActionRows;

        public List<PostflopActionRowViewModel> FlopActionRows
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => flopActionRows;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                flopActionRows = value;
                RaisePropertyChanged();
            }
        }


        private List<PostflopActionRowViewModel> turnActionRows;

        public List<PostflopActionRowViewModel> TurnActionRows
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => turnActionRows;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                turnActionRows = value;
                RaisePropertyChanged();
            }
        }


        private List<PostflopActionRowViewModel> riverActionRows;

        public List<PostflopActionRowViewModel> RiverActionRows
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => riverActionRows;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                riverActionRows = value;
                RaisePropertyChanged();
            }
        }
        
        
        private List<PreflopActionFacingViewModel> preflopActionFacing;

        public List<PreflopActionFacingViewModel> PreflopActionFacing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => preflopActionFacing;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                preflopActionFacing = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region IsLastAction Booleans


        /// <summary>
        /// In ToFilterCells, false adds a trailing "+" to the preflop cell title and true adds
        /// nothing; the other three street flags work the same way.
        /// </summary>
        private bool isLastPlayersActionOnStreetPreflop;

        public bool IsLastPlayersActionOnStreetPreflop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isLastPlayersActionOnStreetPreflop;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isLastPlayersActionOnStreetPreflop = value;
                RaisePropertyChanged();
            }
        }

        private bool isLastPlayersActionOnStreetFlop;

        public bool IsLastPlayersActionOnStreetFlop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isLastPlayersActionOnStreetFlop;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isLastPlayersActionOnStreetFlop = value;
                RaisePropertyChanged();
            }
        }

        private bool isLastPlayersActionOnStreetTurn;

        public bool IsLastPlayersActionOnStreetTurn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isLastPlayersActionOnStreetTurn;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isLastPlayersActionOnStreetTurn = value;
                RaisePropertyChanged();
            }
        }

        private bool isLastPlayersActionOnStreetRiver;

        public bool IsLastPlayersActionOnStreetRiver
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isLastPlayersActionOnStreetRiver;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isLastPlayersActionOnStreetRiver = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Called once. Load all lists (Facing, Action Rows) sets true there are in filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(ReportHandDataActionFilter model)
        {
            // Only values in the helper sequence get a row, so any value the model holds outside
            // it has no row, and a later GetModel drops it.
            PreflopActionFacing = PreflopActionFacingHelper.AllPreflopActionFacingExceptOther
                .ToList(x => new PreflopActionFacingViewModel(x, model.PreflopActionFacing.Contains(x)));

            PreflopActionRows = ActionRowsHelper.AvailablePreflopRowsExceptNone.ToList(x =>
                new PreflopActionRowViewModel(x, model.PreflopActionRows.Contains(x)));

            // The lists are assigned empty and filled afterwards, so their change notifications
            // fire while they are still empty; the Add calls below go through List and raise
            // nothing.
            FlopActionRows = new List<PostflopActionRowViewModel>();
            TurnActionRows = new List<PostflopActionRowViewModel>();
            RiverActionRows = new List<PostflopActionRowViewModel>();

            // One loop feeds all three streets from the same sequence, so the flop, turn and river
            // lists always have the same length and order, and each row's selection comes from its
            // own street's list in the model.
            foreach (var action in ActionRowsHelper.AvailablePostflopRowsExceptNone)
            {
                FlopActionRows.Add(
                    new PostflopActionRowViewModel(action, model.FlopActionRows.Contains(action)));
                TurnActionRows.Add(
                    new PostflopActionRowViewModel(action, model.TurnActionRows.Contains(action)));
                RiverActionRows.Add(
                    new PostflopActionRowViewModel(action, model.RiverActionRows.Contains(action)));
            }

            // The scalar values are copied last, through the notifying setters.
            AllInStreet = model.AllInStreet;
            LastStreet = model.LastStreet;
            PlayersCountOnFlop = model.PlayersCountOnFlop;
            IsLastPlayersActionOnStreetPreflop = model.IsLastPlayersActionOnStreetPreflop;
            IsLastPlayersActionOnStreetFlop = model.IsLastPlayersActionOnStreetFlop;
            IsLastPlayersActionOnStreetTurn = model.IsLastPlayersActionOnStreetTurn;
            IsLastPlayersActionOnStreetRiver = model.IsLastPlayersActionOnStreetRiver;
        }

        /// <summary>
        /// Get model from VIEW.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ReportHandDataActionFilter GetModel(ReportHandDataActionFilter model)
        {
            // The result follows row order, not the model's earlier order: if the model held [B,
            // A] and the rows run A, B with both still selected, it gets [A, B]; an unselected row
            // is left out.
            model.PreflopActionFacing = PreflopActionFacing.Where(x => x.IsSelected).ToList(x => x.Action);
            model.PreflopActionRows = PreflopActionRows.Where(x => x.IsSelected).ToList(x => x.Row);
            model.FlopActionRows = FlopActionRows.Where(x => x.IsSelected).ToList(x => x.Row);
            model.TurnActionRows = TurnActionRows.Where(x => x.IsSelected).ToList(x => x.Row);
            model.RiverActionRows = RiverActionRows.Where(x => x.IsSelected).ToList(x => x.Row);

            // The same model instance is changed in place and returned, so the caller's object and
            // the return value are one object.
            model.AllInStreet = AllInStreet;
            model.LastStreet = LastStreet;
            model.PlayersCountOnFlop = PlayersCountOnFlop;
            model.IsLastPlayersActionOnStreetPreflop = IsLastPlayersActionOnStreetPreflop;
            model.IsLastPlayersActionOnStreetFlop = IsLastPlayersActionOnStreetFlop;
            model.IsLastPlayersActionOnStreetTurn = IsLastPlayersActionOnStreetTurn;
            model.IsLastPlayersActionOnStreetRiver = IsLastPlayersActionOnStreetRiver;

            return model;
        }

        /// <summary>
        /// Make list of ViewModel Cells with name of active (non default) filters. Use this name of filter as title and
        /// Knows how to nullify itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ReportFilterCellViewModel> ToFilterCells(ReportHandDataActionFilter filter)
        {
            // Each check reads the filter that is passed in, and because this is an iterator
            // nothing runs until enumeration; there are at most eight cells, one for each list
            // that is not empty and each value that is not null.
            if (filter.PreflopActionFacing.Count > 0)
                yield return new ReportFilterCellViewModel(
                    $"{Properties.Poker.PreflopActionFacing}: {filter.PreflopActionFacing.AggregateToStr(x => PropertiesHelper<Properties.Poker>.GetValue(x.ToString()), ",")}",
                    x => { x.ReportHandDataFilter.ActionFilter.PreflopActionFacing = new List<PreflopActionFacing>(); });

            if (filter.PreflopActionRows.Count > 0)
                yield return new ReportFilterCellViewModel(
                    $"{Properties.Poker.Preflop}: {filter.PreflopActionRows.AggregateToStr(x => x.ToString(), ",")}{(IsLastPlayersActionOnStreetPreflop ? null : "+")}",
                    x => { x.ReportHandDataFilter.ActionFilter.PreflopActionRows = new List<PreflopActionRows>(); });

            if (filter.FlopActionRows.Count > 0)
                yield return new ReportFilterCellViewModel(
                    $"{Properties.Poker.Flop}: {filter.FlopActionRows.AggregateToStr(x => x.ToString(), ",")}{(IsLastPlayersActionOnStreetFlop ? null : "+")}",
                    x => { x.ReportHandDataFilter.ActionFilter.FlopActionRows = new List<PostflopActionRows>(); });

            if (filter.TurnActionRows.Count > 0)
                yield return new ReportFilterCellViewModel(
                    $"{Properties.Poker.Turn}: {filter.TurnActionRows.AggregateToStr(x => x.ToString(), ",")}{(IsLastPlayersActionOnStreetTurn ? null : "+")}",
                    x => { x.ReportHandDataFilter.ActionFilter.TurnActionRows = new List<PostflopActionRows>(); });

            if (filter.RiverActionRows.Count > 0)
                yield return new ReportFilterCellViewModel(
                    $"{Properties.Poker.River}: {filter.RiverActionRows.AggregateToStr(x => x.ToString(), ",")}{(IsLastPlayersActionOnStreetRiver ? null : "+")}",
                    x => { x.ReportHandDataFilter.ActionFilter.RiverActionRows = new List<PostflopActionRows>(); });

            // For the street values the enum name is printed directly, and the reset sets the
            // value back to null, which the check above treats as inactive.
            if (filter.AllInStreet != null)
                yield return new ReportFilterCellViewModel($"{Properties.Poker.AllInStreet}: {filter.AllInStreet.Value}",
                    x => { x.ReportHandDataFilter.ActionFilter.AllInStreet = null; });

            if (filter.LastStreet != null)
                yield return new ReportFilterCellViewModel($"{Properties.Poker.LastStreet}: {filter.LastStreet.Value}",
                    x => { x.ReportHandDataFilter.ActionFilter.LastStreet = null; });

            if (filter.PlayersCountOnFlop != null)
                yield return new ReportFilterCellViewModel(
                    $"{Properties.Poker.PlayersCountOnFlop}: {PropertiesHelper<Properties.Common>.GetValue(filter.PlayersCountOnFlop.Value.ToString())}",
                    x => { x.ReportHandDataFilter.ActionFilter.PlayersCountOnFlop = null; });
        }
    }
}
