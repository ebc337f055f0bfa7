/*
 * Pairs two flags, Case and Opp, in a value type. ToString prints both, for example "Case=True;
 * Opp=False".
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace ZenreVex
{
    public struct CaseOpp
    {
        public bool Case;
        public bool Opp;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaseOpp(bool @case, bool opp)
        {
            Case = @case;
            Opp = opp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"Case={Case}; Opp={Opp}";
        }
    }
}
