using Common;
using NpgsqlTypes;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Database
{
	/// <summary>
	/// Stores imported hand histories (as the light parse read them) in the handhistory table with one binary COPY,
	/// marked with the number of the import that brought them (last_import_nmb); the rows land when it is disposed.
	/// </summary>
	public class SaveHandLightServiceCopyIn : PgCopyIn<HandLightParseResult>
	{
		private readonly int _importNumber;

		public SaveHandLightServiceCopyIn(int importNumber)
		{
			_importNumber = importNumber;
		}

		protected override string CopyCommand =>
			"COPY handhistory (date_played, room_id, gamenumber, hh, last_import_nmb) FROM STDIN (FORMAT BINARY)";

		protected override void WriteIntoStream(HandLightParseResult hand, Npgsql.NpgsqlBinaryImporter writer)
		{
			if (hand.DatePlayed.HasValue)
				writer.Write(hand.DatePlayed.Value, NpgsqlDbType.Timestamp);
			else
				writer.WriteNull();
			writer.Write((short)hand.Room, NpgsqlDbType.Smallint);
			writer.Write(hand.GameNumber, NpgsqlDbType.Bigint);
			writer.Write(hand.HH.ToString(), NpgsqlDbType.Text);
			writer.Write(_importNumber, NpgsqlDbType.Integer);
		}
	}
}
