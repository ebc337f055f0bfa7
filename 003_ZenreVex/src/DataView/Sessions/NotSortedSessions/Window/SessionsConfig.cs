/*
 * Holds the sessions view settings persisted with protobuf: panel width, last selected player and
 * alias, report date range and the tournament toggle. One lazily loaded instance is shared through
 * I.
 */
using System;
using System.Runtime.CompilerServices;

using ProtoBuf;

using Common;

using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    [ProtoContract]
    public class ConfigSessions : SingleFileObject<ConfigSessions>
    {
        /// <summary>
        /// ProtoMember numbers identify fields in saved data, so they must stay unchanged for
        /// existing files to load.
        /// </summary>
        [ProtoMember(1)]
        public double LeftPanelWidth;

        [ProtoMember(2)]
        public NicknameRoom? LastSelectedPlayer = null;

        [ProtoMember(3)]
        public int LastSelectedAliasId = 0;

        /// <summary>
        /// The end date is midnight after today, so hands played today fall inside the default
        /// range.
        /// </summary>
        [ProtoMember(4)]
        public ReportDateRange DateRange = new ReportDateRange { IsSpecificDatesSelected = true, DateStarts = new DateTime(2011, 01, 01), DateEnds = DateTime.Now.Date.Add(TimeSpan.FromDays(1)) };

        [ProtoMember(5)]
        public bool IsTourniesSessionsSelected = false;

        private static ConfigSessions _I = null;

        public static ConfigSessions I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _I ?? (_I = new ConfigSessions().Load()); }
        }
    }
}
