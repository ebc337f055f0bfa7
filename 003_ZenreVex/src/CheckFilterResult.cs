/*
 * Pairs the matched opponent case with the hand action that matched.
 */
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;

namespace ZenreVex
{
    public class CheckFilterResult
    {
        public HitCaseOpp HitCaseOpp;
        public ActionInHand HitedAction;
    }
}
