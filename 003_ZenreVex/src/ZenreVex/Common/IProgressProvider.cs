using System;

namespace ZenreVex.Common
{
    public interface IProgressProvider
    {
        String ProgressDetails { get; }
        String CurrentOperationDescription { get; }
        TimeSpan ElapsedTime { get; }
        double ProgressPercents { get; }
        bool PerformingProgresslessOperation { get; }
        event Action CurrentOperationChanged;
        event Action Started;
        event Action Completed;
        event Action Changed;
    }
}
