/*
 * Describes a tournament format by room, game flags, table size, buy-in net of rake, rake and
 * currency. FromTournamentInfo copies a TournamentInfo's fields into a default struct. ToString
 * reads the same fields to build a label made of the buy-in, a format tag and a table-size tag.
 * CompareTo checks the fields in a fixed order until one differs.
 */
using System;
using Common;
using ZenreVex.Common;
using ZenreVex.DataView;
using ZenreVex.Poker;
using ZenreVex.Properties;

namespace ZenreVex.DataModel
{
    public struct TournamentType : IComparable<TournamentType>, IHasCurrency
    {
        /// <summary>
        /// Throws ArgumentNullException on null info. A null IsMtt is read as not MTT. The stored
        /// BuyIn is net of rake: a buy-in of 11 with rake 1 gives BuyIn 10 and Rake 1.
        /// </summary>
        public static TournamentType FromTournamentInfo(TournamentInfo info)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));

            var tournamentType = default(TournamentType);
            tournamentType.Room = info.Room;
            tournamentType.IsMTT = info.IsMtt ?? false;
            tournamentType.BuyIn = info.BuyIn - info.Rake;
            tournamentType.Rake = info.Rake;
            tournamentType.Currency = info.Currency;
            tournamentType.IsDoubleOrNothing = info.IsDoubleOrNothing;
            tournamentType.IsOmaha = info.IsOmaha;
            tournamentType.HasBounty = info.HasBounty;
            tournamentType.IsLimit = info.IsLimit;
            tournamentType.TableSize = info.TableSize;

            return tournamentType;
        }

        public override string ToString()
        {
            // Points show the amount followed by the abbreviation and never show the rake. Other
            // currencies put the abbreviation first and add "+rake" only when the rake is above
            // zero. For example, BuyIn 10, Rake 1, an MTT and TableSize 9 give abbreviation, 10,
            // +, abbreviation, 1, then " MTT 9max".
            string result;
            if (BuyIn == null)
                result = Properties.Poker.UnknownBuyin;
            else
            {
                if (Currency == Currencies.Points)
                    result = BuyIn.Value.Rounded(2) + Currency.ToAbbreviation();
                else
                {
                    result = Currency.ToAbbreviation() + BuyIn.Value.Rounded(2);

                    if (Rake != null && Rake > 0.0)
                        result = result + "+" + Currency.ToAbbreviation() + Rake.Value.Rounded(2);
                }
            }

            // The Spin&Go label replaces all the format tags below, including the table-size tag.
            if (IsSpinNGo)
            {
                result += " SpinNGo";
            }
            else
            {
                result = result + " " + (IsMTT ? "MTT" : "STT");

                if (IsOmaha)
                    result += " Omaha";
                if (IsLimit)
                    result += " LIM";
                if (IsDoubleOrNothing)
                    result += Room == Rooms.PokerStars ? " Fifty50" : null;
                if (HasBounty)
                    result += " Knockout";
                // Two seats show as HU; any other size, including 0, shows as the number followed
                // by "max".
                if (TableSize == 2)
                    result += " HU";
                else
                    result += $" {TableSize}max";
            }

            return result;
        }

        #region Equals

        /// <summary>
        /// Fields are compared in this order, so for example every non-Omaha type sorts before
        /// every Omaha type, since false precedes true.
        /// </summary>
        public int CompareTo(TournamentType other)
        {
            if (IsOmaha != other.IsOmaha)
                return IsOmaha.CompareTo(other.IsOmaha);

            if (IsLimit != other.IsLimit)
                return IsLimit.CompareTo(other.IsLimit);

            if (IsMTT != other.IsMTT)
                return IsMTT.CompareTo(other.IsMTT);

            if (IsDoubleOrNothing != other.IsDoubleOrNothing)
                return IsDoubleOrNothing.CompareTo(other.IsDoubleOrNothing);

            if (IsSpinNGo != other.IsSpinNGo)
                return IsSpinNGo.CompareTo(other.IsSpinNGo);

            if (HasBounty != other.HasBounty)
                return HasBounty.CompareTo(other.HasBounty);

            if (TableSize != other.TableSize)
                return TableSize.CompareTo(other.TableSize);

            // A null BuyIn sorts first. When only the other BuyIn is null, comparing a double
            // against a null object returns 1. Rake is handled the same way.
            if (BuyIn != other.BuyIn)
            {
                if (BuyIn == null)
                    return -1;

                return BuyIn.Value.CompareTo(other.BuyIn);
            }

            if (Rake != other.Rake)
            {
                if (Rake == null)
                    return -1;

                return Rake.Value.CompareTo(other.Rake);
            }

            if (Currency != other.Currency)
                return Currency.CompareTo(other.Currency);

            if (Room != other.Room)
                return Room.CompareTo(other.Room);

            // When all compared fields are equal, the hash codes break the remaining tie.
            return GetHashCode().CompareTo(other.GetHashCode());
        }

        #endregion

        public Rooms Room;
        public bool IsMTT;
        public int TableSize;
        public double? BuyIn;
        public double? Rake;
        public Currencies Currency { get; set; }
        public bool HasBounty;
        public bool IsDoubleOrNothing;
        public bool IsOmaha;
        public bool IsLimit;
        /// <summary>
        /// Derived rather than stored: a three-seat PartyPoker table counts as Spin&amp;Go whatever
        /// IsMTT says.
        /// </summary>
        public bool IsSpinNGo => Room == Rooms.PartyPoker && TableSize == 3;
    }
}
