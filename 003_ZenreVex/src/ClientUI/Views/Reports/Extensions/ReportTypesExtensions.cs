/*
 * Maps each ReportTypes value to localized text from the Poker resources. One method gives the
 * report's display name and the other gives the label of its first column. The two switches cover
 * different sets of types. Any value a switch does not list throws NotImplementedException.
 */
using ZenreVex.Properties;
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    using Poker = ZenreVex.Properties.Poker;

    public static class ReportTypesExtensions
    {
        #region Methods

        /// <summary>
        /// Returns the report title, for example MultiTable gives the NumberOfTables text.
        /// </summary>
        public static string GetName(this ReportTypes reportType)
        {
            switch (reportType)
            {
                case ReportTypes.Positions:
                    return Poker.Positions;

                case ReportTypes.PositionsFullRing:
                    return Poker.PositionsFullRing;

                case ReportTypes.MultiTable:
                    return Poker.NumberOfTables;

                case ReportTypes.Rooms:
                    return Poker.Rooms;

                // Cash and tournament results share one title; they differ only in their first
                // column header.
                case ReportTypes.Results:
                case ReportTypes.TournamentsResults:
                    return Poker.Results;

                case ReportTypes.FishCount:
                    return Poker.NumberOfFishes;

                case ReportTypes.StackSizes:
                    return Poker.Stacksizes;

                case ReportTypes.Graphs:
                    return Poker.Graphs;

                case ReportTypes.BbAmount:
                    return Poker.BigBlindSize;

                case ReportTypes.BuyIns:
                    return Poker.BuyIns;

                case ReportTypes.LastTournaments:
                    return Poker.LastTournaments;

                default:
                    // Thrown for any enum value that has no case above, including values added to
                    // ReportTypes later.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Graphs and LastTournaments have no case here, so asking for their first column header
        /// throws.
        /// </summary>
        public static string GetFirstColumnHeader(this ReportTypes reportType)
        {
            switch (reportType)
            {
                case ReportTypes.Positions:
                case ReportTypes.PositionsFullRing:
                    return Poker.Position;

                case ReportTypes.Rooms:
                    return Poker.Room;

                // For these types, the first column label is the same resource as the report title
                // from GetName.
                case ReportTypes.MultiTable:
                    return Poker.NumberOfTables;

                case ReportTypes.Results:
                    return Poker.GameType;

                case ReportTypes.FishCount:
                    return Poker.NumberOfFishes;

                case ReportTypes.StackSizes:
                    return Poker.Stacksize;

                case ReportTypes.BbAmount:
                    return Poker.BigBlindSize;

                case ReportTypes.BuyIns:
                    return Poker.BuyIn;

                // Tournament results group rows by tournament type, while cash Results group them
                // by game type.
                case ReportTypes.TournamentsResults:
                    return Poker.TournamentType;

                default:
                    throw new NotImplementedException();
            }
        }

        #endregion Methods
    }
}
