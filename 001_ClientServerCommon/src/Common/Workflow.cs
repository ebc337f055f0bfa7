using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;

namespace Common
{
    /// <summary>
    /// The program's service registry and event hub: modules register their services here,
    /// the rest of the program asks for them by type.
    /// </summary>
    public static class Workflow
    {
        private static readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();
        private static readonly object Lock = new object();

        public static IEventAggregator EventAggregator { get; internal set; } = new EventAggregator();

        public static void RegisterInstance<T>(T instance)
        {
            lock (Lock)
                Instances[typeof(T)] = instance;
        }

        /// <summary>The registered instance of T, or default when nothing is registered.</summary>
        public static T Get<T>()
        {
            lock (Lock)
                return Instances.TryGetValue(typeof(T), out object instance) ? (T)instance : default(T);
        }

        public static T GetOrThrow<T>()
        {
            lock (Lock)
            {
                if (Instances.TryGetValue(typeof(T), out object instance) && instance != null)
                    return (T)instance;
            }

            throw new InvalidOperationException($"{typeof(T)} is not registered in Workflow");
        }

        public static bool IsInitialized<T>()
        {
            lock (Lock)
                return Instances.TryGetValue(typeof(T), out object instance) && instance != null;
        }

        public static TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            return EventAggregator.GetEvent<TEvent>();
        }
    }
}
