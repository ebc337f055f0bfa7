using System;

namespace Common
{
    /// <summary>An object that tells, passing itself, when it has changed.</summary>
    public interface IHasChangedEvent<T>
    {
        event Action<T> Changed;
    }
}
