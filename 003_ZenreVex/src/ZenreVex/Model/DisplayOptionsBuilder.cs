/*
 * Fills one DisplayOptions value through a fluent chain. Every property and method writes into the
 * shared _displayOptions field and returns this same builder, so settings pile up across calls
 * until Build hands back the result. Reading a getter such as IsReg, PlayerCO or HeroBTN changes
 * the options. Player* properties go through PlayerPosition to set Position, Hero* properties go
 * through VillainPosition to set HerosPosition, and the XvsY shortcuts pair one of each. Flag and
 * hands-range settings go through Change.
 */
using System;
using ZenreVex.Common;
using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model.Builders
{

    public partial class DisplayOptionsBuilder
    {

        /// <summary>
        /// Shared target that every chained call writes into and that Build returns.
        /// </summary>
        public DisplayOptions _displayOptions;

        public DisplayOptionsBuilder IsReg
        {
            get => Change(__ => __.IsReg = true);
        }

        public DisplayOptionsBuilder IsFish
        {
            get => Change(__ => __.IsFish = true);
        }

        /// <summary>
        /// The lower bound is fixed at 0, so HandsCountMax(50) gives a range of 0 to 50.
        /// </summary>
        public DisplayOptionsBuilder HandsCountMax(int right) => HandsCount(left: 0, right: right);

        /// <summary>
        /// Leaves the upper bound open, so HandsCountMin(20) gives a range of 20 up to positive
        /// infinity.
        /// </summary>
        public DisplayOptionsBuilder HandsCountMin(int left) => Change(__ => __.HandsRange = new Range(min: left, max: Double.PositiveInfinity));


        /// <summary>
        /// Replaces any earlier hands range as a whole, so chaining
        /// HandsCountMax(50).HandsCountMin(20) ends at 20 to infinity rather than 20 to 50.
        /// </summary>
        public DisplayOptionsBuilder HandsCount(int left, int right) => Change(__ => __.HandsRange = new Range(
            min: left,
            max: right
        ));

        /// <summary>
        /// Each shortcut sets Position through its Player* half and HerosPosition through its Hero*
        /// half, so BTNvsCO leaves Position = BTN and HerosPosition = CO.
        /// </summary>
        public DisplayOptionsBuilder MP1vsMP2 => PlayerMP1.HeroMP2;
        public DisplayOptionsBuilder COvsEP => PlayerCO.HeroEP;
        public DisplayOptionsBuilder BTNvsEP => PlayerBTN.HeroEP;
        public DisplayOptionsBuilder SBvsEP => PlayerSB.HeroEP;
        public DisplayOptionsBuilder BBvsEP => PlayerBB.HeroEP;
        public DisplayOptionsBuilder BTNvsCO => PlayerBTN.HeroCO;
        public DisplayOptionsBuilder SBvsCO => PlayerSB.HeroCO;
        public DisplayOptionsBuilder BBvsCO => PlayerBB.HeroCO;
        public DisplayOptionsBuilder SBvsBTN => PlayerSB.HeroBTN;
        public DisplayOptionsBuilder BBvsBTN => PlayerBB.HeroBTN;

        public DisplayOptionsBuilder PlayerEP
        {
            // Bitwise OR joins the six early positions, UTG through MP2, into one Positions value.
            get => PlayerPosition(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2);
        }

        public DisplayOptionsBuilder PlayerMP1
        {
            get => PlayerPosition(Positions.MP1);
        }

        public DisplayOptionsBuilder PlayerMP2
        {
            get => PlayerPosition(Positions.MP2);
        }

        public DisplayOptionsBuilder PlayerCO
        {
            get => PlayerPosition(Positions.CO);
        }

        public DisplayOptionsBuilder PlayerBTN
        {
            get => PlayerPosition(Positions.BTN);
        }

        public DisplayOptionsBuilder PlayerSB
        {
            get => PlayerPosition(Positions.SB);
        }

        public DisplayOptionsBuilder PlayerBB
        {
            get => PlayerPosition(Positions.BB);
        }

        public DisplayOptionsBuilder PlayerBlinds
        {
            get => PlayerPosition(Positions.SB | Positions.BB);
        }

        public DisplayOptionsBuilder HeroEP
        {
            get => VillainPosition(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2);
        }

        public DisplayOptionsBuilder HeroMP1
        {
            get => VillainPosition(Positions.MP1);
        }

        public DisplayOptionsBuilder HeroMP2
        {
            get => VillainPosition(Positions.MP2);
        }

        public DisplayOptionsBuilder HeroCO
        {
            get => VillainPosition(Positions.CO);
        }

        public DisplayOptionsBuilder HeroBTN
        {
            get => VillainPosition(Positions.BTN);
        }

        public DisplayOptionsBuilder HeroSB
        {
            get => VillainPosition(Positions.SB);
        }

        public DisplayOptionsBuilder HeroBB
        {
            get => VillainPosition(Positions.BB);
        }

        public DisplayOptionsBuilder HeroBlinds
        {
            get => VillainPosition(Positions.SB | Positions.BB);
        }

        public DisplayOptionsBuilder IsOutOfPositionToHeroPreflop
        {
            get => Change(__ => __.IsOutOfPositionToHeroPreflop = true);
        }

        public DisplayOptionsBuilder IsInPositionToHeroPreflop
        {
            get => Change(__ => __.IsInPositionToHeroPreflop = true);
        }

        /// <summary>
        /// Overwrites Position rather than merging with it, so PlayerCO.PlayerBTN ends with BTN
        /// alone.
        /// </summary>
        public DisplayOptionsBuilder PlayerPosition(Positions pos)
        {
            _displayOptions.Position = pos;
            return this;
        }

        /// <summary>
        /// Sets HerosPosition, and a later call replaces whatever an earlier one set.
        /// </summary>
        public DisplayOptionsBuilder VillainPosition(Positions pos)
        {
            _displayOptions.HerosPosition = pos;
            return this;
        }

        /// <summary>
        /// Runs the action on the shared options at the moment of the call, so settings apply in
        /// chain order.
        /// </summary>
        public DisplayOptionsBuilder Change(Action<DisplayOptions> action)
        {
            action.Invoke(_displayOptions);
            return this;
        }

        /// <summary>
        /// Returns the options as currently held in the field.
        /// </summary>
        public DisplayOptions Build() => _displayOptions;
    }
}
