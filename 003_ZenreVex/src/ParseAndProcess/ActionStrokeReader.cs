/*
 * Reads the next word from the shared reader and turns it into the player's action type, returning
 * itself so the reads can be chained.
 */
using System;
using ZenreVex.ParseAndProcess.Parsers;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess
{
public partial class ActionStrokeReader
{
	public readonly PlayerParsedData Player;

	private readonly StringReader m_Reader;

	public ActionParsedData Action;

	public StringReader Reader
	{
		get
		{
			return this.m_Reader;
		}
	}

	public ActionStrokeReader ReadActionType()
	{
		string text = this.m_Reader.ReadWord();
		// The singular and plural verb forms give the same type. Any other word leaves Action.Type
		// as it was.
		if (text == "raise" || text == "raises")
		{
			this.Action.Type = new ActionTypes?(ActionTypes.Raise);
		}
		else if (text == "call" || text == "calls")
		{
			this.Action.Type = new ActionTypes?(ActionTypes.Call);
		}
		else if (text == "fold" || text == "folds")
		{
			this.Action.Type = new ActionTypes?(ActionTypes.Fold);
		}
		else if (text == "bet" || text == "bets")
		{
			this.Action.Type = new ActionTypes?(ActionTypes.Bet);
		}
		else if (text == "check" || text == "checks")
		{
			this.Action.Type = new ActionTypes?(ActionTypes.Check);
		}
		return this;
	}
}
}
