/*
 * Wraps a Predicate<T> by recording T, the delegate, its runtime type, its method and its target.
 * The implicit conversion casts the stored delegate back, giving the same Predicate<T> that was
 * passed to the constructor.
 */
using System;
using System.Diagnostics;

namespace Cyravex
{
    [DebuggerDisplay(
        "ArgumentType={ArgumentType}, Delegate={Delegate}, DelegateType={DelegateType}, Method={Method}, Target={Target}"
        )]
    public class NormalizedPredicate<T> : NormalizedPredicate
    {
        #region Constructors

        public NormalizedPredicate(Predicate<T> predicate)
        {
            if (predicate == null) throw new ArgumentNullException();

            ArgumentType = typeof(T);
            Delegate = predicate;
            DelegateType = predicate.GetType();
            Method = predicate.Method;
            Target = predicate.Target;
        }

        #endregion

        #region Operators

        public static implicit operator Predicate<T>(NormalizedPredicate<T> predicate)
        {
            return predicate.Delegate as Predicate<T>;
        }

        #endregion
    }
}
