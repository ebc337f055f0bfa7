using System;

namespace Common
{
    /// <summary>An editor that tells, passing the edited value, each time the value changes.</summary>
    public interface IHaveChangedNotification<T>
    {
        event Action<T> Changed;
    }
}
