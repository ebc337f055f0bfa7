using Common;
using Common.CompositeEvents;
using Microsoft.Practices.Prism.Events;

namespace ZenreVex.Common
{
    /// <summary>
    /// The program's settings events, as the event aggregator holds them
    /// </summary>
    public static class WorkflowPoint
    {
        /// <summary>Published when the player dialog's settings (last selected players and aliases) are saved</summary>
        public static SingletonChanged<ConfigPlayerDialog> SettingsUpdated => Workflow.EventAggregator.GetEvent<SingletonChanged<ConfigPlayerDialog>>();

        /// <summary>Published when the settings as a whole are saved</summary>
        public static SettingsSavedEvent SettingsSaved => Workflow.EventAggregator.GetEvent<SettingsSavedEvent>();

        public class SettingsSavedEvent : CompositePresentationEvent<object>
        {
        }
    }
}
