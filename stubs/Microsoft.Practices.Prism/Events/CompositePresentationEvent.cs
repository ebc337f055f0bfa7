// Stand-in for Prism 4's CompositePresentationEvent<TPayload> (no registry serves Prism 4): the program's events.
// Publish calls every live subscriber whose filter accepts the payload, on the thread its ThreadOption names.
// As in Prism, a subscriber is held by a weak reference unless keepSubscriberReferenceAlive is true, so a
// subscription ends when its target object is collected.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Practices.Prism.Events
{
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action) =>
            Subscribe(action, ThreadOption.PublisherThread, false, null);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption,
            bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            var subscription = new Subscription(action, keepSubscriberReferenceAlive, filter, threadOption,
                SynchronizationContext ?? SynchronizationContext.Current);
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token;
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(x => x.Matches(subscriber));
        }

        public void Publish(TPayload payload)
        {
            var live = new List<(Action<TPayload> action, Subscription subscription)>();
            lock (_subscriptions)
            {
                for (int i = _subscriptions.Count - 1; i >= 0; i--)
                {
                    Action<TPayload> action = _subscriptions[i].GetAction();
                    if (action == null)
                        _subscriptions.RemoveAt(i);
                    else
                        live.Insert(0, (action, _subscriptions[i]));
                }
            }

            foreach ((Action<TPayload> action, Subscription subscription) in live)
            {
                if (subscription.Filter != null && !subscription.Filter(payload))
                    continue;

                switch (subscription.ThreadOption)
                {
                    case ThreadOption.BackgroundThread:
                        Task.Run(() => action(payload));
                        break;
                    case ThreadOption.UIThread when subscription.Context != null && subscription.Context != SynchronizationContext.Current:
                        subscription.Context.Post(_ => action(payload), null);
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }

        private sealed class Subscription
        {
            private readonly Action<TPayload> _strong;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;

            public readonly Predicate<TPayload> Filter;
            public readonly ThreadOption ThreadOption;
            public readonly SynchronizationContext Context;
            public readonly SubscriptionToken Token = new SubscriptionToken();

            public Subscription(Action<TPayload> action, bool keepAlive, Predicate<TPayload> filter,
                ThreadOption threadOption, SynchronizationContext context)
            {
                if (keepAlive || action.Target == null)
                    _strong = action;
                else
                {
                    _target = new WeakReference(action.Target);
                    _method = action.Method;
                }
                Filter = filter;
                ThreadOption = threadOption;
                Context = context;
            }

            public Action<TPayload> GetAction()
            {
                if (_strong != null)
                    return _strong;
                object target = _target.Target;
                return target == null ? null : (Action<TPayload>)_method.CreateDelegate(typeof(Action<TPayload>), target);
            }

            public bool Matches(Action<TPayload> subscriber) =>
                _strong != null
                    ? _strong.Equals(subscriber)
                    : ReferenceEquals(_target.Target, subscriber.Target) && _method.Equals(subscriber.Method);
        }
    }
}
