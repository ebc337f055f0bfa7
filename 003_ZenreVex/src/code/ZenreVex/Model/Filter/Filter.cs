/*
 * Describes one poker hand filter as serializable data: per-street action rows, hand-strength
 * conditions, hand options keyed by parameter, hand and board group ids and bet sizing. Most
 * queries walk the Streets list, reading action rows in list order, to find the latest street with
 * actions, the first or last action per row, or the positions involved. Where the filter sets no
 * groups or bet sizes of its own, several getters fall back to global config picked by that
 * derived street and action. The Streets list keeps at most one entry per street because
 * SetStreetOptions replaces before adding, and lookups rely on that through SingleOrDefault.
 * Static helpers start or clone a StatBuilder, and GetDescriptionView renders the whole filter as
 * a WPF panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Xml.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.DataView;
using ZenreVex.DataView.AutoDescriptions;
using ZenreVex.Model.Interfaces;
using ZenreVex.Poker;
using ZenreVex.Properties;
using System.Windows.Controls;

namespace ZenreVex.Model
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public partial class Filter : MultiEntity, ICopyable<Filter>, IHasFiltersToImport
    {
        /// <summary>
        /// Protobuf member numbers identify fields in stored data, so existing numbers must stay
        /// unchanged when fields are added or reordered.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public List<StreetFilterOptions> Streets;
        [ProtoBuf.ProtoMember(2)]
        public List<int> GroupsIds;
        [ProtoBuf.ProtoMember(3)]
        public HandStrengthFilter HandStregth;
        [ProtoBuf.ProtoMember(4)]
        public Dictionary<HandOptionParameters, double> HandOptions;
        [ProtoBuf.ProtoMember(5)]
        public List<int> BoardGroupsIds;
        /// <summary>
        /// IsRequired makes protobuf-net write this flag even when it is false, so a stored false
        /// is read back explicitly rather than left to the default.
        /// </summary>
        [ProtoBuf.ProtoMember(6, IsRequired = true)]
        public bool BuildSecondDiagram;
        [ProtoBuf.ProtoMember(7)]
        public ConfigBetSizing BetSizing;
        /// <summary>
        /// When true, the description view prefixes each postflop street with an OR marker;
        /// Alternative treats filters differing in this flag as not alternatives.
        /// </summary>
        [ProtoBuf.ProtoMember(8)]
        public bool IsStreetsOR;
        [ProtoBuf.ProtoMember(9)]
        public bool IsAutoDescriptionHidden;

        /// <summary>
        /// The ten seat flags combined; PlayersPositions and VillainsPositions use it as the "no
        /// position restriction" value.
        /// </summary>
        private const Positions AllPositions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;

        private FilterIdRepository filterIdRepository;
        private ushort shortId;
        /// <summary>
        /// Lazily resolves the short id from the repository and caches it; zero means not yet
        /// resolved, so a repository answer of 0 is asked for again on the next read, and without a
        /// repository the getter returns 0 without caching.
        /// </summary>
        public ushort ShortId {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (shortId != 0)
                    return shortId;

                if (filterIdRepository == null)
                    return 0;

                shortId = filterIdRepository.GetShort(Id);
                return shortId;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Alternative(Filter other)
        {
            // Two filters are alternatives only if hand strength, the OR mode, hand options and
            // the number of streets all agree, and then every street here has a counterpart street
            // in the other filter that is itself an alternative.
            if (!HandStregth.Alternative(other.HandStregth))
                return false;
            if (IsStreetsOR != other.IsStreetsOR)
                return false;
            if (!HandOptions.ContainsEqualItems(other.HandOptions) || Streets.Count != other.Streets.Count)
                return false;

            foreach (var streetFilterOptions in Streets) {
                // Equal street counts plus a match for each street here means both filters cover
                // the same set of streets, given that each street appears at most once.
                StreetFilterOptions alternativeStreetData = other.GetStreetOptions(streetFilterOptions.Street);
                if (alternativeStreetData == null || !alternativeStreetData.Alternative(streetFilterOptions))
                    return false;
            }
            return true;
        }

        public ActionInFilter FirstAction {
            // First action of the first action row in Streets list order, which is insertion order
            // rather than street order; null when no street has any action.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Streets.SelectMany(x => x.ActionRows).SelectMany(x => x.Actions).FirstOrDefault(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<StreetFilterOptions> StreetsSorted()
        {
            // Streets is kept in insertion order because SetStreetOptions appends, so callers
            // needing street order must use this sorted copy.
            return Streets.SortBy(x => (IComparable)x.Street);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatBuilder Create(string name = null)
        {
            return new StatBuilder().Name(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatBuilder Clone(string filterToClone)
        {
            // Looks the filter up by key in the workflow's filter repository; both lookups throw
            // instead of returning null when nothing is found.
            return StatBuilder.Clone(Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filterToClone));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatBuilder Clone(StatBuilder filter, string name = null)
        {
            return StatBuilder.Clone(filter.Build(), name, name == null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatBuilder Clone(Filter filter, string name = null)
        {
            return StatBuilder.Clone(filter, name, name == null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPreflopFilter()
        {
            // False when the filter has no actions at all, since a null street never equals
            // Preflop; true only when preflop is the latest street carrying actions.
            return GetLastActionsStreet() == Poker.Streets.Preflop;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsVsHeroFilter()
        {
            // An action counts as hero-related when its parameters contain either hero key,
            // whatever value that key holds.
            return GetAllActions().Any(x => x.Pars.ContainsKey(ActionParameters.IsHeroByNickname) || x.Pars.ContainsKey(ActionParameters.IsHeroLeftInHand));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool? IsLastPlayersActionRaise()
        {
            return IsLastPlayerAction(ActionTypes.Raise);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool? IsLastPlayersActionCall()
        {
            return IsLastPlayerAction(ActionTypes.Call);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool? IsLastPlayerAction(ActionTypes action)
        {
            // Returns null whenever GetLastPlayersAction cannot name a single action, so callers
            // get true, false or undetermined.
            var lastPlayersAction = GetLastPlayersAction();
            if (lastPlayersAction != null)
                return lastPlayersAction == action;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StreetFilterOptions GetLastActionsStreetData()
        {
            Streets? street = GetLastActionsStreet();
            // Null when the filter has no actions on any street.
            return street == null ? null : GetStreetOptions((Streets)street);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Streets? GetLastActionsStreet()
        {
            // Returns null early because Max over an empty sequence of non-nullable enum values
            // would throw.
            if (!Streets.Contains(s => s.HasAction()))
                return null;

            // Relies on the Streets enum being declared in play order; for example, a filter with
            // preflop and flop actions yields Flop.
            return Streets.Where(s => s.HasAction()).Select(s => s.Street).Max();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Streets? GetLastHandStrengthStreet()
        {
            // Latest street on which the hand-strength card conditions apply, or null when they
            // apply to none.
            return HandStregth.Card.LastStreet();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Streets? GetLastStreet()
        {
            // Combines the latest action street and the latest hand-strength street and returns
            // whichever comes later.
            Streets? actionsStreet = GetLastActionsStreet();
            Streets? handStrengthStreet = GetLastHandStrengthStreet();

            if (handStrengthStreet == null && actionsStreet == null)
                return null;

            if (handStrengthStreet != null && actionsStreet == null)
                return handStrengthStreet.Value;

            if (handStrengthStreet == null)
                return actionsStreet.Value;

            // When both are set, the later street wins and a tie returns the action street; for
            // example Flop actions with Turn hand strength give Turn.
            return ((int)actionsStreet >= (int)handStrengthStreet) ? actionsStreet.Value : handStrengthStreet.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StreetFilterOptions GetStreetOptions(Streets street)
        {
            // SingleOrDefault throws if the same street were listed twice, which SetStreetOptions
            // prevents.
            return Streets.SingleOrDefault(x => x.Street == street);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StreetFilterOptions GetPreflopData()
        {
            return Streets.SingleOrDefault(x => x.Street == Poker.Streets.Preflop);
        }

        /// <summary>
        /// If there is no StreetFilterOptions for this street.
        /// It will create a new one and adds it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StreetFilterOptions GetOrCreateStreetOptions(Streets street)
        {
            StreetFilterOptions data = GetStreetOptions(street);
            if (data == null)
                SetStreetOptions(data = new StreetFilterOptions(street));

            return data;
        }

        /// <summary> Sets data for given street, replacing
        /// the data for the same street, and returns it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StreetFilterOptions SetStreetOptions(StreetFilterOptions streetOptions)
        {
            // Removing any entry for the same street first keeps at most one entry per street,
            // which the lookups depend on.
            Streets.Remove(x => x.Street == streetOptions.Street);
            Streets.Add(streetOptions);

            return streetOptions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetAllActions()
        {
            // Flattens every action of every row on every street, in list order of streets and
            // then rows.
            return Streets.Select(x => x.ActionRows).SelectMany(streetActions => streetActions.SelectMany(x => x.Actions));
        }

        /// <summary>
        /// All action rows of all streets, in Streets list order.
        /// </summary>
        public IEnumerable<ActionRow> GetAllActionRows => Streets.SelectMany(x => x.ActionRows);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetAllPlayerActions()
        {
            // Only actions marked as the player's own, excluding villains' and other actions.
            return GetAllActions().Where(x => x.IsPlayersAction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetAllActions(Streets street)
        {
            // Same flattening as the parameterless overload, restricted to one street; empty when
            // that street is absent.
            return Streets.Where(x => x.Street == street)
                .Select(x => x.ActionRows)
                .SelectMany(streetActions => streetActions.SelectMany(x => x.Actions));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetAllPlayerActions(Streets street)
        {
            return GetAllActions(street).Where(x => x.IsPlayersAction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetAllPostflopActions()
        {
            // Every action on flop, turn and river, taken in Streets list order.
            return Streets.Where(x => x.Street != Poker.Streets.Preflop)
                .Select(x => x.ActionRows)
                .SelectMany(streetActions => streetActions.SelectMany(x => x.Actions));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyFrom(Filter filter)
        {
            Streets = filter.Streets;
            GroupsIds = filter.GroupsIds;
            BoardGroupsIds = filter.BoardGroupsIds;
            HandStregth = filter.HandStregth;
            HandOptions = filter.HandOptions;
            BetSizing = filter.BetSizing;
            BuildSecondDiagram = filter.BuildSecondDiagram;
            IsStreetsOR = filter.IsStreetsOR;
            IsAutoDescriptionHidden = filter.IsAutoDescriptionHidden;
            // Name and Description come from the source too, so the copy is indistinguishable by
            // its text.
            Description = filter.Description;
            Name = filter.Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHandOptionsDescription()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionTypes? GetLastPlayersAction()
        {
            // Looks only at the latest street with actions and takes, from each action row, the
            // last action made by the player.
            ActionTypes? prevAction = null;
            var lastActionStreet = GetLastActionsStreet();
            if (lastActionStreet != null) {
                // Every row must agree: a row without a player action or with a different type
                // makes the result null; for example rows ending [raise] and [call] give null,
                // while [raise] and [bet, raise] give Raise.
                foreach (var streetAction in GetStreetOptions((Streets)lastActionStreet).ActionRows.Select(actionRow => actionRow.Actions)) {
                    var action = streetAction.LastOrDefault(x => x.IsPlayersAction);
                    if (action == null)
                        return null;
                    if (prevAction != null && prevAction != action.Type)
                        return null;
                    prevAction = action.Type;
                }
            }
            // Also null when the filter has no actions anywhere.
            return prevAction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsHandOptionsDefault()
        {
            // The two hidden-right keys do not count as user choices, so options holding only
            // those still count as default.
            return HandOptions.Count == 0 || HandOptions.Keys
                .All(x => x == HandOptionParameters.BBHiddenRight
                          || x == HandOptionParameters.BuyInHiddenRight);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> GetPostflopGroupsIds()
        {
            // Groups set on the filter take precedence over config defaults.
            if (GroupsIds?.Count > 0)
                return GroupsIds;

            Streets? street = GetLastActionsStreet();
            // With no own groups, the configured postflop groups for the latest action street are
            // used; preflop or no actions give an empty list.
            if (street != null && street != Poker.Streets.Preflop)
                return ConfigPostflopDiagram.I.GetPostflopGroups((Streets)street);

            return new List<int>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<BetSizingOption> GetBetSizingOptions()
        {
            // Sizes set on the filter take precedence over config.
            if (BetSizing.BetSizingOptions.Count > 0)
                return BetSizing.BetSizingOptions;

            // Otherwise the config options are chosen by the player's last action and the hand
            // stage of the latest action street; when the last player action is undetermined, the
            // result is an empty list.
            ActionTypes? action = GetLastPlayersAction();
            if (action != null) {
                Streets? street = GetLastActionsStreet();
                return ConfigBetSizing.I.GetOptions((ActionTypes)action, ((Streets)street).ToHandStage()).ToList();
            }

            return new List<BetSizingOption>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<int> GetBoardGroupIds()
        {
            // Board groups set on the filter win; otherwise the config list matching the latest
            // action street is returned, and no actions or preflop give an empty list.
            if (BoardGroupsIds.Count > 0)
                return BoardGroupsIds;

            var street = GetLastActionsStreet();
            if (street == null || street == Poker.Streets.Preflop)
                return new List<int>();

            if (street == Poker.Streets.Flop)
                return ConfigBoardGroups.I.FlopGroups;

            if (street == Poker.Streets.Turn)
                return ConfigBoardGroups.I.TurnGroups;

            if (street == Poker.Streets.River)
                return ConfigBoardGroups.I.RiverGroups;

            return new List<int>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<int> GetDependancyFilterIds()
        {
            // Ids of the filters referenced by stat ranges on any action, skipping null ranges; an
            // id appears once per reference, so duplicates are possible.
            return GetAllActions().SelectMany(x => x.StatRanges).NotNull().Select(x => x.FilterId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filter SetActions(List<ActionInFilter> actions, Streets street)
        {
            // Replaces any existing data for that street with a single row made from these actions
            // and returns this filter for chaining.
            SetStreetOptions(new StreetFilterOptions(street, actions));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filter SetActions(Streets street, params List<ActionInFilter>[] actionRows)
        {
            // Each list becomes its own action row on the street, replacing whatever that street
            // held before.
            SetStreetOptions(new StreetFilterOptions(street, actionRows));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filter SetActions(Streets street, params ActionInFilter[] pars)
        {
            // Puts all given actions into one row on the street.
            return SetActions(pars.ToList(), street);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StackPanel GetDescriptionView(bool isExpanded)
        {
            var config = ConfigFilterDescription.I;

            var stackPanel = new StackPanel { Background = "#353535".ToBrush() };
            // Locked filters show their pack name in brackets after the filter name.
            stackPanel.AddTextBlock($"{Name}{(IsLocked ? $" [{PackName}]" : null)}").WithFontOptions(config.FilterNameFont).WithMargin(0, 0, 0, 10);

            // A locked filter whose pack is not purchased, or whose auto-description is hidden,
            // shows only its title line.
            if (IsLocked && (!LicenseProvider.IsPackPurchased(PackId) || IsAutoDescriptionHidden))
                return stackPanel;
            // Only non-default streets are listed, in street order.
            foreach (var streetData in Streets.Where(x => !x.IsDefault()).ToList().SortBy(x => (IComparable)x.Street)) {
                // With OR mode on, every street after preflop is prefixed with the OR label,
                // showing that the streets are alternatives.
                stackPanel.AddTextBlock(
                    $"{(streetData.Street != Poker.Streets.Preflop && IsStreetsOR ? Properties.Common.OrCaps + " " : null)}{streetData.Street}").WithFontOptions(config.StreetFont);
                if (streetData.StreetDetails != null && !streetData.StreetDetails.IsDefault())
                    stackPanel.AddTextBlock($"{config.Indent}{streetData.StreetDetails.GetDescription().Replace("\n", $"\n{config.Indent}")}")
                        .WithFontOptions(config.DetailsFont).WithMargin(0, config.LineGap, 0, 0);
                var horizontalPanel = stackPanel.AddHorizontalStackPanel();
                var actionRows = streetData.ActionRows.Where(x => !x.IsDefault()).ToList();
                // The first row goes straight into the street's horizontal panel; each further row
                // is put into a new horizontal panel wrapped in an OR container and added to the
                // previous one, so rows nest one inside another from left to right.
                for (int i = 0; i < actionRows.Count; i++) {
                    var row = actionRows[i];
                    var rowInlines = new TextBlock() { LineHeight = config.LineHeight, LineStackingStrategy = LineStackingStrategy.BlockLineHeight };
                    foreach (var action in row.Actions) {
                        foreach (var inline in action.GetDescriptionInlines()) {
                            rowInlines.Inlines.Add(inline);
                            // A line break follows every inline, so each part of an action
                            // description sits on its own line.
                            rowInlines.Inlines.Add(new LineBreak());
                        }
                    }
                    if (i == 0)
                        horizontalPanel.AddChild(rowInlines);
                    else {
                        var newPanel = new StackPanel() { Orientation = Orientation.Horizontal }.WithChildren(rowInlines);
                        horizontalPanel.AddChild(newPanel.PackIntoAutoDescriptionORContainer(isExpanded).WithMargin(20, 0, 0, 0));
                        horizontalPanel = newPanel;
                    }
                }
            }
            // The hand-strength section appears only when that filter is not at its default.
            if (!HandStregth.IsDefalut()) {
                stackPanel.AddTextBlock(Properties.Common.HandStrength.ToUpper()).WithFontOptions(config.TitleFont).WithMargin(0, 2 * config.LineGap, 0, 0);
                stackPanel.AddChild(HandStregth.GetDescriptionView()).WithMargin(0, config.LineGap, 0, 8);
            }

            // Hand details are skipped when only the hidden-right keys, or no options, are set.
            if (IsHandOptionsDefault())
                return stackPanel;

            stackPanel.AddTextBlock(Properties.FilterEditor.HandDetails.ToUpper()).WithFontOptions(config.TitleFont).WithMargin(0, 2 * config.LineGap, 0, 0);
            var inlines = stackPanel.AddTextBlock().WithMargin(0, 0, 0, 0);
            inlines.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            inlines.LineHeight = config.LineHeight;

            // The players' position mask is stored as a number in the options dictionary and cast
            // back to flags here; a value of zero means no position chosen and prints nothing.
            var playersPosition = (Positions)HandOptions.GetValue(HandOptionParameters.PlayersPosition);
            if (playersPosition != 0) {
                inlines.Inlines.Add(new Run(Properties.FilterEditor.PlayersPosition + ": " + playersPosition.ToStringRepresentation()).WithFontOptions(config.DetailsFont));
                inlines.Inlines.Add(new LineBreak());
            }

            // The remaining options are described generically, leaving out the position, already
            // shown above, and the two hidden-right keys.
            foreach (var run in HandOptions.Where(x => x.Key != HandOptionParameters.PlayersPosition
                                                  && x.Key != HandOptionParameters.BBHiddenRight
                                                  && x.Key != HandOptionParameters.BuyInHiddenRight)
                        .ToDictionary(kv => kv.Key, kv => kv.Value)
                        .GetDescription(x => AutoDescriptionHelper.GetDescription(x))) {
                inlines.Inlines.Add(run);
                inlines.Inlines.Add(new LineBreak());
            }

            return stackPanel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            // Yields only this filter's own id; the includeAssignedPopups argument has no effect
            // here.
            yield return Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DependsOnBoard()
        {
            // False when no hand-strength filter is set.
            return HandStregth != null && HandStregth.DependsOnBoard();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DependsOnHoleCardsPs()
        {
            return HandStregth != null && HandStregth.DependsOnHoleCardsPS();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetFirstPlayerPreflopActions()
        {
            return GetFirstPlayerActionsOnStreet(Poker.Streets.Preflop);
        }

        /// <summary>
        /// suppose filter has Preflop -> HJ: [raise -> reraise , fold], BB: [check]
        /// It will then return 'raise' and 'fold' actions
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetFirstPlayerActionsOnStreet(Streets street)
        {
            // For each action row on the street, the first action by the player; rows without one
            // are dropped, and an absent street gives an empty sequence.
            return GetStreetOptions(street)?.ActionRows.Select(x => x.Actions.FirstOrDefault(action => action.IsPlayersAction)).NotNull() ?? Enumerable.Empty<ActionInFilter>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetFirstVillainPreflopActions()
        {
            return GetFirstVillainActionsOnStreet(Poker.Streets.Preflop);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetFirstVillainActionsOnStreet(Streets street)
        {
            // As for the player's version, but picks the first villain action of each row.
            return GetStreetOptions(street)?.ActionRows.Select(x => x.Actions.FirstOrDefault(action => action.IsVillainsAction)).NotNull() ?? Enumerable.Empty<ActionInFilter>();
        }

        /// <summary>
        /// suppose filter has Preflop -> HJ: [raise -> reraise , fold], BB: [callAny -> check]
        /// <para>calling GetFirstPreflopActions(x=>x.Type==allIn) will return 'reraise'</para>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetFirstPreflopActions(Func<ActionInFilter, bool> filterFunc)
        {
            return GetFirstActions(filterFunc, Poker.Streets.Preflop);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetFirstActions(Func<ActionInFilter, bool> filterFunc, Streets street)
        {
            // For each row on the street, the first action matching the predicate; rows with no
            // match are skipped.
            foreach (var action in GetStreetOptions(street)?.ActionRows.Select(x => x.Actions.FirstOrDefault(filterFunc)).NotNull() ?? Enumerable.Empty<ActionInFilter>())
                yield return action;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetFirstActions(Func<ActionInFilter, bool> filterFunc)
        {
            foreach (var streetData in Streets) {
                // Scans every street in list order and keeps actions that match and also pass
                // IsFirstAction, which rules out later matches within a row and matches on a
                // street after an earlier street that already matched in every row.
                foreach (var action in (from actionRow in streetData.ActionRows from action in actionRow.Actions where filterFunc(action) && IsFirstAction(action, streetData.Street, filterFunc) select action))
                    yield return action;
            }
        }

        /// <summary>
        /// Gets NULL if filter is default
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionInFilter GetFirstAction(Func<ActionInFilter, bool> predicate)
        {
            // Earliest such action across streets in list order, or null when nothing matches.
            return GetFirstActions(predicate).FirstOrDefault();
        }

        /// <summary>
        /// suppose filter has Preflop -> HJ: [raise -> reraise , fold], BB: [callAny -> check]
        /// <para>calling GetLastPreflopActions() will return 'reraise', 'check'</para>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetLastPreflopActions()
        {
            return GetLastActions(Poker.Streets.Preflop);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetLastActions(Streets street)
        {
            // Last action of each non-default row on the street; rows at their default are left
            // out.
            return GetStreetOptions(street)?.ActionRows.Where(x => !x.IsDefault()).Select(x => x.Actions.Last()) ?? Enumerable.Empty<ActionInFilter>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<ActionInFilter> GetLastVillainsActions(Streets street)
        {
            // Rows without a villain action contribute null entries, since this does not filter
            // them out.
            return GetStreetOptions(street)?.ActionRows.Select(x => x.Actions.LastOrDefault(action => action.IsVillainsAction)) ?? Enumerable.Empty<ActionInFilter>();
        }

        /// <summary>
        /// suppose filter has Preflop -> HJ: [raise -> reraise , fold], BB: [callAny -> check]
        /// <para>calling IsFirstAction(reraiseAction, Preflop) will return 'true'</para>
        /// <para>calling IsFirstAction(checkAction, Preflop) will return 'false'</para>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsFirstAction(ActionInFilter action, Streets street, Func<ActionInFilter, bool> filterFunc)
        {
            // The street's own check decides whether the action is the first match within its
            // rows.
            if (!GetStreetOptions(street).IsFirstAction(action, filterFunc))
                return false;

            // An action is not first if some earlier street already has a matching action in every
            // one of its rows; a street where only some rows match does not block it.
            return !GetPreviousStreetDatas(street).Any(x => x.ActionRows.All(y => y.Actions.Any(filterFunc)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StreetFilterOptions> GetPreviousStreetDatas(Streets street)
        {
            // Nothing precedes preflop, so the scan is skipped.
            if (street == Poker.Streets.Preflop)
                yield break;
            foreach (var data in Streets)
                if (data.Street < street)
                    yield return data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasMultiplePreflopActionRows()
        {
            // False when there is no preflop data, because comparing a null count with 1 yields
            // false.
            return GetStreetOptions(Poker.Streets.Preflop)?.ActionRows.Count > 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filter AddPreflopActionsRow(params ActionInFilter[] actions)
        {
            return AddActionsRow(Poker.Streets.Preflop, actions);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filter AddActionsRow(Streets street, params ActionInFilter[] actions)
        {
            // Creates the street's data if missing, then appends the actions as one new row.
            GetOrCreateStreetOptions(street).AddActionRow(actions);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Positions PlayersPositions()
        {
            // Intersects the position mask from the hand options with the positions of the first
            // preflop player action that names a real subset; either side missing counts as all
            // positions.
            int pp = (int)HandOptions.GetValue(HandOptionParameters.PlayersPosition);
            // Actions set to all positions or to none are skipped, as they do not narrow the seat.
            Positions playerPositions = GetAllPlayerActions(Poker.Streets.Preflop).Select(x => x.Positions).NotEqual(AllPositions).NotEqual(default(Positions)).FirstOrDefault();
            if (pp == 0)
                pp = (int)AllPositions;
            if (playerPositions == 0)
                playerPositions = AllPositions;

            // For example an option mask of BTN|CO with a first action on BTN gives BTN, while an
            // option mask of BTN with an action on SB gives no position.
            return (Positions)((int)playerPositions & pp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Positions VillainsPositions()
        {
            Positions pos = 0;
            // Unions the positions of every preflop villain action, so villains may sit in several
            // seats.
            GetAllActions(Poker.Streets.Preflop).Where(x => x.IsVillainsAction).ForEach(x => pos |= x.Positions);
            // No villain positions at all is treated as no restriction and returns every seat.
            if (pos == 0)
                return AllPositions;
            return pos;
        }
    }
}
