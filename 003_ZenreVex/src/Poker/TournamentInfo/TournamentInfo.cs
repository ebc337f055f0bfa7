/*
 * Holds per-tournament data serialized with protobuf and packs table size, speed, bounty flag,
 * initial big blind, currency, game flags and room into the single BitData long through BitHelper,
 * so each of those setters rewrites part of that one field. DetectIsMtt works out from a hand
 * whether the tournament is multi-table. It caches any definite answer in IsMtt, so later calls
 * return it at once, and keeps the first table name's hash in TableIdHash to compare against later
 * hands.
 */
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using ProtoBuf;

namespace ZenreVex.Poker
{
	[ProtoContract]
	public class TournamentInfo : IHasId
	{
		private int _id;
		[ProtoMember(2)] public float? BuyIn;
		[ProtoMember(3)] public float? Rake;
		[ProtoMember(4)] public short InitialStacksize;
		[ProtoMember(5)] public int TotalPlayers;
		[ProtoMember(6)] public long BitData;
		[ProtoMember(7)] public int TableIdHash;

		[ProtoMember(1)]
		public int Id { get => _id; set => _id = value; }

		public double? RebuyAmount => BuyIn;

		/// <summary>
		/// Divides as double, so an unset InitialBbAmount of 0 yields infinity, or NaN for a zero
		/// stack, instead of throwing.
		/// </summary>
		public double InitialStacksizeInBb => InitialStacksize / (double)InitialBbAmount;

		/// <summary>
		/// Кол-во мест за столом
		/// </summary>
		public int TableSize
		{
			// Stored as the seat count minus 2: a 6-seat table writes 4 and reads back 4 + 2.
			get => (int)BitHelper.GetBits(BitData, 3, 2) + 2;
			set => BitData = BitHelper.SetBits(BitData, (value - 2), 3, 2);
		}

		/// <summary>
		/// Скорость турнира
		/// </summary>
		public TournamentSpeedTypes SpeedType
		{
			get => (TournamentSpeedTypes)(int)BitHelper.GetBits(BitData, 2, 0);
			set => BitData = BitHelper.SetBits(BitData, (int)value, 2, 0);
		}

		/// <summary>
		/// У турнира есть баунти
		/// </summary>
		public bool HasBounty
		{
			get => BitHelper.GetBoolFromBits(BitData, 9);
			set => BitData = BitHelper.SetBool(BitData, 9, value);
		}

		public int InitialBbAmount
		{
			get => (int)BitHelper.GetBits(BitData, 9, 10);
			set => BitData = BitHelper.SetBits(BitData, (short)value, 9, 10);
		}

		public Currencies Currency
		{
			get => (Currencies)(int)BitHelper.GetBits(BitData, 3, 20);
			set => BitData = BitHelper.SetBits(BitData, (int)value, 3, 20);
		}

		public bool? IsMtt
		{
			get => BitHelper.GetNullableBoolFromBits(BitData, 23);
			set => BitData = BitHelper.SetNullableBool(BitData, value, 23);
		}

		public bool IsDoubleOrNothing
		{
			get => BitHelper.GetBoolFromBits(BitData, 25);
			set => BitData = BitHelper.SetBool(BitData, 25, value);
		}

		public bool IsOmaha
		{
			get => BitHelper.GetBoolFromBits(BitData, 26);
			set => BitData = BitHelper.SetBool(BitData, 26, value);
		}
		public bool IsLimit
		{
			get => BitHelper.GetBoolFromBits(BitData, 27);
			set => BitData = BitHelper.SetBool(BitData, 27, value);
		}

		public Rooms Room
		{
			get
			{
				// The setter writes only this field; when it reads zero, the getter falls back to
				// the second field read with arguments 4, 5.
				var room = BitHelper.GetBits(BitData, 7, 28);
				if(room != 0)
					return (Rooms)(int)room;

				return (Rooms)(int)BitHelper.GetBits(BitData, 4, 5);
			}
			set => BitData = BitHelper.SetBits(BitData, (int)value, 7, 28);
		}


		/// <summary>
		/// Checks run in order and the first decisive one wins: a table number above 1, a changed
		/// table name, a departed player placed above 11th (12th means MTT), a PokerStars departure
		/// with a prize, the special tournament info, double-or-nothing and spin-n-go. A null
		/// result is not cached, so a later hand can still decide.
		/// </summary>
		public bool? DetectIsMtt(Hand hand)
		{
			if (IsMtt != null)
				return IsMtt;

			if (hand.TableNumber > 1)
			{
				IsMtt = true;
				return true;
			}

			var tableIdHash = hand.TableName.GetHashCode();
			if (TableIdHash == 0)
			{
				TableIdHash = tableIdHash;
			}
			else if (TableIdHash != tableIdHash)
			{
				IsMtt = true;
				return true;
			}

			foreach (var player in hand.Players.Where(x => x.TournamentInfo.LeftTournament))
			{
				if (player.TournamentInfo.Place > 11)
				{
					IsMtt = true;
					return true;
				}

				if (player.TournamentInfo.Prize > 0 && hand.Room == Rooms.PokerStars)
				{
					IsMtt = false;
					return false;
				}
			}

			if (hand.Players.Any(x => x.TournamentInfo.LeftTournament && x.TournamentInfo.Place > 11))
			{
				IsMtt = true;
				return true;
			}

			if (hand.TournamentInfo.SpecialTournamentInfo != null && hand.TournamentInfo.SpecialTournamentInfo.IsMtt)
			{
				IsMtt = true;
				return true;
			}

			if (hand.TournamentInfo.IsDoubleOrNothing)
			{
				IsMtt = false;
				return false;
			}

			if (hand.IsSpinNGo)
			{
				IsMtt = false;
				return false;
			}

			return null;
		}
	}
}
