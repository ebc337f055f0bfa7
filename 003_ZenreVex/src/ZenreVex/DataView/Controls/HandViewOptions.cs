/*
 * Holds two hand view switches: AssignReplayer starts true and DisplayDatePlayed starts false.
 */
using Microsoft.Win32;

namespace ZenreVex.DataView.Controls
{
  public class HandViewOptions
  {
    public bool AssignReplayer { get; set; } = true;
    public bool DisplayDatePlayed { get; set; }
  }
}
