/*
 * Holds one hand's row data for the hands tabs: its view properties, hero name, and net and EV net
 * results, which the sorters compare.
 */
using ZenreVex.ParseAndProcess;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
    public partial class HandInTabsData
    {
        private HandViewProps handViewProps;
        /// <summary>
        /// These are plain result values with no derived logic here; they are set from outside and
        /// read by the net and EV net sorters.
        /// </summary>
        private double netWon;
        private double evNetWon;
        private string heroname;

        public HandViewProps HandViewProps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return handViewProps; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { handViewProps = value; }
        }

        /// <summary>
        /// Shortcut to the hand inside HandViewProps; the date sorter reaches the same value by the
        /// longer path.
        /// </summary>
        public Hand Hand { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.HandViewProps.Hand; } }

        public double NetWon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return netWon; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { netWon = value; }
        }

        public double EvNetWon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return evNetWon; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { evNetWon = value; }
        }

        public string Heroname
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return heroname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { heroname = value; }
        }
    }
}
