using System;
using System.Windows.Threading;

namespace ZenreVex.Common
{
    public partial class ProgressViewModel
    {
        public ProgressViewModel(IProgressProvider workProvider)
        {
            _workProvider = workProvider;

            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(_refreshInterval) };
            _timer.Tick += (s, e) => RefreshValuesFromWorkProvider();

            _workProvider.Started += Start;
            _workProvider.CurrentOperationChanged += RefreshValuesFromWorkProvider;
            _workProvider.Completed += () =>
            {
                RefreshValuesFromWorkProvider();
                Stop();
            };
        }
    }
}
