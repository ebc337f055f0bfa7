/*
 * Implements the same loader interface as PlayerNotesSaveLoad but ignores the requested player and
 * builds notes in memory from a fixed hand history text. The hand is parsed with
 * Hand.FromHandHistory. Its first parsed player becomes both the owner of the notes and the player
 * in focus inside the note box data. Every call therefore returns notes for that one player in the
 * PokerStars room, holding exactly one note under a fixed note group and dated at the moment of
 * the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.DataModel;
using ZenreVex.DataView;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Database
{
    public class PlayerNotesSaveLoadTest : IItemLoader<NicknameRoom, PlayerNotes>
    {
        /// <summary>
        /// The player argument is never read; the result depends only on the embedded hand text and
        /// the current time.
        /// </summary>
        public PlayerNotes LoadItem(NicknameRoom player)
        {
            // The text has to parse into a hand with at least one player, because First() below
            // throws InvalidOperationException on an empty Players sequence.
            var hand = Hand.FromHandHistory(@"PokerStars Hand #118257024210:  Hold'em No Limit (€1/€2 EUR) - 2014/07/02 16:05:17 ET
Table 'Williams II' 6-max Seat #1 is the button
Seat 1: Anvil12 (€252.28 in chips) 
Seat 2: Blue Harbor (€376.42 in chips) 
Seat 3: Cobalt333 (€230.85 in chips) 
Seat 4: hmm?Tilted? (€204.60 in chips) 
Seat 5: Quartz7 (€207 in chips) 
Seat 6: Zephyrus (€160 in chips) 
Blue Harbor: posts small blind €1
Cobalt333: posts big blind €2
*** HOLE CARDS ***
hmm?Tilted?: raises €2.20 to €4.20
Quartz7: folds 
Zephyrus: calls €4.20
Anvil12: folds 
Blue Harbor: folds 
Cobalt333: calls €2.20
*** FLOP *** [Jc Qs Kc]
Cobalt333: checks 
hmm?Tilted?: bets €10.39
Zephyrus: calls €10.39
Cobalt333: calls €10.39
*** TURN *** [Jc Qs Kc] [8c]
Cobalt333: checks 
Blue Harbor leaves the table
Marlowe joins the table at seat #2 
hmm?Tilted?: checks 
Zephyrus: bets €28
Cobalt333: calls €28
hmm?Tilted?: folds 
*** RIVER *** [Jc Qs Kc 8c] [8h]
Cobalt333: checks 
Zephyrus: bets €53
Cobalt333: calls €53
*** SHOW DOWN ***
Zephyrus: shows [Tc 9c] (a flush, King high)
Cobalt333: shows [2c Ac] (a flush, Ace high)
Cobalt333 collected €204.62 from pot
*** SUMMARY ***
Total pot €206.77 | Rake €2.15 
Board [Jc Qs Kc 8c 8h]
Seat 1: Anvil12 (button) folded before Flop (didn't bet)
Seat 2: Blue Harbor (small blind) folded before Flop
Seat 3: Cobalt333 (big blind) showed [2c Ac] and won (€204.62) with a flush, Ace high
Seat 4: hmm?Tilted? folded on the Turn
Seat 5: Quartz7 folded before Flop (didn't bet)
Seat 6: Zephyrus showed [Tc 9c] and lost with a flush, King high");
            // Room is always PokerStars, and the nickname is whichever player Hand lists first, so
            // it follows the order Hand keeps its players in.
            return new PlayerNotes
                {
                    Player = new NicknameRoom
                        {
                            Nickname = hand.Players.First().Nickname,
                            Room = Rooms.PokerStars
                        },
                    Notes = new List<Note>
                        {
                            new Note
                                {
                                    // DateWritten differs on every call, so two loads are never
                                    // equal in that field; the group id and group name are fixed
                                    // literals.
                                    DateWritten = DateTime.Now,
                                    NoteBoxData = NotesHelper.CreateNoteBoxData("some note", hand, hand.Players.First().Nickname),
                                    NoteGroupId = Guid.Parse("ea6e3e62-4b6e-4a57-b052-8480043f08f4"), NoteGroupName = "Preflop notes"
                                }
                        }
                };
        }
    }

}
