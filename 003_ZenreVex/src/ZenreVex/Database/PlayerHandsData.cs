/*
 * Bundles a server connection, a database name and a database type as the result of a database
 * choice, and defines one flag mask that ORs five database types together.
 */
using ZenreVex.Poker;

namespace ZenreVex.Database
{
  public class PlayerHandsData
  {
    private NicknameRoom _nickname;
    public NicknameRoom Player
    {
      get { return this._nickname; }
      set { this._nickname = value; }
    }

    public int HandsCount
    {
      get { return this.WinningsSummary.CashWinData.HandsCount + this.WinningsSummary.TournamentsWinData.HandsCount; }
    }

    private DataModel.PlayerWinningsSummary _winningsSummary;
    public DataModel.PlayerWinningsSummary WinningsSummary
    {
      get { return this._winningsSummary; }
      set { this._winningsSummary = value; }
    }

    /// <summary>
    /// Adds the argument's cash and tournament winnings into this record and returns this instance;
    /// the argument's player is not copied.
    /// </summary>
    public PlayerHandsData Add(PlayerHandsData data)
    {
      if (this.WinningsSummary != null)
      {
        this.WinningsSummary.CashWinData.Add(data.WinningsSummary.CashWinData);
        this.WinningsSummary.TournamentsWinData.Add(data.WinningsSummary.TournamentsWinData);
      }
      else
      {
        // With no summary yet, this record takes the argument's summary object by reference rather
        // than a copy.
        this.WinningsSummary = data.WinningsSummary;
      }

      return this;
    }
  }
}
