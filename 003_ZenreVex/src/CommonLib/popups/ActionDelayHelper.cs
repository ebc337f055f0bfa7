using System;
using System.Threading.Tasks;

namespace Common
{
    public static class ActionDelayHelper
    {
        /// <summary>
        /// Waits delayMs on the caller's context, then runs the action if the condition still holds.
        /// </summary>
        public static async Task ExecuteWithDelayAsync(Action action, Func<bool> condition, int delayMs)
        {
            await Task.Delay(delayMs);
            if (condition == null || condition())
                action();
        }
    }
}
