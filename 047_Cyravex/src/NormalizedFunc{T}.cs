/*
 * Wraps a Func<T, bool> by recording its argument type, delegate, runtime type, method and target.
 * It converts back implicitly by casting the stored delegate, which the constructor always sets to
 * the original Func<T, bool>.
 */
using System;
using System.Diagnostics;

namespace Cyravex
{
    [DebuggerDisplay(
        "ArgumentType={ArgumentType}, Delegate={Delegate}, DelegateType={DelegateType}, Method={Method}, Target={Target}"
        )]
    public class NormalizedFunc<T> : NormalizedFunc
    {
        #region Constructors

        public NormalizedFunc(Func<T, bool> lambda)
        {
            if (lambda == null) throw new ArgumentNullException();

            ArgumentType = typeof(T);
            Delegate = lambda;
            DelegateType = lambda.GetType();
            Method = lambda.Method;
            Target = lambda.Target;
        }

        #endregion

        #region Operators

        public static implicit operator Func<T, bool>(NormalizedFunc<T> lambda)
        {
            return lambda.Delegate as Func<T, bool>;
        }

        #endregion
    }
}
