using System.Collections.Generic;
using ZenreVex.Model;
using ZenreVex.Poker;

namespace ZenreVex
{
    public class StreetInFilter
    {
        public Streets Street;
        public bool IsLastStreet;
        public bool HasAction;

        public StreetDetails StreetDetails = new StreetDetails();

        public List<ActionInFilterRow> ActionsCase;
        public List<ActionInFilterRow> ActionsOpp = new List<ActionInFilterRow>();

        public List<string> HitActionHashes;
        public List<string> OppActionHashes = new List<string>();

        /// <summary>
        /// Don't check if a player has an opponents on the last street (on the actual board)
        /// </summary>
        public bool CheckOppsIsNotRequired = false;
    }
}
