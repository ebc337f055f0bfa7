using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;

namespace ZenreVex.Poker
{
    public static class ActionRowsHelper
    {
        public static readonly List<PostflopActionRows> AvailablePostflopRowsExceptNone = EnumHelper.GetValues<PostflopActionRows>().NotEqual(PostflopActionRows.None).ToList();
        public static readonly List<PreflopActionRows> AvailablePreflopRowsExceptNone = EnumHelper.GetValues<PreflopActionRows>().NotEqual(PreflopActionRows.None).ToList();

        static readonly Dictionary<string, PreflopActionRows> preflopStampToActionRow = new Dictionary<string, PreflopActionRows>
        {
            { PreflopActionRows.F.ToString(),PreflopActionRows.F },
            { PreflopActionRows.C.ToString(),PreflopActionRows.C },
            { PreflopActionRows.CF.ToString(),PreflopActionRows.CF },
            { PreflopActionRows.CC.ToString(),PreflopActionRows.CC },
            { PreflopActionRows.CR.ToString(),PreflopActionRows.CR },
            { PreflopActionRows.CCF.ToString(),PreflopActionRows.CCF },
            { PreflopActionRows.CCC.ToString(),PreflopActionRows.CCC },
            { PreflopActionRows.CCR.ToString(),PreflopActionRows.CCR },
            { PreflopActionRows.CRF.ToString(),PreflopActionRows.CRF },
            { PreflopActionRows.CRC.ToString(),PreflopActionRows.CRC },
            { PreflopActionRows.CRR.ToString(),PreflopActionRows.CRR },
            { PreflopActionRows.R.ToString(),PreflopActionRows.R },
            { PreflopActionRows.RF.ToString(),PreflopActionRows.RF},
            { PreflopActionRows.RC.ToString(),PreflopActionRows.RC },
            { PreflopActionRows.RR.ToString(),PreflopActionRows.RR },
            { PreflopActionRows.RCF.ToString(),PreflopActionRows.RCF },
            { PreflopActionRows.RCC.ToString(),PreflopActionRows.RCC },
            { PreflopActionRows.RCR.ToString(),PreflopActionRows.RCR },
            { PreflopActionRows.RRF.ToString(),PreflopActionRows.RRF },
            { PreflopActionRows.RRC.ToString(),PreflopActionRows.RRC },
            { PreflopActionRows.RRR.ToString(),PreflopActionRows.RRR },
            { PreflopActionRows.X.ToString(),PreflopActionRows.X }
        };

        static readonly Dictionary<string, PostflopActionRows> postflopStampToActionRow = new Dictionary<string, PostflopActionRows>
        {
            { PostflopActionRows.F.ToString(),PostflopActionRows.F },
            { PostflopActionRows.C.ToString(),PostflopActionRows.C },
            { PostflopActionRows.CF.ToString(),PostflopActionRows.CF },
            { PostflopActionRows.CC.ToString(),PostflopActionRows.CC },
            { PostflopActionRows.CR.ToString(),PostflopActionRows.CR },
            { PostflopActionRows.CCF.ToString(),PostflopActionRows.CCF },
            { PostflopActionRows.CCC.ToString(),PostflopActionRows.CCC },
            { PostflopActionRows.CCR.ToString(),PostflopActionRows.CCR },
            { PostflopActionRows.CRF.ToString(),PostflopActionRows.CRF },
            { PostflopActionRows.CRC.ToString(),PostflopActionRows.CRC },
            { PostflopActionRows.CRR.ToString(),PostflopActionRows.CRR },
            { PostflopActionRows.R.ToString(),PostflopActionRows.R },
            { PostflopActionRows.RF.ToString(),PostflopActionRows.RF},
            { PostflopActionRows.RC.ToString(),PostflopActionRows.RC },
            { PostflopActionRows.RR.ToString(),PostflopActionRows.RR },
            { PostflopActionRows.RCF.ToString(),PostflopActionRows.RCF },
            { PostflopActionRows.RCC.ToString(),PostflopActionRows.RCC },
            { PostflopActionRows.RCR.ToString(),PostflopActionRows.RCR },
            { PostflopActionRows.RRF.ToString(),PostflopActionRows.RRF },
            { PostflopActionRows.RRC.ToString(),PostflopActionRows.RRC },
            { PostflopActionRows.RRR.ToString(),PostflopActionRows.RRR },
            { PostflopActionRows.X.ToString(),PostflopActionRows.X },
            { PostflopActionRows.XF.ToString(),PostflopActionRows.XF },
            { PostflopActionRows.XC.ToString(),PostflopActionRows.XC },
            { PostflopActionRows.XR.ToString(),PostflopActionRows.XR },
            { PostflopActionRows.XCF.ToString(),PostflopActionRows.XCF },
            { PostflopActionRows.XCC.ToString(),PostflopActionRows.XCC },
            { PostflopActionRows.XCR.ToString(),PostflopActionRows.XCR },
            { PostflopActionRows.XRF.ToString(),PostflopActionRows.XRF },
            { PostflopActionRows.XRC.ToString(),PostflopActionRows.XRC },
            { PostflopActionRows.XRR.ToString(),PostflopActionRows.XRR },
            { PostflopActionRows.B.ToString(),PostflopActionRows.B },
            { PostflopActionRows.BF.ToString(),PostflopActionRows.BF },
            { PostflopActionRows.BC.ToString(),PostflopActionRows.BC },
            { PostflopActionRows.BR.ToString(),PostflopActionRows.BR },
            { PostflopActionRows.BCF.ToString(),PostflopActionRows.BCF },
            { PostflopActionRows.BCC.ToString(),PostflopActionRows.BCC },
            { PostflopActionRows.BCR.ToString(),PostflopActionRows.BCR },
            { PostflopActionRows.BRF.ToString(),PostflopActionRows.BRF },
            { PostflopActionRows.BRC.ToString(),PostflopActionRows.BRC },
            { PostflopActionRows.BRR.ToString(),PostflopActionRows.BRR }
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PreflopActionRows ToPreflopActionRow(string actionStamp)
        {
            if (string.IsNullOrWhiteSpace(actionStamp))
                return PreflopActionRows.None;

            if (actionStamp.Length > 3)
            {
                actionStamp = actionStamp.Substring(0, 3);
            }

            PreflopActionRows actionRow;
            if (preflopStampToActionRow.TryGetValue(actionStamp, out actionRow))
            {
                return actionRow;
            }

            if (actionStamp.StartsWith("X"))
            {
                return PreflopActionRows.X;
            }

            throw new System.InvalidOperationException($"Can't convert actionStamp '{actionStamp}' to PreflopActionRow");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PostflopActionRows ToPostflopActionRow(string actionStamp)
        {
            if (string.IsNullOrWhiteSpace(actionStamp))
                return PostflopActionRows.None;
            if (actionStamp.Length > 3)
            {
                actionStamp = actionStamp.Substring(0, 3);
            }

            PostflopActionRows actionRow;
            if (postflopStampToActionRow.TryGetValue(actionStamp, out actionRow))
            {
                return actionRow;
            }
            throw new System.InvalidOperationException($"Can't convert actionStamp '{actionStamp}' to PostflopActionRow");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<ActionTypes> ActionStampToActionTypes(string actionStamp)
        {
            foreach (var ch in actionStamp)
            {
                switch (ch)
                {
                    case 'X':
                        yield return ActionTypes.Check;
                        break;
                    case 'B':
                        yield return ActionTypes.Bet;
                        break;
                    case 'F':
                        yield return ActionTypes.Fold;
                        break;
                    case 'C':
                        yield return ActionTypes.Call;
                        break;
                    case 'R':
                        yield return ActionTypes.Raise;
                        break;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ActionStampToFullActionsString(string actionStamp)
        {
            string result = null;

            for (int i = 0; i < actionStamp.Length; i++)
            {
                switch (actionStamp[i])
                {
                    case 'X':
                        result += "Check";
                        break;
                    case 'B':
                        result += "Bet";
                        break;
                    case 'F':
                        result += "Fold";
                        break;
                    case 'C':
                        result += "Call";
                        break;
                    case 'R':
                        result += "Raise";
                        break;
                }

                result += " ";
            }

            return result.CutLastChar();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StartsWith(this PreflopActionRows row, PreflopActionRows subRow)
        {
            return row.ToString().StartsWith(subRow.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StartsWith(this PostflopActionRows row, PostflopActionRows subRow)
        {
            return row.ToString().StartsWith(subRow.ToString());
        }
    }
}
