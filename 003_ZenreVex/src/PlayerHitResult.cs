/*
 * Carries one player's nickname, hit/case/opp outcome and filter group ids. The constructor sets
 * nothing, so the list starts null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZenreVex.DataModel;
using System.Runtime.CompilerServices;


namespace ZenreVex
{
    public class PlayerHitResult
    {
        public string Nickname;

        public HitCaseOpp HitCaseOpp;

        public List<int> ListFilterGroups;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayerHitResult()
        {
        }
    }
}
