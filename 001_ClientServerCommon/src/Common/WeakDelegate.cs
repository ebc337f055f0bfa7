using System;
using System.Reflection;

namespace Common
{
    /// <summary>
    /// A delegate that doesn't keep its target alive: once the target is collected, Invoke reports alive = false
    /// and the subscriber can be dropped.
    /// </summary>
    public class WeakDelegate
    {
        private readonly WeakReference _target;
        private readonly MethodInfo _method;

        public WeakDelegate(Delegate action)
        {
            _target = action.Target == null ? null : new WeakReference(action.Target);
            _method = action.Method;
        }

        public object Invoke(out bool alive, params object[] args)
        {
            if (_target == null)
            {
                alive = true;
                return _method.Invoke(null, args);
            }

            object target = _target.Target;
            alive = target != null;
            return alive ? _method.Invoke(target, args) : null;
        }
    }
}
