/*
 * Holds a protobuf-serializable set of conditions (stack, blind and player-count ranges,
 * positions, player flags, per-street visibility, filter and room lists) and derives text and
 * decisions from it. Fields are sorted by attribute: those marked Initial or Dynamic feed the
 * reflection-driven description pipeline, where GetDescriptionInlines pulls strokes from
 * GetInitialFields or GetDynamicFields, drops the ones equal to the shared Default instance, and
 * turns the rest into text through GetFieldDescription. The predicates IsDefault,
 * CanHitOnHandStart, CanMissOnStartButHitOnAction and HasDynamicOpitons read the same fields to
 * decide whether the conditions are neutral, can be settled when the hand starts, or depend on
 * later actions. ReplaceOptions merges another instance into this one and keeps paired flags
 * mutually exclusive.
 */
using Common;
using ZenreVex;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Model.Interfaces;
using ZenreVex.Poker;
using ZenreVex.Properties;
using KellermanSoftware.CompareNetObjects;
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Documents;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
  using PopupHudEditor = ZenreVex.Properties.PopupHudEditor;
  [ProtoContract]
  public partial class DisplayOptions :
    IHasDisplayFilters,
    IHasFiltersToImport
  {

    /// <summary>
    /// ProtoMember numbers are the protobuf wire tags, so an existing number must keep its field or
    /// stored data will read back into the wrong member. Initial fields are described under the
    /// initial header, Dynamic ones under the dynamic header, and DescriptionIgnore keeps a field
    /// out of both.
    /// </summary>
    [ProtoMember(1)]
    [Initial]
    public Range InitialPlayersRange;

    [ProtoMember(2)]
    [Initial]
    public Range BBRange;

    [ProtoMember(3)]
    [Initial]
    public Range InitialStacksizeInMRange;

    [ProtoMember(4)]
    [Initial]
    public Range EffInitialStacksizeInMRange;

    [Initial]
    [ProtoMember(5)]
    public Range InitialStacksizeInBBRange;

    [ProtoMember(6)]
    [Initial]
    public Range EffInitialStacksizeInBBRange;

    [ProtoMember(7)]
    [Initial]
    public Range HandsRange;

    /// <summary>
    /// IsRequired makes protobuf write this member even when it holds the type's default value.
    /// </summary>
    [ProtoMember(10, IsRequired = true)]
    [Initial]
    public Positions Position;

    [ProtoMember(11, IsRequired = true)]
    [Initial]
    public Positions HerosPosition;

    [Initial]
    [ProtoMember(12)]
    public bool IsInPositionToHero;

    [ProtoMember(13)]
    [Initial]
    public bool IsOutOfPositionToHero;

    [ProtoMember(14)]
    [Initial]
    public bool IsReg;

    [ProtoMember(15)]
    [Initial]
    public bool IsFish;

    /// <summary>
    /// The four ShowOn flags are compared with Default in IsDefault and are read through
    /// ToShowOnStreet. They are left out of the field strokes and summarised by
    /// GetStreetsOptionsDecstiption instead.
    /// </summary>
    [ProtoMember(17, IsRequired = true)]
    [Dynamic]
    [DescriptionIgnore]
    public bool ShowOnPreflop;

    [ProtoMember(18, IsRequired = true)]
    [Dynamic]
    [DescriptionIgnore]
    public bool ShowOnFlop;

    [ProtoMember(19, IsRequired = true)]
    [Dynamic]
    [DescriptionIgnore]
    public bool ShowOnTurn;

    [ProtoMember(20, IsRequired = true)]
    [Dynamic]
    [DescriptionIgnore]
    public bool ShowOnRiver;

    [ProtoMember(21)]
    [Initial]
    public Range HerosInitialStacksizeInBBRange;

    [ProtoMember(22)]
    [Initial]
    public Range HerosInitialStacksizeInMRange;

    [ProtoMember(23)]
    [Initial]
    public bool IsInPositionToHeroPreflop;

    [Initial]
    [ProtoMember(24)]
    public bool IsOutOfPositionToHeroPreflop;

    [ProtoMember(26)]
    [Dynamic]
    public Range PlayersLeftRange;

    [Initial]
    [ProtoMember(27)]
    public bool IsZoom;

    [Initial]
    [ProtoMember(28)]
    public bool IsPacific;

    [ProtoMember(29)]
    [Initial]
    public Range Ante;

    [ProtoMember(30)]
    [Initial]
    public Range EffInitialStackVsHeroInBB;

    [ProtoMember(31)]
    [Initial]
    public Range EffInitialStackVsHeroInM;

    [ProtoMember(32)]
    [Initial]
    public Range Chipsum;

    [ProtoMember(33)]
    [Initial]
    public bool IsNotPacific;

    [ProtoMember(34)]
    [Dynamic]
    public bool HideWhenPlayerFolded;

    /// <summary>
    /// These two flags switch between the "at least one" and "all" wording in the filter
    /// descriptions, and EqualsByReflection ignores them.
    /// </summary>
    [ProtoMember(35)]
    [DescriptionIgnore]
    public bool IsIncludingFiltersOR;

    [ProtoMember(36, IsRequired = true)]
    [DescriptionIgnore]
    public bool IsExcludingFiltersOR;

    [Dynamic]
    [ProtoMember(38)]
    public bool IsPlayerDidOpenRaise;

    [ProtoMember(39)]
    [Dynamic]
    public bool IsPlayerDid3bet;

    [Dynamic]
    [ProtoMember(40)]
    public bool IsPlayerDidCall3bet;

    [ProtoMember(41)]
    [Dynamic]
    public bool IsPlayerDidCallOpenRaise;

    [Dynamic]
    [ProtoMember(42)]
    public bool IsHuOnFlop;

    [Initial]
    [ProtoMember(43)]
    public bool IsIgnored;

    [ProtoMember(44)]
    [Dynamic]
    public Range EffStackOnFirstActionRange;

    [Dynamic]
    [ProtoMember(45)]
    public Range EffStackOnFirstActionAmongVpipedRange;

    [ProtoMember(47, IsRequired = true)]
    [DescriptionIgnore]
    public bool IsEffStackOnFirstActionInBB;

    [DescriptionIgnore]
    [ProtoMember(48, IsRequired = true)]
    public bool IsEffStackOnFirstActionAmongVpipedInBB;

    [Initial]
    [ProtoMember(49)]
    public Range Opportunities;

    [DescriptionIgnore]
    [ProtoMember(50)]
    [Initial]
    public int OpportuniesFilterId;

    /// <summary>
    /// Lists of filter ids. Any entry here makes HasDynamicOpitons true, and entries in
    /// FiltersToHit also rule out CanHitOnHandStart.
    /// </summary>
    [ProtoMember(16)]
    [Dynamic]
    public List<int> FiltersToHit;

    [ProtoMember(25)]
    [Dynamic]
    public List<int> ExcludingFilters;

    [ProtoMember(52)]
    [Initial]
    public Range EffInitialStackAmongNextPlayersInBB;

    [ProtoMember(53)]
    [Initial]
    public Range EffInitialStackAmongNextPlayersInM;

    [ProtoMember(54)]
    [DescriptionIgnore]
    [Initial]
    public bool IsOpportunityFilterIdSetManually;

    /// <summary>
    /// The room lists have neither Initial nor Dynamic, so the field strokes skip them. They are
    /// described only by RoomsDescription, and IsDefault treats any non-null list, even an empty
    /// one, as non-default.
    /// </summary>
    [ProtoMember(55)]
    public List<Rooms> IncludingRooms;

    [ProtoMember(56)]
    public List<Rooms> ExcludingRooms;

    /// <summary>
    /// This is the shared baseline for IsDefault and HasDefaultValue. It is a mutable public static
    /// field, so changing its members changes what every instance treats as default.
    /// </summary>
    public static DisplayOptions Default = new DisplayOptions();

    /// <summary>
    /// GetFieldDescription finds properties like this one by the field name plus "Description",
    /// here Position, and uses them in place of the automatic text. Positions.NONE is shown
    /// literally rather than through ToStringRepresentation.
    /// </summary>
    public string PositionDescription {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get => $"{PopupHudEditor.PlayerPosition}: " + (Position == Positions.NONE ? "NONE" : Position.ToStringRepresentation());
    }

    public string HerosPositionDescription {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get => $"{PopupHudEditor.HerosPosition}: " + (HerosPosition == Positions.NONE ? "NONE" : HerosPosition.ToStringRepresentation());
    }

    public string IsIgnoredDescription {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get => PopupHudEditor.DoNotShow;
    }

    /// <summary>
    /// The label is the Opportunities text. When OpportuniesFilterId is a valid Filter id, a space
    /// is appended, and the filter's name follows only if IsOpportunityFilterIdSetManually is true.
    /// The combined label is then passed to the range's GetDescription.
    /// </summary>
    public string OpportunitiesDescription {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get =>
        Opportunities.GetDescription($"{Properties.Poker.Opportunities}" +
                                     (OpportuniesFilterId.IsValidEntityId<Filter>() ?
                                     $" " + (IsOpportunityFilterIdSetManually ? OpportuniesFilterId.GetFilter().Name : null) :
                                     null), 2
      );
    }

    /// <summary>
    /// Builds a header line that says "at least one" when IsIncludingFiltersOR is set and "all"
    /// otherwise. It then lists the name of each filter from GetFilters, after NotNull, on its own
    /// indented line.
    /// </summary>
    public string FiltersToHitDescription {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get =>
         $"\n{PopupHudEditor.ShowWhenPlayerHits} {(IsIncludingFiltersOR ? Properties.Common.AtLeastOne : Properties.Common.All)} {PopupHudEditor.OfTheFollowingFilters}\n" +
          FiltersToHit.GetFilters().NotNull().AggregateToStr(x => ConfigFilterDescription.I.Indent + x.Name, "\n");
    }

    public string ExcludingFiltersDescription {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get =>
         $"\n{PopupHudEditor.DontShowWhenPlayerHits} {(IsExcludingFiltersOR ? Properties.Common.AtLeastOne : Properties.Common.All)} {PopupHudEditor.OfTheFollowingFilters}\n" +
          ExcludingFilters.GetFilters().NotNull().AggregateToStr(x => ConfigFilterDescription.I.Indent + x.Name, "\n");
    }

    /// <summary>
    /// IncludingRooms takes priority, and ExcludingRooms is described only when the including
    /// branch does not return. A list whose count equals RoomsHelper.RoomsCount, or an empty one,
    /// produces no text. Only the first three names are shown, so five rooms give three names
    /// followed by "...".
    /// </summary>
    public string RoomsDescription {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        if (IncludingRooms?.Count > 0 &&
          IncludingRooms.Count != RoomsHelper.RoomsCount) {
          return $"{Properties.Poker.Rooms}: {IncludingRooms.Take(3).AggregateToStr(x => x.FullName(), ", ")}{(IncludingRooms.Count > 3 ? "..." : null)}";
        }

        if (ExcludingRooms?.Count > 0 && ExcludingRooms.Count != RoomsHelper.RoomsCount) {
          return $"{Properties.Common.Not} {Properties.Poker.Rooms}: {ExcludingRooms.Take(3).AggregateToStr(x => x.FullName(), ", ")}{(ExcludingRooms.Count > 3 ? "..." : null)}";
        }

        return null;
      }
    }

    /// <summary>
    ///   True if the all options is set by default and filter is set as request for all hands
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsDefault() {
      // The first group covers filters, the ranges compared with Default or required to be
      // zero-to-infinity, and both positions, which must equal Positions.All.
      if (FiltersToHit.Count != 0 ||
          ExcludingFilters.Count != 0 ||
          !Equals(InitialPlayersRange, Default.InitialPlayersRange) ||
          !HandsRange.IsZeroToInf ||
          !HerosInitialStacksizeInBBRange.IsZeroToInf ||
          !HerosInitialStacksizeInMRange.IsZeroToInf ||
          !BBRange.IsZeroToInf ||
          !Opportunities.IsZeroToInf ||
          !Equals(PlayersLeftRange, Default.PlayersLeftRange) ||
          HerosPosition != Positions.All ||
          Position != Positions.All)
        return false;

      // The second group requires every player and action flag to be false, the ShowOn flags to
      // match Default, every remaining range to be zero-to-infinity and both room lists to be
      // null.
      if (IsPlayerDidCall3bet ||
          IsPlayerDid3bet ||
          IsPlayerDidOpenRaise ||
          IsPlayerDidCallOpenRaise ||
          IsReg ||
          IsFish ||
          IsOutOfPositionToHero ||
          IsHuOnFlop ||
          IsIgnored ||
          IsInPositionToHero ||
          IsNotPacific ||
          IsPacific ||
          !EffStackOnFirstActionRange.IsZeroToInf ||
          !EffStackOnFirstActionAmongVpipedRange.IsZeroToInf ||
          HideWhenPlayerFolded ||
          ShowOnPreflop != Default.ShowOnPreflop ||
          ShowOnFlop != Default.ShowOnFlop ||
          ShowOnTurn != Default.ShowOnTurn ||
          ShowOnRiver != Default.ShowOnRiver ||
          IsOutOfPositionToHeroPreflop ||
          IsInPositionToHeroPreflop ||
          !Ante.IsZeroToInf ||
          !InitialStacksizeInBBRange.IsZeroToInf ||
          !InitialStacksizeInMRange.IsZeroToInf ||
          !EffInitialStacksizeInBBRange.IsZeroToInf ||
          !EffInitialStacksizeInMRange.IsZeroToInf ||
          !Chipsum.IsZeroToInf ||
          !EffInitialStackVsHeroInBB.IsZeroToInf ||
          !EffInitialStackVsHeroInM.IsZeroToInf ||
          IsZoom ||
          !EffInitialStackAmongNextPlayersInBB.IsZeroToInf ||
          !EffInitialStackAmongNextPlayersInM.IsZeroToInf ||
          IncludingRooms != null ||
          ExcludingRooms != null
        )
        return false;

      return true;
    }

    /// <summary>
    /// Returns this with non-default options replaced from given
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DisplayOptions ReplaceOptions(DisplayOptions options) {
      // The incoming values are copied onto this first. The blocks below then clear the flags on
      // this that conflict with whatever the incoming options set.
      options.CopyNonDefaultValuesTo(this);

      // The four preflop action flags are mutually exclusive. For example, if this had
      // IsPlayerDid3bet set and the incoming options set IsPlayerDidOpenRaise, the 3-bet flag on
      // this is cleared.
      if (options.IsPlayerDidOpenRaise) {
        IsPlayerDid3bet = false;
        IsPlayerDidCall3bet = false;
        IsPlayerDidCallOpenRaise = false;
      }

      if (options.IsPlayerDid3bet) {
        IsPlayerDidCall3bet = false;
        IsPlayerDidCallOpenRaise = false;
        IsPlayerDidOpenRaise = false;
      }

      if (options.IsPlayerDidCallOpenRaise) {
        IsPlayerDid3bet = false;
        IsPlayerDidOpenRaise = false;
        IsPlayerDidCall3bet = false;
      }

      if (options.IsPlayerDidCall3bet) {
        IsPlayerDid3bet = false;
        IsPlayerDidCallOpenRaise = false;
        IsPlayerDidOpenRaise = false;
      }

      // Each pair below (in or out of position preflop, fish or reg, in or out of position,
      // Pacific or not) is exclusive, so setting one side in the incoming options clears the other
      // side on this.
      if (options.IsInPositionToHeroPreflop)
        IsOutOfPositionToHeroPreflop = false;

      if (options.IsOutOfPositionToHeroPreflop)
        IsInPositionToHeroPreflop = false;

      if (options.IsFish)
        IsReg = false;

      if (options.IsReg)
        IsFish = false;

      if (options.IsInPositionToHero)
        IsOutOfPositionToHero = false;

      if (options.IsOutOfPositionToHero)
        IsInPositionToHero = false;

      if (options.IsPacific)
        IsNotPacific = false;

      if (options.IsNotPacific)
        IsPacific = false;

      // ToList gives this its own copy of the room list, and a null or empty incoming list leaves
      // this one untouched.
      if (options.IncludingRooms != null && options.IncludingRooms.Count > 0)
        IncludingRooms = options.IncludingRooms.ToList();

      if (options.ExcludingRooms != null && options.ExcludingRooms.Count > 0)
        ExcludingRooms = options.ExcludingRooms.ToList();

      return this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ToShowOnStreet(Streets street) {
      // Any Streets value other than the four listed returns false.
      switch (street) {
        case Streets.Preflop:
          return ShowOnPreflop;

        case Streets.Flop:
          return ShowOnFlop;

        case Streets.Turn:
          return ShowOnTurn;

        case Streets.River:
          return ShowOnRiver;

        default:
          return false;
      }
    }

    /// <summary>
    /// If the popup is showed on flop it means, that the player played some way before flop was dealt. 
    /// We can catch his actions, calls and raises, and show HUD no this player later on flop.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CanMissOnStartButHitOnAction() {
      // Returns true whenever the conditions can still be met after the hand starts: the popup is
      // hidden preflop, a filter or action flag is set, a first-action stack range is restricted,
      // or PlayersLeftRange differs from 2 to 10. It returns false only when none of these holds.
      if (!ShowOnPreflop)
        return true;

      if (FiltersToHit.Count > 0 || IsPlayerDid3bet || IsPlayerDidCall3bet)
        return true;

      if (IsPlayerDidCallOpenRaise || IsPlayerDidOpenRaise)
        return true;

      if (IsHuOnFlop || !EffStackOnFirstActionRange.IsZeroToInf || !EffStackOnFirstActionAmongVpipedRange.IsZeroToInf)
        return true;

      return !PlayersLeftRange.IsFrom2To10;
    }

    /// <summary>
    /// In the older versions of calsalia, if some options were checked on a street (for example, hu on flop)
    /// it also was visible on preflop. It's wrong. There are some options which can be changed only depending on actions.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasDynamicOpitons() {
      // Any filter, action flag, HU-on-flop or hide-on-fold setting counts as dynamic right away.
      if (FiltersToHit.Count > 0 || ExcludingFilters.Count > 0 ||
        IsPlayerDid3bet ||
        IsPlayerDidCall3bet ||
        IsPlayerDidCallOpenRaise ||
        IsPlayerDidOpenRaise ||
        IsHuOnFlop ||
        HideWhenPlayerFolded)
        return true;

      // With every street shown, PlayersLeftRange at 2 to 10 and EffStackOnFirstActionRange
      // unrestricted, the answer depends only on the among-VPIPed range. If any of those
      // conditions fails, the method returns true.
      if (ShowOnPreflop && ShowOnFlop && ShowOnTurn && ShowOnRiver &&
        PlayersLeftRange.IsFrom2To10 &&
        EffStackOnFirstActionRange.IsZeroToInf)
        return !EffStackOnFirstActionAmongVpipedRange.IsZeroToInf;

      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CanHitOnHandStart() {
      // Returns false for anything that needs preflop actions or later streets. The remaining case
      // passes only when EffStackOnFirstActionAmongVpipedRange is zero-to-infinity.
      if (!ShowOnPreflop)
        return false;

      if (FiltersToHit.Count != 0 || IsPlayerDid3bet)
        return false;

      if (IsPlayerDidCall3bet ||
        IsPlayerDidCallOpenRaise ||
        IsPlayerDidOpenRaise ||
        IsHuOnFlop)
        return false;

      return EffStackOnFirstActionAmongVpipedRange.IsZeroToInf;
    }

    /// <summary>
    /// Performs a deep comparison of member values through CompareNetObjects, skipping static
    /// members. Because the two OR flags are ignored, instances that differ only in how filters are
    /// combined compare as equal.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool EqualsByReflection(DisplayOptions anotherOptions) =>
      new CompareLogic(new ComparisonConfig {
        CompareStaticFields = false,
        CompareStaticProperties = false,
        MembersToIgnore = new List<string> {
          nameof(IsIncludingFiltersOR),
          nameof(IsExcludingFiltersOR),
        },
      }).Compare(this, anotherOptions).AreEqual;

    public bool ShowOnAllStreets {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get => ShowOnPreflop && ShowOnFlop && ShowOnTurn && ShowOnRiver;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TextBlock GetDescriptionView() {
      var tb = new TextBlock();

      // A LineBreak is added after every inline that is not itself a LineBreak. This puts each Run
      // on its own line, and the section break from GetDescriptionInlines is not doubled.
      GetDescriptionInlines().ForEach(x => {
        tb.Inlines.Add(x);
        if (!(x is LineBreak)) {
          tb.Inlines.Add(new LineBreak());
        }
      });

      // Removes the trailing break left after the final inline.
      tb.Inlines.Remove(tb.Inlines.LastInline);

      return tb;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<Inline> GetDescriptionInlines() {
      // This is a lazy iterator, so the strokes are computed each time the sequence is enumerated.
      var options = this;
      var config = ConfigFilterDescription.I;
      var hasInitial = false;
      var customDescriptions = GetCustomDescriptions().ToList();

      // The INITIAL header is written just before the first initial stroke, so it does not appear
      // when every initial field has its default value.
      foreach (var descriptionStroke in options.GetInitialDescriptionStrokes(customDescriptions)) {
        if (!hasInitial) {
          yield return new Run(ZenreVex.Properties.Common.Initial.ToUpper())
            .WithFontOptions(config.Header1);
          hasInitial = true;
        }

        yield return new Run(descriptionStroke).WithFontOptions(config.DisplayOptionsFont);
      }

      if (hasInitial)
        yield return new LineBreak();

      // The DYNAMIC header appears when streets are restricted or at least one dynamic stroke
      // exists. GetDynamicDecriptionStrokes is evaluated here and again in the loop below.
      if (options.ShowOnAllStreets == false
        || options.GetDynamicDecriptionStrokes(customDescriptions).Any()) {

        yield return new Run(ZenreVex.Properties.Common.Dynamic.ToUpper())
          .WithFontOptions(config.Header1);

        if (options.ShowOnAllStreets == false)
          yield return new Run(options.GetStreetsOptionsDecstiption()).WithFontOptions(config.DisplayOptionsFont);
      }

      foreach (var descriptionStroke in options.GetDynamicDecriptionStrokes(customDescriptions)) {
        yield return new Run(descriptionStroke).WithFontOptions(config.DisplayOptionsFont);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetStreetsOptionsDecstiption() {
      // Example: with only Preflop and Flop shown, res becomes the ShowOn text followed by "
      // Preflop, Flop," before CutLastChar is applied. If no street is shown, only the ShowOn text
      // remains.
      if (ShowOnAllStreets)
        return null;

      var res = PopupHudEditor.ShowOn;

      if (ShowOnPreflop == true) {
        res += " Preflop,";
      }
      if (ShowOnFlop == true) {
        res += " Flop,";
      }
      if (ShowOnTurn == true) {
        res += " Turn,";
      }
      if (ShowOnRiver == true) {
        res += " River,";
      }

      return res.CutLastChar();
    }

    /// <summary>
    /// Each Initial field that differs from Default becomes one description string, in the order
    /// the fields are returned by GetFieldsWithAttribute.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<string> GetInitialDescriptionStrokes(List<PropertyInfo> customDescriptions)
      => GetInitialFields()
      .Where(x => !HasDefaultValue(x))
      .Select(x => GetFieldDescription(x, customDescriptions));

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<string> GetDynamicDecriptionStrokes(List<PropertyInfo> customDescriptions)
      => GetDynamicFields()
      .Where(x => !HasDefaultValue(x))
      .Select(x => GetFieldDescription(x, customDescriptions));

    /// <summary>
    /// Lists are compared by count only: when Default's list is null, an empty list counts as
    /// default, and otherwise the two counts must be equal. All other values use Equals against the
    /// same field on Default.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    bool HasDefaultValue(FieldInfo fi) {
      var thisValue = fi.GetValue(this);
      if (thisValue is System.Collections.IList) {
        var defaultList = fi.GetValue(Default);
        if (defaultList == null)
          return thisValue.Cast<System.Collections.IList>().Count == 0;

        return defaultList.Cast<System.Collections.IList>().Count == thisValue.Cast<System.Collections.IList>().Count;
      } else {
        return Equals(thisValue, fi.GetValue(Default));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetFieldDescription(FieldInfo fieldInfo, List<PropertyInfo> customDescriptions) {
      // A property named after the field plus "Description" takes precedence. For example,
      // FiltersToHit resolves to FiltersToHitDescription.
      var customDescription = customDescriptions.FirstOrDefault(x => x.Name == fieldInfo.Name + "Description");
      if (customDescription != null)
        return (string)customDescription.GetValue(this);

      // Range fields are described by AutoDescriptionHelper, which receives the field name and
      // PopupHudEditor as the resource type.
      if (fieldInfo.FieldType == typeof(Range)) {
        return DataView.AutoDescriptionHelper.GetRangeDescription(
             (Range)fieldInfo.GetValue(this),
             fieldInfo.Name,
             typeof(PopupHudEditor)
        );
      }

      // A bool field reads the static PopupHudEditor property that has the same name as the field.
      // When the value is false, the Not text is prefixed. A false value reaches this point only
      // when Default holds true, because default values are filtered out beforehand.
      if (fieldInfo.FieldType == typeof(bool)) {
        return (((bool)fieldInfo.GetValue(this) ? "" : Properties.Common.Not) +
          (string)typeof(PopupHudEditor).GetProperty(fieldInfo.Name).GetValue(null));
      }

      // Any described field that is neither a Range nor a bool must have a custom Description
      // property, or description building throws here.
      throw new InvalidOperationException($"No description for field in display options \"{fieldInfo.Name}\"");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<FieldInfo> GetInitialFields() => typeof(DisplayOptions).GetFieldsWithAttribute<InitialAttribute>()
      .Where(x => !x.HasCustomAttribute<DescriptionIgnoreAttribute>());

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<FieldInfo> GetDynamicFields() => typeof(DisplayOptions).GetFieldsWithAttribute<DynamicAttribute>()
      .Where(x => !x.HasCustomAttribute<DescriptionIgnoreAttribute>());


    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<PropertyInfo> GetAllProperties() => typeof(DisplayOptions).GetProperties().ToList();


    /// <summary>
    /// Returns every public property whose name ends in "Description", matched against field names
    /// in GetFieldDescription.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerable<PropertyInfo> GetCustomDescriptions() =>
      typeof(DisplayOptions).GetProperties().Where(x => x.Name.EndsWith("Description"));

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<int> GetDisplayFiltersIds() {
      // Union yields each id only once, starting with FiltersToHit's order and then adding ids
      // found only in ExcludingFilters.
      foreach (var x in FiltersToHit.Union(ExcludingFilters))
        yield return x;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true) {
      // Only the opportunity filter id is offered for import, and a zero id yields nothing.
      if (OpportuniesFilterId != 0)
        yield return OpportuniesFilterId;
    }
  }
}
