using System;

namespace Common
{
    public static class FluentExtensions
    {
        /// <summary>
        /// Runs the action on the object and hands the object on (context.Clone().Do(x => x.IsHud = false)).
        /// </summary>
        public static T Do<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }
    }
}
