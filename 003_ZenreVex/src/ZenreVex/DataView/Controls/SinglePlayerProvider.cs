/*
 * Serves as an IPlayersProvider that yields exactly one player, the NicknameRoom kept in _room.
 */
using System.Collections.Generic;
using ZenreVex.Common;
using ZenreVex.Poker;
using Microsoft.Win32;

namespace ZenreVex.DataView.Controls
{
  public class SinglePlayerProvider : IPlayersProvider
  {
    private readonly NicknameRoom _room;

    public IEnumerable<NicknameRoom> GetPlayers()
    {
      yield return _room;
    }
  }
}
