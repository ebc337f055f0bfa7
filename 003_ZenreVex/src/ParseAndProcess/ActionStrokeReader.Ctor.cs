using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.ParseAndProcess
{
public partial class ActionStrokeReader
{
	/// <summary>
	///     Reads an action of <paramref name="player"/> from the rest of the stroke
	/// </summary>
	public ActionStrokeReader(PlayerParsedData player, StringReader reader)
	{
		this.Player = player;
		this.m_Reader = reader;
		this.Action = new ActionParsedData { Nickname = player.Nickname };
	}
}
}
