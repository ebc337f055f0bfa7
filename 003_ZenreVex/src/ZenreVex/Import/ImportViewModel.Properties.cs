/*
 * Exposes the import screen's state as bindable properties. Each setter stores its backing field,
 * then raises a change notification under the property's name so bound views refresh. Most setters
 * notify even when the value is unchanged. IsDatabaseEmpty is the exception: it skips identical
 * values and ties a subscription to the hand-auto-imported event to the empty state, so the first
 * auto-imported hand flips it back to false. ImportPeriod saves the chosen period to the import
 * config as its position in AvailableImportPeriods, and MinDatePlayedToImport turns that stored
 * month count into a cutoff date.
 */
using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Database;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Import
{
    public partial class ImportViewModel : ObservableObject
    {
        public ProgressViewModel BuildStatsProgress
        {
            get { return buildStatsProgress; }
            set
            {
                buildStatsProgress = value;
                RaisePropertyChanged("BuildStatsProgress");
            }
        }

        public ProgressViewModel LightImportProgress
        {
            get { return lightImportProgress; }
            set
            {
                lightImportProgress = value;
                RaisePropertyChanged("LightImportProgress");
            }
        }

        public bool IsStatsBuilt
        {
            get { return isStatsBuilt; }
            set
            {
                isStatsBuilt = value;
                RaisePropertyChanged("IsStatsBuilt");
            }
        }

        public bool IsDatabaseEmpty
        {
            get { return isDatabaseEmpty; }
            set
            {
                // The early return keeps Subscribe and Unsubscribe paired with real transitions;
                // setting true twice would otherwise subscribe the same handler a second time.
                if (isDatabaseEmpty == value) return;
                isDatabaseEmpty = value;
                // The handler is subscribed only while the database is marked empty and removed
                // once it is not.
                if (value)
                    Workflow.EventAggregator.GetEvent<HandAutoImported>().Subscribe(OnHandAutoImported);
                else
                    Workflow.EventAggregator.GetEvent<HandAutoImported>().Unsubscribe(OnHandAutoImported);
                RaisePropertyChanged("IsDatabaseEmpty");
            }
        }

        /// <summary>
        /// Setting false goes through the setter, which unsubscribes this same handler, so later
        /// hands stop reaching it until the database is marked empty again.
        /// </summary>
        private void OnHandAutoImported(Hand hand)
        {
            IsDatabaseEmpty = false;
        }

        public bool IsImporting
        {
            get { return isImporting; }
            set
            {
                isImporting = value;
                RaisePropertyChanged("IsImporting");
            }
        }

        public bool HasBuiltStatistics
        {
            get { return hasBuiltStatistics; }
            set
            {
                hasBuiltStatistics = value;
                RaisePropertyChanged("HasBuiltStatistics");
            }
        }

        public bool IsImportCompleted
        {
            get { return isImportCompleted; }
            set
            {
                isImportCompleted = value;
                RaisePropertyChanged("IsImportCompleted");
            }
        }

        public string LightImportProgressResult
        {
            get { return lightImportProgressResult; }
            set
            {
                lightImportProgressResult = value;
                RaisePropertyChanged("LightImportProgressResult");
            }
        }

        public string BuildStatsProgressResult
        {
            get { return buildStatsProgressResult; }
            set
            {
                buildStatsProgressResult = value;
                RaisePropertyChanged("BuildStatsProgressResult");
            }
        }

        public bool IsStopped
        {
            get { return isStopped; }
            set
            {
                isStopped = value;
                RaisePropertyChanged("IsStopped");
            }
        }

        public bool IsLightImporting
        {
            get { return isLightImporting; }
            set
            {
                isLightImporting = value;
                RaisePropertyChanged("IsLightImporting");
            }
        }

        public bool IsBuildingStatistics
        {
            get { return isBuildingStatistics; }
            set
            {
                isBuildingStatistics = value;
                RaisePropertyChanged("IsBuildingStatistics");
            }
        }

        public bool AllowStopCommand
        {
            get { return allowStopCommand; }
            set
            {
                allowStopCommand = value;
                RaisePropertyChanged("AllowStopCommand");
            }
        }

        public string ImportPeriod
        {
            get { return importPeriod; }
            set
            {
                // Only a real change made outside a light-import stats update is written to
                // config; while _isUpdatingLightImportStats is set, the value is still stored and
                // announced but not saved.
                if (value != importPeriod && !_isUpdatingLightImportStats)
                {
                    // The saved value is the period's index in the list, e.g. picking the third
                    // entry stores 2, which MinDatePlayedToImport then reads as a month count.
                    ConfigImport.I.LastMonthsToImport = AvailableImportPeriods.IndexOf(value);
                    ConfigImport.I.Save();
                }
                importPeriod = value;
                RaisePropertyChanged("ImportPeriod");
            }
        }

        public DateTime MinDatePlayedToImport
        {
            get
            {
                // Zero months gives the earliest possible date, so the cutoff excludes nothing.
                if (ConfigImport.I.LastMonthsToImport == 0)
                    return DateTime.MinValue;

                // This is recomputed from the local clock on every read, e.g. 3 months read on 15
                // May gives 15 February at the current time of day.
                return DateTime.Now.AddMonths(-ConfigImport.I.LastMonthsToImport);
            }
        }

        /// <summary>
        /// Unlike the other properties, replacing this list raises no change notification.
        /// </summary>
        public List<string> AvailableImportPeriods
        {
            get { return availableImportPeriods; }
            set { availableImportPeriods = value; }
        }
    }
}
