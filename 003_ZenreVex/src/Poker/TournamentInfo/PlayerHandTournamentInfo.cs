using ZenreVex.ParseAndProcess;

namespace ZenreVex.Poker
{
	/// <summary>
	/// Cодержит информацию о результатах игрока в турнире
	/// </summary>
	public class PlayerHandTournamentInfo
	{
		/// <summary>
		/// Реэнтри
		/// </summary>
		public bool DidRebuy { get; set; }

		/// <summary>
		/// Двойной Реэнтри
		/// </summary>
		public bool DidDoubleRebuy { get; set; }

		/// <summary>
		/// Фишки за Реэнтри
		/// </summary>
		public double RebuyAmount { get; set; }

		/// <summary>
		/// Игрок слился в турнире или закончил
		/// </summary>
		public bool LeftTournament { get; set; }

		/// <summary>
		/// Место в турнире
		/// </summary>
		public int Place { get; set; }

		/// <summary>
		/// Игрок выиграл призовых долларов
		/// </summary>
		public double Prize { get; set; }

		/// <summary>
		/// Игрок выиграл баунти
		/// </summary>
		public double Bounty { get; set; }

		/// <summary>
		/// Кол-во ребаев
		/// </summary>
		public int RebuysCount
		{
			get
			{
				if (!DidRebuy)
					return 0;
				
				if (!DidDoubleRebuy)
					return 1;

				return 2;
			}
		}

		public static PlayerHandTournamentInfo FromParsedData(PlayerTournamentInfoParseData data)
		{
			return new PlayerHandTournamentInfo
				   {
					   DidRebuy = data.DidRebuy ?? false,
					   DidDoubleRebuy = data.DidDoubleRebuy ?? false,
					   RebuyAmount = data.RebuyAmount ?? 0,
					   LeftTournament = data.LeftTournament ?? false,
					   Place = data.Place ?? 0,
					   Prize = data.Prize ?? 0,
					   Bounty = data.Bounty ?? 0
				   };
		}
	}
}
