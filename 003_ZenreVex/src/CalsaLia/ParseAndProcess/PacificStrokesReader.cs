/*
 * When the base reader finds no player on the current line, this tries to read the line as a big
 * blind post and builds the player from it. The amount read becomes the hand's big blind, which is
 * shared state, so this happens at most once per hand. The new player is seated after the small
 * blind poster and added to both player lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace ZenreVex.ParseAndProcess
{
  public class PacificStrokesReader : StrokesReader
  {
    public PacificStrokesReader(List<string> strokes, HandParseResult handParseResult) : base(strokes, handParseResult)
    {
    }

    public PacificStrokesReader(List<string> strokes) : base(strokes)
    {
    }

    public override PlayerParsedData ReadPlayer()
    {
      PlayerParsedData player = base.ReadPlayer();
      if (player != null)
        return player;

      if (this.HandParseResult.BBAmount != null)
        return null;

      int index = CurrentStroke.IndexOf("posts big blind", StringComparison.Ordinal);
      if (index == -1)
        return null;

      this.HandParseResult.BBAmount = Current.SkipTo(index + "posts big blind".Length + 1).ReadDouble();
      // The nickname is the text before the " posts big blind" phrase. The stack is set to 100 big
      // blinds, so a blind of 0.5 gives 50.
      player = new PlayerParsedData() {Nickname = CurrentStroke.Substring(0, CurrentStroke.IndexOf("posts big blind", StringComparison.Ordinal) - 1), Stacksize = this.HandParseResult.BBAmount.Value*100 };

      // With no small blind poster this yields seat 1.
      int seat = (PlayersSorted.FirstOrDefault(x => x.PostedSmallBlind == true)?.SeatNmb ?? 0) + 1;

      // Wraps past the last seat, with 10 seats assumed when the table size is unknown: a small
      // blind in seat 6 of 6 gives 7, which becomes 1.
      if (seat > (this.HandParseResult.TableSize ?? 10))
        seat = 1;

      player.SeatNmb = seat;

      player.PostedBigBlind = true;
      PlayersSorted.Add(player);
      // Keeps the longest nicknames first.
      PlayersSorted.SortBy(x => - x.Nickname.Length);
      HandParseResult.PlayersParseData.Add(player);
      HandParseResult.PlayersParseData.SortBy(x => x.SeatNmb);
      Current.SkipTo(player.Nickname.Length);

      return player;
    }
  }
}
