/*
 * A range between Left and Right over any comparable type; Boundary chooses which endpoints count
 * as inside. The constructor rejects null endpoints but does not check their order. When Left is
 * greater than Right, no value is in range.
 */
using System;
using System.Diagnostics;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects
{
    [DebuggerDisplay("Left={Left}, Right={Right}, Boundary={Boundary}")]
    public class RangeBoundary<T>
        where T : IComparable<T>
    {
        public RangeBoundary(T left, T right, Boundary boundary = Boundary.Closed)
        {
            ArgumentNullException.ThrowIfNull(left, nameof(left));
            ArgumentNullException.ThrowIfNull(right, nameof(right));

            Left = left;
            Right = right;
            Boundary = boundary;
        }

        public Boundary Boundary { get; }

        public T Left { get; }

        public T Right { get; }

        /// <summary>
        /// For Left 1 and Right 5: Closed accepts both 1 and 5, and Open accepts neither. RightOpen
        /// accepts 1 but not 5, and LeftOpen accepts 5 but not 1. A Boundary outside these four
        /// values throws.
        /// </summary>
        public bool IsInRange(T value)
        {
            switch (Boundary)
            {
                case Boundary.Open:
                    return value.CompareTo(Left) > 0 && value.CompareTo(Right) < 0;
                case Boundary.Closed:
                    return value.CompareTo(Left) >= 0 && value.CompareTo(Right) <= 0;
                case Boundary.RightOpen:
                    return value.CompareTo(Left) >= 0 && value.CompareTo(Right) < 0;
                case Boundary.LeftOpen:
                    return value.CompareTo(Left) > 0 && value.CompareTo(Right) <= 0;
                default:
                    throw new ArgumentOutOfRangeException(nameof(Boundary), Boundary, "Unsupported value of boundary");
            }
        }
    }
}
