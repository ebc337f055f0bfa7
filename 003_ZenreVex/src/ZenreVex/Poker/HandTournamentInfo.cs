/*
 * Holds the tournament details attached to one hand. FromParsedData builds an instance from parsed
 * values and fills a default for each value that is missing. BuyInWithRake adds the rake to the
 * buy-in, and GameTypeInHand.Hits compares that total against a filter's BuyIn. When a filter's
 * BuyIn is zero, Hits also uses Currency to accept hands played in Points.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Poker;

public class HandTournamentInfo
{
	private int tournamentId;

	private double buyIn;

	private double rake;

	private TournamentSpeedTypes speedType;

	private int tableSize;

	private Currencies currency;

	private bool hasBounty;

	private SpecialTournamentInfo specialTournamentInfo;

	private bool isDoubleOrNothing;

	private bool isShootout;

	public int TournamentId
	{
		get
		{
			return tournamentId;
		}
		set
		{
			tournamentId = value;
		}
	}

	public double BuyIn
	{
		get
		{
			return buyIn;
		}
		set
		{
			buyIn = value;
		}
	}

	public double Rake
	{
		get
		{
			return rake;
		}
		set
		{
			rake = value;
		}
	}

	/// <summary>
	/// Computed on every read, so it always reflects the current BuyIn and Rake. For example, a
	/// buy-in of 9 and a rake of 1 give 10.
	/// </summary>
	public double BuyInWithRake => BuyIn + Rake;

	public TournamentSpeedTypes SpeedType
	{
		get
		{
			return speedType;
		}
		set
		{
			speedType = value;
		}
	}

	public int TableSize
	{
		get
		{
			return tableSize;
		}
		set
		{
			tableSize = value;
		}
	}

	public Currencies Currency
	{
		get
		{
			return currency;
		}
		set
		{
			currency = value;
		}
	}

	public bool HasBounty
	{
		get
		{
			return hasBounty;
		}
		set
		{
			hasBounty = value;
		}
	}

	public SpecialTournamentInfo SpecialTournamentInfo
	{
		get
		{
			return specialTournamentInfo;
		}
		set
		{
			specialTournamentInfo = value;
		}
	}

	public bool IsDoubleOrNothing
	{
		get
		{
			return isDoubleOrNothing;
		}
		set
		{
			isDoubleOrNothing = value;
		}
	}

	public bool IsShootout
	{
		get
		{
			return isShootout;
		}
		set
		{
			isShootout = value;
		}
	}

	/// <summary>
	/// The defaults are id 0, buy-in and rake 0, Regular speed, table size 10, Dollar currency, and
	/// false for each flag. SpecialTournamentInfo is assigned as given and stays null if the parsed
	/// data has none. Because the table size comes from a separate argument, a caller passing null
	/// gets 10 seats.
	/// </summary>
	public static HandTournamentInfo FromParsedData(TournamentInfoParsed data, int? tableSize)
	{
		return new HandTournamentInfo
		{
			TournamentId = (data.TournamentId ?? 0),
			BuyIn = (data.BuyIn ?? 0.0),
			Rake = (data.Rake ?? 0.0),
			SpeedType = (data.SpeedType ?? TournamentSpeedTypes.Regular),
			TableSize = (tableSize ?? 0xA),
			Currency = (data.Currency ?? Currencies.Dollar),
			HasBounty = (data.HasBounty ?? false),
			SpecialTournamentInfo = data.SpecialTournamentInfo,
			IsDoubleOrNothing = (data.IsDoubleOrNothing ?? false),
			IsShootout = (data.IsShootout ?? false)
		};
	}
}
