/*
 * Stores each player's PlayerColorMarker keyed by NicknameRoom through the inherited key-value
 * repository.
 */
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex.Database
{
	public class ColorMarkersRepository : KeyValueRepository<NicknameRoom, PlayerColorMarker>
	{
	}
}
