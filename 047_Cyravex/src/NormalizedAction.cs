/*
 * Invokes a wrapped one-argument action through reflection on its stored Target, and rethrows any
 * failure as MethodInvokeException.
 */
using System;

namespace Cyravex
{
    public abstract class NormalizedAction : NormalizedDelegate
    {
        #region Public Methods

        public void Execute(object obj)
        {
            try
            {
                Method.Invoke(Target, new[] {obj});
            }
            catch (Exception ex)
            {
                throw new MethodInvokeException(Method, ex);
            }
        }

        public virtual bool IsOfInstance<T>(Action<T> action)
        {
            if (action == null) return false;
            if (Method != action.Method) return false;
            // A static method (null Target) also matches a delegate whose target is of the
            // method's declaring type.
            return Target != null ? Target == action.Target : action.Target == null || Method.DeclaringType == action.Target.GetType();
        }

        #endregion
    }
}
