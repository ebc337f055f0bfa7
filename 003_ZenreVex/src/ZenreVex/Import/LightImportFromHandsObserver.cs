/*
 * Reports progress for an import from a list of hands. It measures HandsProcessedCount against
 * HandsToImportCount when the total is known.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Properties;

namespace ZenreVex.Import
{
    public class LightImportFromHandsObserver : LightImportObserver
    {
        public int HandsToImportCount { get; set; }

        public override double ProgressPercents
        {
            get
            {
                // With no known total, progress is 0 until completion and then 100. Otherwise, 30
                // of 120 processed gives 25.
                if (HandsToImportCount <= 0)
                {
                    return IsCompleted ? 100 : 0;
                }
                return HandsProcessedCount * 100.0 / HandsToImportCount;
            }
        }

        public override string ProgressDetails
        {
            get
            {
                if (HandsToImportCount > 0)
                {
                    // The duplicates part is added only when non-zero; the null branch adds
                    // nothing to the string.
                    return $"{HandsProcessedCount}/{HandsToImportCount} {MainWindow.Hands}, {Speed.Rounded()} {MainWindow.HandsPerSecond}" +
                           (DuplicatesCount > 0 ? $", {DuplicatesCount} {MainWindow.Duplicates}" : null);
                }

                return $"{HandsProcessedCount} {MainWindow.Hands},{Speed.Rounded()} {MainWindow.HandsPerSecond}" +
                       (DuplicatesCount > 0 ? $", {DuplicatesCount} {MainWindow.Duplicates}" : null);
            }
        }
    }
}
