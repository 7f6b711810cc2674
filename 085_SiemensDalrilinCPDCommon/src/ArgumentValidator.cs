using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Siemens.Dalrilin.CPD.Common
{
	/// <summary>
	/// Provides methods to validate method input parameters.
	/// </summary>
	public static class ArgumentValidator
	{
		/// <summary>Checks that <paramref name="argument"/> is not null.</summary>
		/// <param name="argument">The argument to test for null.</param>
		/// <param name="paramName">The name of the argument that's tested for null.</param>
		/// <typeparam name="T">The type of the argument</typeparam>
		/// <exception cref="ArgumentNullException">If <paramref name="argument"/> is null. The parameter name is set to the name of the variable or property that's checked <paramref name="argument"/> by passing 'nameof(argument)'</exception>
		[DebuggerStepThrough]
		[ContractAnnotation("argument:null=>halt")]
		public static T AssertNotNull<T>([ValidatedNotNull][System.Diagnostics.CodeAnalysis.NotNull] this T argument, [CallerArgumentExpression(nameof(argument))] string paramName = null)
			where T : class
		{
			if (argument == null)
			{
				// paramName comes from CallerArgumentExpression, so it is the caller's source text
				// unless passed in explicitly.
				throw new ArgumentNullException(paramName);
			}

			return argument;
		}

		/// <summary>Checks that a member expression doesn't represent a null reference</summary>
		/// <param name="selector">The member of which to test for null. Specify an expression like (() => memberX.PropertyY.AnotherMember) to test if AnotherMember is null</param>
		/// <typeparam name="T">The type of the argument</typeparam>
		/// <exception cref="ArgumentNullException">If the member encapsulated in <paramref name="selector"/> is null. The parameter name is set to the final member name specified in the expression if it is null</exception>
		[DebuggerStepThrough]
		public static void AssertNotNull<T>(Expression<Func<T>> selector)
			where T : class
		{
			// Only the selector itself is checked here; the body is expected to be a member access
			// such as a captured local, a parameter or a chain like a.B.C.
			AssertNotNull(selector, nameof(selector));

			// A property access or a chain like a.B.C is evaluated by compiling the expression.
			var propertyExpression = (MemberExpression)selector.Body;
			var constantExpression = propertyExpression.Expression as ConstantExpression;
			// A captured variable is read from the closure object by reflection, which avoids
			// compiling the expression.
			var value = constantExpression != null && propertyExpression.Member is System.Reflection.FieldInfo field
				? field.GetValue(constantExpression.Value) as T
				: selector.Compile()();
			if (value == null)
			{
				// The message names the final member, which for a captured variable matches the
				// caller's parameter name.
				throw new ArgumentNullException(((MemberExpression)selector.Body).Member.Name);
			}
		}

		/// <summary>
		/// Checks a custom validity rule against the argument and throws 
		/// an ArgumentException if the validation function returns false.
		/// </summary>
		/// <param name="argument">The argument to perform the validation on.</param>
		/// <param name="validator">Function that performs the validation.</param>
		/// <param name="message">Message to display if the validation function returns false.</param>
		/// <param name="paramName">The name of the argument that's tested for null.</param>
		/// <typeparam name="T">The type of the argument</typeparam>
		/// <exception cref="ArgumentException">If the validator returns false</exception>
		[DebuggerStepThrough]
		public static void CustomAssert<T>(T argument, Func<T, bool> validator, string message, [CallerArgumentExpression(nameof(argument))] string paramName = null)
			where T : class
		{
			// The argument itself may be null; the validator has to handle that.
			AssertNotNull(validator, nameof(validator));

			if (!validator(argument))
			{
				throw new ArgumentException(message, paramName);
			}
		}
	}
}
