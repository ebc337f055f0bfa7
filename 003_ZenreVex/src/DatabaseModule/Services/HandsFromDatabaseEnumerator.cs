/*
 * Streams Hand objects from one SQL query. The connection, command and reader open lazily on the
 * first MoveNext, and the query text is taken from the delegate once and then kept. Rows that fail
 * to parse are logged as warnings and skipped. Dispose releases all three resources. Reset only
 * disposes, so the next MoveNext reopens them and reruns the cached query from the start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Npgsql;

namespace ZenreVex.Database
{
	public class HandsFromDatabaseEnumerator: IEnumerator<Hand>
	{
		private readonly Func<string> getQueryValue;
		private Hand hand;
		private string query;
		private NpgsqlConnection connection;
		private NpgsqlCommand command;
		private NpgsqlDataReader dataReader;

		public HandsFromDatabaseEnumerator(Func<string> getQuery)
		{
			getQueryValue = getQuery;
		}

		public void Dispose()
		{
			if (dataReader != null)
				dataReader.Dispose();
			if (command != null)
				command.Dispose();
			if (connection != null)
			{
				connection.Close();
				connection.Dispose();
			}

			dataReader = null;
			command = null;
			connection = null;
		}

		public bool MoveNext()
		{
			if (query == null)
				query = getQueryValue();

			// Expects column 0 to hold the hand id, column 1 the room id and column 2 the hand
			// history text.
			while (DataReader.Read())
			{
				var parsed = false;
				try
				{
					hand = Hand.FromDatabaseHh(DataReader[0].ToInt(), (Rooms)DataReader[1].ToInt(), DataReader[2].ToString(), null);
					parsed = true;
				}
				catch (Exception e)
				{
					// A bad row is logged and the loop reads the next one, so one corrupt hand
					// does not stop the sequence.
					LogSessions.Database.LogExceptionUnique($"In HandsFromDatabaseEnumerator.MoveNext", e, level: Level.Warning);
				}

				if (parsed)
					return true;
			}

			// Returned once the reader is exhausted; Current still holds the last parsed hand.
			return false;
		}

		public void Reset()
		{
			Dispose();
		}

		public Hand Current
		{
			get { return hand; }
		}

		object IEnumerator.Current
		{
			get { return Current; }
		}

		public string Query
		{
			get { return query; }
		}

		public NpgsqlConnection Connection
		{
			get
			{
				// Opens the connection on first access; the later properties build on it in the
				// order connection, command, reader.
				return connection ?? (connection = ConnectionProvider.GetOpened());
			}
		}

		public NpgsqlCommand Command 
		{
			get
			{
				return command ?? (command = new NpgsqlCommand(Query, Connection));
			}
		}

		public NpgsqlDataReader DataReader
		{
			get
			{
				return dataReader ?? (dataReader = Command.ExecuteReader());
			}
		}
	}
}
