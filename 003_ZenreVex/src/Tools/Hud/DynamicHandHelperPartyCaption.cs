/*
 * Turns a PartyPoker dynamic hand-history message into a Hand for the HUD. OnReceived runs inside
 * the sync lock and strips a HANDLE header and an optional SITOUT header from the message before
 * it parses the rest. It rejects hands that lack either first blind poster. It then tags the hand
 * with the table window, the hero name, the sitting-out seats and a startup flag tracked in
 * startupHandsNumbers. GetHandDynamicId returns the first element of msg.GetStrokes().
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;
using Gurock.SmartInspect;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Hud
{
    public partial class DynamicHandHelperPartyCaption : IDynamicHandHelper
    {
		private readonly IHeronameProvider heronameProvider;
		private object sync;
		/// <summary>
		/// Game numbers already seen; a hand whose number is absent is flagged as a startup hand,
		/// then its number is added with AddExpirable.
		/// </summary>
		private ExpirableHashSet<long> startupHandsNumbers;
        private IRegHelper regHelper;

		#region OnReceived

		public Hand OnReceived(string msg)
        {
			Hand hand = null;

			// by some reason dynamic hh sometimes comes dublicates very quickly
			lock (sync)
	        {
		        try
		        {
			        Session lso = LogSessions.Hud;
			        lso.LogString("PP Dynamic", msg);

			        // Messages without a "Dealt to " text are ignored, and null is returned.
			        if (msg.Contains("Dealt to "))
			        {
				        // Getting HWND
				        IntPtr hwnd = new IntPtr(Int64.Parse(msg.BetweenFirstAndNext("HANDLE=", "\r\n"), NumberStyles.HexNumber));
				        // Drop the HANDLE line just parsed as hex, so the SITOUT and #Game checks
				        // look at the line after it.
				        msg = msg.FromFirstToEnd("\r\n");

				        // Getting Sit out strip
				        string sitOutsStr = null;
				        if (msg.StartsWith("SITOUT"))
				        {
					        sitOutsStr = msg.BetweenFirstAndNext("SITOUT=", "\r\n");
					        msg = msg.FromFirstToEnd("\r\n");
				        }

				        // Skipping game number string
				        if (msg.StartsWith("#Game"))
					        msg = msg.FromFirstToEnd("\r\n");

				        hand = Hand.FromPartyPokerDynamicHhOrCatch(msg, regHelper);
				        // A hand is kept only if some player posted the big blind first and some
				        // player posted the small blind first; otherwise the result becomes null.
				        if (hand != null && hand.Players.Any(x => x.PostedBigBlindFirst)
					        && hand.Players.Any(x => x.PostedSmallBlindFirst))
				        {
					        hand.IsDynamic = true;
					        hand.TableHwnd = hwnd;
					        // Initial state means no actions have been recorded in the hand yet.
					        hand.IsInInitialState = !hand.GetAllActions().Any();
					        if (hand.Heroname == null)
						        hand.Heroname = heronameProvider.GetHeroname();

					        if (sitOutsStr != null)
					        {
						        // The SITOUT value is a hex seat mask, e.g. "1A" parses to 26;
						        // mask index i maps to seat number i + 1.
						        int sitOutStrInt = int.Parse(sitOutsStr, NumberStyles.HexNumber);
						        for (int i = 0; i < hand.TableSize; i++)
						        {
							        if (BitHelper.GetBits(sitOutStrInt, 1, i) <= 0)
								        continue;

							        // Tourney players stay in the hand and are only flagged; in
							        // other games a sitting-out player with no action on any
							        // street is removed from Players.
							        if (hand.IsTourney)
							        {
								        PlayerInHand p = hand.Players.FirstOrDefault(x => x.SeatNmb == i + 1);
								        if (p != null)
									        p.IsSittingOut = true;
							        }
							        else
							        {
								        PlayerInHand playerInHand = hand.Players.FirstOrDefault(x => x.SeatNmb == i + 1);
								        if (playerInHand != null)
								        {
									        if (!hand.StreetDatas.Any(x => x.Actions.Any(y => y.Nickname == playerInHand.Nickname)))
										        hand.Players.Remove(playerInHand);
								        }
							        }
						        }
					        }

					        hand.SideSoftware = SideSoftware.PartyCaption;

					        // start of the session, more than one of hands pending
					        if (!startupHandsNumbers.Contains(hand.GameNumber))
					        {
						        hand.IsStartupDynamicHand = true;
						        startupHandsNumbers.AddExpirable(hand.GameNumber);
					        }
				        }
				        else
					        hand = null;
			        }
		        }
		        catch (Exception e)
		        {
			        // Any parse failure is logged with the raw message and yields null rather than
			        // propagating to the caller.
			        LogSessions.Hud.LogExceptionUnique("in HandBuilderPartyCaption.OnmsgReceived\n" + msg, e);
			        hand = null;
		        }

	        }

			return hand;
        }

		#endregion

		#region GetHandDynamicId

		public string GetHandDynamicId(string msg)
        {
            var strokes = msg.GetStrokes();
            return strokes[0];
        }

        #endregion
    }
}
