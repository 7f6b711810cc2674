/*
 * Wraps an Action<T> by recording T as the argument type, together with the delegate, its runtime
 * type, its method and its target, which the base class uses to invoke and compare it.
 */
using System;
using System.Diagnostics;

namespace Cyravex
{
    [DebuggerDisplay(
        "ArgumentType={ArgumentType}, Delegate={Delegate}, DelegateType={DelegateType}, Method={Method}, Target={Target}"
        )]
    public class NormalizedAction<T> : NormalizedAction
    {
        #region Constructors

        public NormalizedAction(Action<T> action)
        {
            if (action == null) throw new ArgumentNullException();

            ArgumentType = typeof(T);
            Delegate = action;
            DelegateType = action.GetType();
            Method = action.Method;
            Target = action.Target;
        }

        #endregion
    }
}
