using Range = ZenreVex.Common.Range;

namespace ZenreVex.DataView
{
   public partial class TournamentInfoFilter
   {
       /// <summary>
       /// The ranges HitsAllHands takes for every tournament: any buy-in, initial stack and number of players, tables of 2-10.
       /// </summary>
       public TournamentInfoFilter()
       {
           BuyIn = Range.ZeroToInf;
           InitialStacksizeInBb = Range.ZeroToInf;
           TableSize = new Range(2, 10);
           TotalPlayers = Range.ZeroToInf;
       }
   }
}
