/*
 * Reads fields from one player's line through a shared StringReader and stores them on that
 * player's parsed data or on the hand-level result. Each method advances the reader and returns
 * the same instance, so calls chain in the order the fields appear in the text. Blinds and ante go
 * to HandParseResult, while showdown winnings add up on the player.
 */
using System;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
  public partial class PlayerStrokeReader
  {
    public readonly PlayerParsedData Player;
    private readonly StringReader stringReader;

    public StringReader Reader => stringReader;
    public PlayerStrokeReader Skip(int count)
    {
      this.stringReader.Skip(count);
      return this;
    }

    public PlayerStrokeReader ReadDouble(Action<double> action)
    {
      action(stringReader.ReadDouble());
      return this;
    }

    public PlayerStrokeReader ReadCard(Action<Card> action)
    {
      action(stringReader.ReadCard());
      return this;
    }

    public PlayerStrokeReader MoveAfter(string s)
    {
      this.stringReader.SkipAfter(s);
      return this;
    }

    public PlayerStrokeReader ReadPotWonAtSdAfter(string s)
    {
      // MoveAfter runs first, so the number is read just after s; the amount is added, so two
      // winning lines of 1.5 and 2 give 3.5.
      Player.PotWonAtSd = Player.PotWonAtSd + MoveAfter(s).Reader.ReadDouble();
      return this;
    }

    public PlayerStrokeReader ReadPotWonAtSd()
    {
      Player.PotWonAtSd = Player.PotWonAtSd + Reader.ReadDouble();
      return this;
    }

    public PlayerStrokeReader ReadBBAmount()
    {
      // Each call overwrites the hand's big blind amount and marks this player as having posted
      // it.
      this.stringReader.HandParseResult.BBAmount = Reader.ReadDouble();
      Player.PostedBigBlind = true;
      return this;
    }

    public PlayerStrokeReader ReadSBAmount()
    {
      this.stringReader.HandParseResult.SBAmount = Reader.ReadDouble();
      Player.PostedSmallBlind = true;
      return this;
    }

    public PlayerStrokeReader ReadAnte()
    {
      // Unlike the blinds, no player flag is set here.
      this.stringReader.HandParseResult.Ante = Reader.ReadDouble();
      return this;
    }

    public PlayerStrokeReader ReadReturnedBet()
    {
      Player.ReturnedBet = Reader.ReadDouble();
      return this;
    }

    public PlayerStrokeReader ReadTournamentPlace()
    {
      // Reading a place also marks the player as out of the tournament.
      Player.TournamentInfo.Place = this.stringReader.ReadInt();
      Player.TournamentInfo.LeftTournament = true;
      return this;
    }

    public PlayerStrokeReader ReadPrize()
    {
      Player.TournamentInfo.AddPrize(this.stringReader.ReadDouble());
      return this;
    }

    public PlayerStrokeReader ReadBounty()
    {
      Player.TournamentInfo.AddBounty(this.stringReader.ReadDouble());
      return this;
    }

    public override string ToString()
    {
      return this.stringReader.ToString();
    }
  }
}
