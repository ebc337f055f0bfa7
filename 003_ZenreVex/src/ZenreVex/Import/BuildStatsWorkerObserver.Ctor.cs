using System.Diagnostics;
using System.Timers;

namespace ZenreVex.Import
{
    public partial class BuildStatsWorkerObserver
    {
        public BuildStatsWorkerObserver()
        {
            Clock = new Stopwatch();
            _logSpeedTimer = new Timer(10000);
            _logSpeedTimer.Elapsed += LogSpeedTimer_Elapsed;
        }
    }
}
