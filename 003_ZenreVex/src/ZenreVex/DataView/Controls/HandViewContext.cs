/*
 * Groups what a hand view needs in public fields: a replayer hand list provider, note groups, a
 * filter id, its HandView config and a focused-player provider.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.Config;
using ZenreVex.DataView.HandList;
using ZenreVex.Model;
using Microsoft.Win32;

namespace ZenreVex.DataView.Controls
{
  public class HandViewContext
  {
    public IReplayerHandListProvider ReplayerHandListProvider;
    public List<NoteGroup> NoteGroups;
    public int FilterId;
    // HandView config
    public ConfigHandView Config;
    public IFocusedPlayerProvider IFocusedPlayerProvider;
  }
}
