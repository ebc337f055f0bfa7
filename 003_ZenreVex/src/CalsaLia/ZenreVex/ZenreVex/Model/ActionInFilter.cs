/*
 * Holds one action step of a filter: the action type, whether the player or a villain takes it,
 * the allowed positions, numeric parameters, stat ranges and an optional player id, all stored
 * under fixed protobuf-net field numbers. The setters change the parameter dictionary and return
 * the same instance, so calls can be chained. IsDefault and the description methods share one
 * baseline: all ten positions, no parameters, no stat ranges and a zero player id. The description
 * lists only what differs from that baseline. A small attribute for fields carries a description
 * key.
 */
using ProtoBuf;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Documents;

namespace ZenreVex.Model
{

    [ProtoContract]
    public partial class ActionInFilter
    {
        [ProtoMember(1)] public ActionTypes Type;
        [ProtoMember(2)] public Dictionary<ActionParameters, double> Pars = new Dictionary<ActionParameters, double>();
        [ProtoMember(3)] public bool IsPlayersAction;
        /// <summary>
        /// IsRequired makes protobuf-net always write this mask, including one that matches no
        /// positions.
        /// </summary>
        [ProtoMember(4, IsRequired = true)] public Positions Positions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;

        [ProtoMember(5)] public List<FilterStatRange> StatRanges = new List<FilterStatRange>();
        [ProtoMember(6)] public bool IsStatRangesAppliedToLeftVillains;
        [ProtoMember(7)] public int PlayerId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionInFilter(ActionTypes type, bool isPlayersAction, Dictionary<ActionParameters, double> pars = null)
        {
            Type = type;
            IsPlayersAction = isPlayersAction;
            // With null, the empty dictionary from the initializer is kept. A passed dictionary is
            // used by reference, so later SetPar calls also change the caller's instance.
            if (pars != null) { Pars = pars; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ActionInFilterBuilder Build() => new ActionInFilterBuilder();

        public bool IsVillainsAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => !IsPlayersAction;

            // Setting the villain view stores the inverted value, so both properties read and
            // write the single IsPlayersAction field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => IsPlayersAction = !value;
        }

        public bool IsRaise => Type == ActionTypes.Raise;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetTitle() => (IsPlayersAction ? "Player " : "Villain ") + Type.ToLongAbbrWithS();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDefault()
        {
            // Any parameter or any stat range makes the action non-default. Type and
            // IsStatRangesAppliedToLeftVillains are never checked here.
            if (Pars.Count != 0 || StatRanges.Count != 0)
            {
                return false;
            }

            bool isAllPositions = Positions == (Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB);
            bool isPlayerId = PlayerId == 0;

            return isAllPositions && isPlayerId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Inline> GetDescriptionInlines()
        {
            var descriptionFont = ConfigFilterDescription.I;

            yield return new Run(GetTitle()).WithFontOptions(IsPlayersAction ? descriptionFont.PlayersActionFont : descriptionFont.VillainsActionFont);

            foreach (var inline in GetDetailsInlines())
            {
                // The indent goes only in front of each detail run's text, so details appear under
                // the unindented title.
                inline.Text = descriptionFont.Indent + inline.Text;
                yield return inline;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Run> GetDetailsInlines()
        {
            var descriptionFont = ConfigFilterDescription.I;

            // A position line is produced only for a partial mask; for example, BTN | SB gives a
            // line, while all ten positions give none.
            if (Positions != (Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB))
            {
                var positionsString = Positions.ToStringRepresentation();
                var positionInline = new Run(ZenreVex.Properties.Poker.Position + ": " + positionsString).WithFontOptions(descriptionFont.DetailsFont);
                yield return positionInline;
            }

            if (PlayerId != 0)
            {
                yield return new Run($"Player Id = {PlayerId}").WithFontOptions(descriptionFont.DetailsFont);
            }

            foreach (var run in Pars.GetDescription(x => x.GetDescription()))
            {
                yield return run;
            }

            foreach (var range in StatRanges)
            {
                // Ranges whose FilterId fails IsValidEntityId are skipped without notice, but they
                // still count towards the footnote condition below.
                if (range.FilterId.IsValidEntityId<Filter>())
                {
                    yield return new Run(range.GetDescription()).WithFontOptions(descriptionFont.DetailsFont);
                }
            }

            if ((StatRanges.Count > 0) && IsStatRangesAppliedToLeftVillains)
            {
                yield return new Run("*" + ZenreVex.Properties.PopupHudEditor.StatRangesAppliedToLeftVillains).WithFontOptions(descriptionFont.FootnoteFont);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionInFilter SetBetSizing(double left, double right)
        {
            // Stores both bounds in big blinds; for example, SetBetSizing(2, 3) sets
            // AmountInBBLeft to 2 and AmountInBBRight to 3 in one chain.
            return SetPar(ActionParameters.AmountInBBLeft, left)
                .SetPar(ActionParameters.AmountInBBRight, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionInFilter SetPar(ActionParameters par, double value)
        {
            Pars.AddOrSet(par, value);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActionInFilter SetPar(ActionParameters par, bool value = true)
        {
            // Flags share the double dictionary as 1 or 0, and SetPar(par) with no value stores 1.
            Pars.AddOrSet(par, value ? 1 : 0);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemovePar(ActionParameters par)
        {
            Pars.RemoveIfExists(par);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ActionParAttribute : Attribute
    {
        public string DescriptionKey { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
