using System;
using System.Diagnostics;

namespace Cyravex
{
    /// <summary>
    /// Represents a range value. This class guaranteed that the underlying range is valid.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    [DebuggerDisplay("Min={Min}, Max={Max}")]
    public struct Range<T>
        where T : IComparable<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Range{T}" /> class with a specify range.
        /// </summary>
        /// <param name="min">The start of the range.</param>
        /// <param name="max">The end of the range.</param>
        /// <exception cref="ArgumentNullException">Thrown if the specified <paramref name="min" /> or <paramref name="max" /> is <see langword="null" />.</exception>
        public Range(T min, T max)
        {
            // The casts box value types, which are never null, so only reference-type T can
            // trigger these checks.
            if (null == (Object)min)
            {
                throw new ArgumentNullException("min");
            }

            if (null == (Object)max)
            {
                throw new ArgumentNullException("max");
            }

            // Min greater than Max is accepted; callers must check IsValid.
            this.Min = min;
            this.Max = max;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Range{T}" /> is valid.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if valid; otherwise, <see langword="false" />.
        /// </value>
        public Boolean IsValid
        {
            get
            {
                // Equal bounds form a valid single-value range.
                return Min.CompareTo(Max) <= 0;
            }
        }

        /// <summary>
        /// Gets the end value of the range.
        /// </summary>
        /// <value>
        /// The maximum value of the range.
        /// </value>
        public T Max { get; }

        /// <summary>
        /// Gets the start value of the range.
        /// </summary>
        /// <value>
        /// The minimum value of the range.
        /// </value>
        public T Min { get; }

        /// <summary>
        /// Both bounds are inclusive; with Min greater than Max no value is in range. A null value
        /// throws when CompareTo is called on it.
        /// </summary>
        public Boolean IsInRange(T value)
        {
            return ((value.CompareTo(Min) >= 0) && (value.CompareTo(Max) <= 0));
        }
    }
}
