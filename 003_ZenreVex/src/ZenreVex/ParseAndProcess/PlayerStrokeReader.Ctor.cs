using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.ParseAndProcess
{
  public partial class PlayerStrokeReader
  {
    public PlayerStrokeReader(PlayerParsedData player, StringReader reader)
    {
      Player = player;
      stringReader = reader;
    }
  }
}
