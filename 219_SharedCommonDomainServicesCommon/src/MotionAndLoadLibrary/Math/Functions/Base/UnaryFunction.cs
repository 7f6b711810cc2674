/*
 * Wraps a delegate as a typed one-argument function that subclasses set through Initialize. It can
 * be evaluated through GetValue or converted implicitly back to the delegate.
 */
using System;
using System.Diagnostics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base {

	public abstract class UnaryFunction<TIn, TOut>
		where TIn : struct
		where  TOut:struct
	{
		Func<TIn, TOut> callable;

		[Pure]
        public static implicit operator Func<TIn, TOut>(UnaryFunction<TIn, TOut> function)
        {
            return function != null ? function.ToDelegate() : null;
        }

		public Func<TIn, TOut> ToDelegate()
		{
			return this.callable;
		}

		public virtual TOut GetValue(TIn valueIn)
        {
            return callable.Invoke(valueIn);
        }

		
        /// <summary>
        /// This must run before GetValue. Until then the stored delegate is null, so calling Invoke
        /// on it throws.
        /// </summary>
        protected void Initialize(Func<TIn, TOut> wrapped)
        {
            this.callable = wrapped;
        }
        

	}
}
