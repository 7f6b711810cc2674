/*
 * Invokes a wrapped predicate through reflection without checking the argument type first. A
 * mismatched object makes Method.Invoke throw, and that exception is rethrown as
 * MethodInvokeException.
 */
using System;

namespace Cyravex
{
    public abstract class NormalizedPredicate : NormalizedDelegate
    {
        #region Public Methods

        public bool Execute(object obj)
        {
            try
            {
                return (bool) Method.Invoke(Target, new[] {obj});
            }
            catch (Exception ex)
            {
                throw new MethodInvokeException(Method, ex);
            }
        }

        public virtual bool IsOfInstance<T>(Predicate<T> predicate)
        {
            if (predicate == null) return false;
            if (Method != predicate.Method) return false;
            return Target != null ? Target == predicate.Target : predicate.Target == null || Method.DeclaringType == predicate.Target.GetType();
        }

        #endregion
    }
}
