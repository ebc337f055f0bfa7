/*
 * Writes one players-statistics record as a row of a PostgreSQL binary COPY. The fields are the
 * nickname, the room as an integer, the whole serialized record, its stat map, the serialized
 * winnings summary and its total hand count. Binary COPY requires these writes to follow the
 * column order of the COPY command.
 */
using Common;
using ZenreVex.DataModel;

namespace ZenreVex.Database
{
	public partial class SavePsdCachePartialCopyIn : PgCopyIn<PlayersStatisticsData>
	{
		protected override void WriteIntoStream(PlayersStatisticsData psd, Npgsql.NpgsqlBinaryImporter writer)
		{
			writer.Write(psd.Player.Nickname, NpgsqlTypes.NpgsqlDbType.Text);
			writer.Write((int)psd.Player.Room, NpgsqlTypes.NpgsqlDbType.Integer);
			writer.Write(ProtoHelper.SerializeToBytes(psd), NpgsqlTypes.NpgsqlDbType.Bytea);
			writer.Write(PsdStatMapHelper.GetMapBytes(psd), NpgsqlTypes.NpgsqlDbType.Bytea);
			writer.Write(ProtoHelper.SerializeToBytes(psd.WinnningsSummary), NpgsqlTypes.NpgsqlDbType.Bytea);
			writer.Write(psd.WinnningsSummary.TotalHandsCount, NpgsqlTypes.NpgsqlDbType.Integer);
		}
	}
}
