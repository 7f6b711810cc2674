/*
 * Guard methods that throw when an argument is null or empty, meant to run at the start of a
 * method before the argument is used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Shared.Common.DomainModel.Commons.GuardClauses
{
    public static class Precondition
    {
        /// <summary>
        /// When itemName is omitted, CallerArgumentExpression fills it with the caller's argument
        /// text, so IsNotNull(order) reports "order"; [NotNull] lets nullability analysis treat the
        /// value as non-null afterwards.
        /// </summary>
        public static void IsNotNull([NotNull] object item, [System.Runtime.CompilerServices.CallerArgumentExpression(nameof(item))] string itemName = null)
        {
            if (item == null)
            {
                throw new ArgumentNullException(itemName);
            }
        }

        public static void IsNotNull<T>([NotNull] this T? item, string itemName) where T : struct
        {
            if (item == null)
            {
                throw new ArgumentNullException(itemName);
            }
        }

        public static void IsNotEmpty([NotNull] string item, string itemName)
        {
            if (string.IsNullOrEmpty(item))
            {
                // Null and empty strings both raise ArgumentOutOfRangeException; this one-string
                // constructor takes the text as its parameter name.
                throw new ArgumentOutOfRangeException(itemName + " must not be null or empty");
            }
        }

        public static void IsNotEmpty<T>([NotNull] IEnumerable<T> item, string itemName)
        {
            // A null sequence raises ArgumentNullException before Any() runs, and Any() may start
            // enumerating a lazy sequence.
            IsNotNull(item, itemName);

            if (!item.Any())
            {
                throw new ArgumentOutOfRangeException(itemName + " must not be empty");
            }
        }
    }
}
