/*
 * Holds a nickname with boolean flags recording whether each action happened and whether an
 * opportunity for it existed.
 */
using System.Windows;
using ZenreVex.Common;

namespace ZenreVex.DataModel
{
    public class PlayerBaseStatsData
    {
        public string Nickname;
        public bool DidVpip;
        public bool DidPfr;
        public bool VpipOpp;
        public bool DidLimp;
        public bool LimpOpp;
    }
}
