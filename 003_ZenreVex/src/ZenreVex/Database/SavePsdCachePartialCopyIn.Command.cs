namespace ZenreVex.Database
{
	public partial class SavePsdCachePartialCopyIn
	{
		protected override string CopyCommand =>
			"COPY player_pdi (nickname, room_id, pdi, pdi_map, winnings_summary, hands_count) FROM STDIN (FORMAT BINARY)";
	}
}
